/*
 * Finds ISHNE recordings in a folder: each .ecg file becomes one RecordingLoader, named by the
 * file name without its extension. The scanner keeps no state between calls.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BraneRix.DataEngine.ISHNEFileFormat
{
    public class ISHNEScanner : IScanner, IDisposable
    {
        #region Constructor/Destructor
        public ISHNEScanner()
            : base()
        {
        }
        #endregion



        #region Public Methods
        public IScanResult[] ScanPath(string path)
        {
            List<IScanResult> resultItems = new List<IScanResult>();

            // Only the folder itself is searched, not its subfolders; an empty folder gives an
            // empty array.
            string[] files = Directory.GetFiles(path, "*.ecg");
            if (files.Length > 0)
            {
                foreach (string file in files)
                {
                    resultItems.Add(new RecordingLoader(path, Path.GetFileNameWithoutExtension(file), file));
                }
            }
            return resultItems.ToArray();
        }
        #endregion



        #region IDisposable
        /// <summary>
        /// Nothing is held open, so disposal has no work to do.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
