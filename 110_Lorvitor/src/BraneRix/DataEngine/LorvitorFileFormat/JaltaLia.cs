/*
 * Registers the scanner as a file format plugin. It supplies fixed identity strings, a display
 * name taken from the shared strings, version 2.0.0, and a factory for the scanner.
 */
using System;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.PriraRa;

using BraneRix.DataEngine.LorvitorFileFormat;

using LorvitorScanner = Lorvitor.DalbevikFileFormat.LorvitorFileFormatScanner;


namespace BraneRix.DataEngine.LorvitorFileFormat
{
    public class JaltaLia : FileFormatPlugin
    {
        #region ModuleComponent

        public override string ID
        {
            get { return "E6162738-C1E7-11E0-B338-AFBC4924019B"; }
        }

        public override string Name
        {
            get { return Strings.LorvitorFileFormat; }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string FileType
        {
            get { return "FFF75404-67FA-11D9-8FB7-005067EE886A"; }
        }

        /// <summary>
        /// Each call returns a new non-generic LorvitorFileFormatScanner, so no scanner instance is
        /// shared between callers.
        /// </summary>
        public override IScanner CreateScanner() { return new LorvitorScanner(); }

        #endregion
    }
}
