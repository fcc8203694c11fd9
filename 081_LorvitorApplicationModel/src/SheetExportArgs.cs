/*
 * Event data naming the file a sheet was exported to, as passed to AppSheet.RaiseSheetExported.
 */
using System;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Export sheet event
    /// </summary>
    public class SheetExportArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The name is stored as given; null or empty is not rejected.
        /// </summary>
        public SheetExportArgs(string fileName)
        {
            _fileName = fileName;
        }

        #endregion // Constructors

        #region Public properties

        public string FileName { get { return _fileName; } }

        #endregion // Public properties

        #region Private members

        private string _fileName;

        #endregion // Private members
    }
}
