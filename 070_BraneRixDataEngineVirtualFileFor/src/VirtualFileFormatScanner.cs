/*
 * Turns each .xml file directly inside the scanned folder into one VirtualFileFormatScanResult.
 * The FileFormat plugins are loaded once per scan, only when at least one XML file exists, and
 * every result shares them. A license is validated on construction and released on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;

using Lorvitor.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.DataEngine.VirtualFileFormat
{
	[PluginComponent(typeof(VirtualFileFormatPlugin))]
	[LicenseProvider(typeof(BasicLicenseProvider))]
	public class VirtualFileFormatScanner : IScanner, IDisposable
	{
		License _license;

		public VirtualFileFormatScanner()
		{
			_license = LicenseManager.Validate(typeof(VirtualFileFormatScanner), this);
		}

		#region IScanner Members

		public IScanResult[] ScanPath(string path)
		{
			List<IScanResult> results = new List<IScanResult>();
			string[] files = System.IO.Directory.GetFiles(path, "*.xml");
            IPlugin[] plugins = null;

            if (files.Length > 0)
            {
                plugins = PluginLoader.LoadPlugins(PluginType.FileFormat);
            }

			foreach (string file in files)
			{
                // Storage is named after the file: data/rec1.xml gives directory "data" and
                // recording name "rec1".
                results.Add(new VirtualFileFormatScanResult(file, new RecordingStorage(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file)), plugins));
			}

			return results.ToArray();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_license != null)
			{
				_license.Dispose();
				_license = null;
			}
		}

		#endregion
	}
}
