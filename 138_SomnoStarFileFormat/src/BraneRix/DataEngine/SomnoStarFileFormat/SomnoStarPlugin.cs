using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
    /// <summary>
    /// Written from its callers: the part's FileFormatPlugin, as the other file-format plugins are, handing
    /// the composite scanner the part's RecordingScanner.
    /// </summary>
    public sealed class SomnoStarPlugin : FileFormatPlugin
    {
        public override string ID => "SomnoStarFileFormat";

        public override string Name => "SomnoStar";

        public override Version Version => new Version(1, 0, 0);

        public override IScanner CreateScanner() => new RecordingScanner();

        public override string FileType => "SomnoStar";
    }
}
