/*
 * Finds BioPac recordings in a folder. ScanPath lists the .acq files directly in the given
 * directory and wraps each one in a BioPacScanResult whose storage is the file's directory and
 * base name. The constructor validates a license through LicenseManager, and Dispose releases it.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BioPacFileFormat
{
    [PluginComponent(typeof(BioPacPlugin))]
	[LicenseProvider(typeof(Licensing.BasicLicenseProvider))]
    public class BioPacScanner : IScanner, IDisposable
    {
        private License _licence;

        public BioPacScanner()
        {
            _licence = LicenseManager.Validate(typeof(BioPacScanner), this);
        }

        #region IScanner Member

        public IScanResult[] ScanPath(string path)
        {
            List<IScanResult> results = new List<IScanResult>();

            List<string> files = new List<string>();

            // Regular Files
            string[] searchFiles = new string[] { };

            try
            {
				// Only the given directory is searched, not its subfolders; a missing or invalid
				// path is swallowed, so the result is an empty array.
				searchFiles = Directory.GetFiles(path, "*.acq");
            }
            catch
            {
            }

            files.AddRange(searchFiles);

            if (files.Count > 0)
            {
                foreach (string filename in files)
                {
                    // Constructing each result already reads the file length to build its
                    // recording ID.
                    BioPacScanResult rd =
                        new BioPacScanResult(filename, new RecordingStorage(Path.GetDirectoryName(filename), 
                                                                             Path.GetFileNameWithoutExtension(filename)));
                    results.Add(rd);
                }
            }

            return results.ToArray();
        }

        public void Dispose()
        {
            // Nulling the field makes a second Dispose a no-op.
            if (_licence != null)
            {
                _licence.Dispose();
                _licence = null;
            }
        }

        #endregion
    }

}
