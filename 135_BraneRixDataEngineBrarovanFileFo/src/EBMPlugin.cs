/*
 * Describes the EBM format as a FileFormatPlugin with a fixed ID, a localized name, version 2.0.0
 * and file type "EBM", and hands out a new EBMScanner for each CreateScanner call.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public sealed class EBMPlugin : FileFormatPlugin
	{
		public EBMPlugin()
		    : base()
		{
		}

		public override string ID
		{
			get { return "BraneRix.DataEngine.BrarovanFileFormatPlugin.EBMPlugin"; }
		}

		public override string Name
		{
			get { return ResourceStrings.StringResource04(); }
		}

		public override Version Version
		{
			get { return new Version(2,0,0); }
		}

		public override IScanner CreateScanner()
		{
			return new EBMScanner();
		}

		public override string FileType
		{
			get { return "EBM"; }
		}
	}
}
