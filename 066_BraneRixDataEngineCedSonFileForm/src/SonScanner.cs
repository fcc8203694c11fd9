/*
 * Finds SON recordings in a folder. Every top-level file in an existing directory that matches a
 * resolved search pattern goes into one SonScanResult; a missing directory or no match yields an
 * empty array.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

using Lorvitor.ComponentModel;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public class SonScanner : IScanner
    {
        #region Scanner Implementation

        public IScanResult[] ScanPath(string path)
        {
            List<IScanResult> results = new List<IScanResult>();
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path, StringResolver.GetString(1549764884));
                if (files.Length > 0)
                {
                    SonScanResult package = new SonScanResult(files, path);
                    results.Add(package);
                }
            }
            return results.ToArray();
        }

        #endregion



    }
}
