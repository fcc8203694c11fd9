using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.VirtualFileFormat
{
	/// <summary>
	/// The file-format plugin of virtual recordings (an XML descriptor combining recordings of its folder), named by
	/// VirtualFileFormatScanner's PluginComponent attribute; Written from the other file-format plugins.
	/// </summary>
	public sealed class VirtualFileFormatPlugin : FileFormatPlugin
	{
		public override string ID
		{
			get { return "VirtualFileFormatPlugin"; }
		}

		public override string Name
		{
			get { return "Virtual Recording"; }
		}

		public override Version Version
		{
			get { return new Version(2, 0, 0); }
		}

		public override IScanner CreateScanner()
		{
			return new VirtualFileFormatScanner();
		}

		public override string FileType
		{
			// The scanner takes every *.xml descriptor in a folder.
			get { return ".xml"; }
		}
	}
}
