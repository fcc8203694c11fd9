/*
 * Registers the Garrezo format with the file-format plugin system, describing it by ID, name and
 * version and handing out a scanner for ".sqlitedb" files.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
	/// <summary>
	/// Manages all Garrezo file format.
	/// </summary>
    public sealed class Garrezo2Plugin : FileFormatPlugin
    {
        public Garrezo2Plugin()
        {
        }

        public override string ID
        {
            get { return "Garrezo2Plugin"; }
        }

        public override string Name
        {
            get { return "2009 (Garrezo 6);"; }
        }

        public override Version Version
        {
            // A new Version object is built on every read, so compare it by value, not by
            // reference.
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// Each call returns a new scanner instance.
        /// </summary>
        public override IScanner CreateScanner()
        {
            return new Garrezo2Scanner();
        }

        public override string FileType
        {
            get { return ".sqlitedb"; }
        }
    }
}
