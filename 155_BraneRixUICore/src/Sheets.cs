/*
 * Keeps the workspace's list of open sheets, marks each added sheet as being in the workspace, and
 * raises added and removed events. While a printable sheet is in the list, its print and export
 * events are relayed through this collection's own events: they are subscribed on add and
 * unsubscribed on close. Closing through ISheets may first save a dirty sheet and then clears the
 * workspace's undo history.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
    public class Sheets : ISheets, IEnumerable<ISheet>
    {
        internal Sheets(IWorkspace workspace)
        {
            _workspace = workspace;
            _sheets = new List<ISheet>();
        }

        #region Events

        public event EventHandler<SheetsArgs> SheetAdded;
        public event EventHandler<SheetsArgs> SheetRemoved;
        public event EventHandler<SheetExportArgs> SheetExported;
        public event EventHandler SheetPrinted;

        #endregion

        #region Implementation of ISheets

        void ISheets.Add(ISheet sheet, bool activate)
        {
            Add(sheet, activate);
        }

        /// <summary>
        /// A null sheet throws, and a sheet already in the list is ignored with no event. When
        /// activate is true, the added sheet is also passed as the one to activate.
        /// </summary>
        public void Add(ISheet sheet, bool activate)
        {
            if (sheet == null)
            {
                throw new NullReferenceException("You can not add null signals to the sheet");
            }

            if (!_sheets.Contains(sheet))
            {
                _sheets.Add(sheet);               
                sheet.InWorkspace = true;
                var ps = sheet as IPrintableSheet; if (ps != null) { ps.SheetPrinted += OnSheetPrinted;ps.SheetExported += OnSheetExported; }
                if (SheetAdded != null)
                {
                    if (activate)
                        SheetAdded(this, new SheetsArgs(new[] { sheet }, sheet));
                    else
                        SheetAdded(this, new SheetsArgs(new[] { sheet }, null));
                }
            }
        }

        /// <summary>
        /// Unlike Add, this does not check for duplicates. Nulls are skipped, and one SheetAdded
        /// event carries every sheet added; it is raised even when none were added.
        /// </summary>
        public void AddRange(IEnumerable<ISheet> sheets)
        {
            var addedList = new List<ISheet>();
            foreach (var sheet in sheets)
            {
                if (sheet != null)
                {
                    _sheets.Add(sheet);
                    sheet.InWorkspace = true;
                    var ps = sheet as IPrintableSheet;
                    if (ps != null) { ps.SheetPrinted += OnSheetPrinted; ps.SheetExported += OnSheetExported; }
                    addedList.Add(sheet);
                }
            }
            if (SheetAdded != null)
            {
                    SheetAdded(this, new SheetsArgs(addedList.ToArray(), null));
            }
        }

        public ISheet[] ToArray()
        {
            return _sheets.ToArray();
        }

        bool ISheets.Close(ISheet sheet)
        {
            // The action manager is cleared whenever Close returns true, which includes a sheet
            // that was not in the list; a cancelled close keeps it.
            var close = Close(sheet);
            if (close && _workspace != null)
                _workspace.ActionManager.Clear();
            return close;
        }

        /// <summary>
        /// The Sheet already ask for confirmation to close but this one is here if someone wants to close it inside a plugin
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns>if the sheet was closed</returns>
        private bool Close(ISheet sheet)
        {
            // This stays No unless a save decision changes it, so a sheet not in the list makes
            // the method return true with nothing done.
            var res = ShouldSave.No;
            // A missing workspace counts as read-only, and in a read-only workspace the sheet is
            // never saved and the user is never asked.
            var isReadOnly = _workspace == null || _workspace.IsReadOnly;
            if (_sheets.Contains(sheet))
            {
                var saveableSheet = sheet as ISavableSheet;
                if (saveableSheet != null && saveableSheet.IsDirty && !isReadOnly)
                {
                    // Sheets marked to always save skip the prompt; only Cancel from the user
                    // stops the close.
                    if (saveableSheet.ShouldAlwaysSave)
                    {
                        res = ShouldSave.Yes;
                    }
                    else
                    {
                        res = saveableSheet.AskUserIfHeWantsToSaveSheet();
                    }
                }

                if (res != ShouldSave.Cancel)
                {
                    if (saveableSheet != null && res == ShouldSave.Yes)
                    {
                        saveableSheet.Save();
                    }


                    // Closing runs before removal, so the sheet is still listed while it tears
                    // down; unsubscribing stops events from being relayed for a closed sheet.
                    sheet.Closing();
                    _sheets.Remove(sheet);

                    var ps = sheet as IPrintableSheet;
                    if (ps != null) { ps.SheetPrinted -= OnSheetPrinted;ps.SheetExported -= OnSheetExported; }
                    if (SheetRemoved != null)
                    {
                        SheetRemoved(this, new SheetsArgs(new[] { sheet }));
                    }
                }
            }

            return res != ShouldSave.Cancel;
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        public ISheet this[int idx]
        {
            get { return _sheets[idx]; }
        }

        public ISheet this[Guid id]
        {
            get { return _sheets.FirstOrDefault(s => s.SheetGuid == id); }
        }

        public ISheet this[string name]
        {
            // Matches either the display name or the Guid's string form; the first match wins, and
            // the result is null if none matches.
            get { return _sheets.FirstOrDefault(s => s.Name == name || s.SheetGuid.ToString() == name); }
        }

        IEnumerator<ISheet> IEnumerable<ISheet>.GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }
        #endregion

        private void OnSheetPrinted(object sender, EventArgs e)
        {
            if (SheetPrinted != null)
            {
                // The original sheet is passed as sender, not this collection.
                SheetPrinted(sender, e);
            }
        }

        private void OnSheetExported(object sender, SheetExportArgs e)
        {
            if (SheetExported != null)
            {
                SheetExported(sender, e);
            }
        }

        #region Members

        private readonly List<ISheet> _sheets;
        private readonly IWorkspace _workspace;

        #endregion
    }
}
