using System;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// We can use the sheets arg for inserting multiple sheets (for example a state, or a drag and drop) or
    /// to activate a specific sheet.
    /// </summary>
    public class SheetsArgs : EventArgs
    {
        private ISheet[] _sheets;
        private ISheet _activateSheet;

        /// <summary>
        /// No sheet to activate; the array may be empty.
        /// </summary>
        public SheetsArgs(ISheet[] sheets)
        {
            // empty might be used to insert to null
            _sheets = sheets;
            _activateSheet = null;
        }

        public SheetsArgs(ISheet[] sheets, ISheet sheetToActivate)
        {
            // empty might be used to insert to null
            _sheets = sheets;

            _activateSheet = sheetToActivate;
        }

        public ISheet[] Sheets { get { return _sheets; } }
        public ISheet SheetToActivate { get { return _activateSheet; } }
    }
    /// <summary>
    /// Passes both the newly active sheet and the one it replaced; either may be null.
    /// </summary>
    public class SheetChangedArgs : EventArgs
    {
        private ISheet _newSheet;
        private ISheet _oldSheet;

        public SheetChangedArgs( ISheet newSheet, ISheet oldSheet )
        {
            _newSheet = newSheet;
            _oldSheet = oldSheet;
        }

        public ISheet NewSheet { get { return _newSheet; } }
        public ISheet OldSheet { get { return _oldSheet; } }
    }

    public class SheetNameChangeArgs : EventArgs
    {
        private ISheet _sheet;

        public ISheet Sheet { get { return _sheet; } }
        /// <summary>
        /// Reads DisplayName when accessed, so it can differ from the name that was current when
        /// the event was raised.
        /// </summary>
        public string Name { get { return _sheet.DisplayName; } }

        #region C'tor

        public SheetNameChangeArgs(ISheet sheet)
        {
            _sheet = sheet;
        }
        #endregion
    }
}
