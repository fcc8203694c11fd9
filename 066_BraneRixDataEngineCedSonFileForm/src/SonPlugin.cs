/*
 * Describes the SON file format to the host plugin framework. It supplies an ID, a file type and a
 * name from resolved string resources, reports version 2.0.0, and returns a new SonScanner on
 * every CreateScanner call.
 */
using System;

using Lorvitor.ComponentModel;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public class SonPlugin : FileFormatPlugin
    {

        #region Constructors

        public SonPlugin()
            : base()
        {
        }

        #endregion


        #region Implementation

        public override string ID {
            get { return StringResolver.GetString(1549765062); }
        }

        public override string Name {
            get { return Resources2.GetStringOne(); }
        }

        public override Version Version {
            get { return new Version(2, 0, 0); }
        }

        public override IScanner CreateScanner()
        {
            return new SonScanner();
        }

        public override string FileType {
            get { return StringResolver.GetString(1549765103); }
        }

        #endregion
    }
}
