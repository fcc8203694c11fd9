// The part's file format plugin, written from its callers: it hands the composite scanner the NGen scanner.
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.NGenFileFormat
{
    /// <summary>
    /// File-format plugin for NGen session folders and their S1 XML scoring.
    /// </summary>
    public sealed class NGenPlugin : FileFormatPlugin
    {
        public override string ID { get { return "NGenFileFormat"; } }

        public override string Name { get { return "NGen"; } }

        public override Version Version { get { return new Version(1, 0, 0); } }

        public override IScanner CreateScanner()
        {
            return new NGenScanner();
        }

        public override string FileType { get { return "NGen"; } }
    }
}
