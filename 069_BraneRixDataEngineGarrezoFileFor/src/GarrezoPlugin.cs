/*
 * Registers the Garrezo format with the data engine: it reports a fixed identifier, a localized
 * name, version 2.0.0 and the file type from GarrezoConstants, and creates the GarrezoScanner that
 * finds recordings.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents the Garrezo Plugin.
    /// </summary>
    public sealed class GarrezoPlugin : FileFormatPlugin
    {
        /// <summary>
        /// Initializes a new instance of the GarrezoPlugin class.
        /// </summary>
        public GarrezoPlugin()
        { }

        public override string ID
        {
            get { return "925B5729-4F15-4c4c-BB53-EB6760043E1A"; }
        }

        public override string Name
        {
            get { return Res.GarrezoLstFileLabel_; }
        }

        public override Version Version
        {
            get { return new Version( 2, 0, 0 ); }
        }

        /// <summary>
        /// Each call builds a new scanner; its constructor validates the license and its Dispose
        /// releases it.
        /// </summary>
        public override IScanner CreateScanner()
        {
            return new GarrezoScanner();
        }

        public override string FileType
        {
            get { return GarrezoConstants.FileExtension; }
        }
    }
}
