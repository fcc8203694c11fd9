using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataSpreadSheet.Resources;
using System;
using System.Windows.Forms;
using System.IO;
using Lorvitor.SystemUI;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Event Arguments for Exporting a <see cref="DataSheet"/>.
    /// </summary>
	public class ExportEventArgs : EventArgs
    {
        /// <summary>
        /// The path is set once at construction and exposed read-only.
        /// </summary>
        private string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportEventArgs"/> class.
        /// </summary>
        /// <param name="path">Export Path</param>
		public ExportEventArgs(string path)
        {
            // The path is stored as given, and null or empty is not checked here.
            _path = path;
        }

        /// <summary>
        /// Gets the Path.
        /// </summary>
		public string Path
        {
            get { return _path; }
        }
    }
}
