/*
 * Registers ISHNE as a readable 12-lead ECG file type and hands the host an ISHNEScanner to find
 * such files on disk.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine.ISHNEFileFormat
{
    public sealed class ISHNEPlugin : FileFormatPlugin
    {
        #region Constructor
        public ISHNEPlugin()
            : base()
        {
        }
        #endregion



        #region FileFormatPlugin
        public override string ID
        {
            get { return "De.Jaeger.BraneRix.FileFormat.ISHNE"; }
        }

        public override string Name
        {
            get { return Strings.ISHNEFileFormatName; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override IScanner CreateScanner()
        {
            return new ISHNEScanner();
        }

        public override string FileType
        {
            get { return "ECG_12_LEAD"; }
        }
        #endregion
    }
}
