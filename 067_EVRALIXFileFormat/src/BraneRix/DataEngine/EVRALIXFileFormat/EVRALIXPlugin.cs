using System;
using System.IO;

using log4net;

using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// File format plugin for the EVRALIX file format.
    /// </summary>
    public sealed class EVRALIXPlugin : FileFormatPlugin
    {
        /// <summary>
        /// Default constructor for the EVRALIXPlugin class.
        /// </summary>
        public EVRALIXPlugin() : base() { }
        
        /// <summary>
        /// Gets the ID string of this plugin.
        /// </summary>
        public override string ID { get { return Strings.EVRALIX_ID; } }

        /// <summary>
        /// Gets the name of this plugin.
        /// </summary>
        public override string Name { get { return ResourceStrings.GetMessageText(); } }

        /// <summary>
        /// Gets the version of this plugin.
        /// </summary>
        public override Version Version { get { return new Version(2, 0, 0); } }

        /// <summary>
        /// Gets a scanner for the EVRALIX file format.
        /// </summary>
        /// <returns>A EVRALIX file scanner.</returns>
        public override IScanner CreateScanner()
        {
            // Each call returns a fresh scanner, which validates its licence on construction and
            // must be disposed by the caller to release it.
            return (new EVRALIXScanner());
        }


        /// <summary>
        /// Gets the short name of the file type.
        /// </summary>
        public override string FileType
        {
            // The plugin, every scan result and every waveform signal report this same short
            // description as their type or name.
            get { return Strings.EVRALIX_SHORTDESCRIPTION; }
        }
    }
}
