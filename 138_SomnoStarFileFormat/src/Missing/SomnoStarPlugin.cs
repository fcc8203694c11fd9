using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
    /// <summary>
    /// Written for this build: the part's FileFormatPlugin (in no part), as the other file-format plugins are, handing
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
