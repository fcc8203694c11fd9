using System;
using System.Collections.Generic;
using BraneRix.DataEngine;
using System.Collections;
using BraneRix.ComponentModel;
using BraneRix.UI;
using BraneRix.AnalysisEngine;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// A collection of sheets in the active workspace.
    /// </summary>
    public class Sheets : ISheets, IEnumerable<ISheet>, IEnumerable
    {
        #region declarations
        //The events.
        private EventHandler<SheetsArgs> sheetAdded;
        private EventHandler<SheetsArgs> sheetRemoved;
        private EventHandler<SheetExportArgs> sheetExported;
        private EventHandler sheetPrinted;

        // The private storage.
        private List<ISheet> sheets;

        // The owner of the collection.
        private IWorkspace workspace;

        #endregion Declarations

        /// <summary>
        /// Initializes a new instance of the <see cref="Sheets"/> class.
        /// </summary>
        /// <param name="workspace">The workspace container.</param>
        internal Sheets(IWorkspace workspace)
        {
            this.workspace = workspace;
            this.sheets = new List<ISheet>();
        }

        #region ISheets Implementions

        #region Public events

        /// <summary>
        /// Invoked when a sheet has been added.
        /// </summary>
        public event EventHandler<SheetsArgs> SheetAdded
        {
            add { sheetAdded += value; }
            remove { sheetAdded -= value; }
        }

        /// <summary>
        /// Invoked when a sheet has been removed.
        /// </summary>
        public event EventHandler<SheetsArgs> SheetRemoved
        {
            add { sheetRemoved += value; }
            remove { sheetRemoved -= value; }
        }
        /// <summary>
        /// Invoked when a sheet has been exported.
        /// </summary>
        public event EventHandler<SheetExportArgs> SheetExported
        {
            add { sheetExported += value; }
            remove { sheetExported -= value; }
        }
        /// <summary>
        /// Invoked when a sheet has been printed.
        /// </summary>
        public event EventHandler SheetPrinted
        {
            add { sheetPrinted += value; }
            remove { sheetPrinted -= value; }
        }
        #endregion

        /// <summary>
        /// Adds a sheet to the sheet-collection.
        /// </summary>
        /// <param name="sheet">The sheet implementation.</param>
        /// <param name="activate">True to activate the sheet immediately.</param>
        void ISheets.Add(ISheet sheet, bool activate)
        {
            Add(sheet, activate);
        }

        /// <summary>
        /// Adds a sheet to the sheet-collection.
        /// </summary>
        /// <param name="sheet">The sheet implementation.</param>
        /// <param name="activate">True to activate the sheet immediately.</param>
        public void Add(ISheet sheet, bool activate)
        {
            // A null sheet throws NullReferenceException with a message, not
            // ArgumentNullException.
            if (sheet == null) throw new NullReferenceException(Strings.SheetIsNullReference);
            // Adding the same sheet again is a no-op and raises no event, so handlers are not
            // hooked twice.
            if (!this.sheets.Contains(sheet))
            {
                this.sheets.Add(sheet);
                IPrintableSheet printable = sheet as IPrintableSheet;
                if (printable != null)
                {
                    printable.SheetPrinted += new EventHandler(sheet_SheetPrinted);
                    printable.SheetExported += new EventHandler<SheetExportArgs>(sheet_SheetExported);
                }
                // The event carries the sheet as the one to activate only when activate is true.
                // Otherwise it carries null.
                if (this.sheetAdded != null)
                    if (activate)
                        this.sheetAdded.Invoke(this, new SheetsArgs(new ISheet[] { sheet }, sheet));
                    else
                        this.sheetAdded.Invoke(this, new SheetsArgs(new ISheet[] { sheet }, null));
            }
        }

        /// <summary>
        /// Adds a range of sheets to the sheet-collection.
        /// </summary>
        /// <param name="sheets">The sheet implementation.</param>
        /// <param name="sheetToActivateName">The sheetName that need to be activated
        /// if possible use Default sheet Name else any valid Sheet Name whose type is of ISignalSheet
        /// </param>
        public void Add(ISheet[] sheets, string sheetToActivateName)
        {
            List<ISheet> added = new List<ISheet>();
            foreach (ISheet sheet in sheets)
            {
                if (sheet != null)
                {
                    // This overload does not check for duplicates. A sheet already present is
                    // added again and gets its print and export handlers a second time.
                    this.sheets.Add(sheet);
                    IPrintableSheet printable = sheet as IPrintableSheet;
                    if (printable != null)
                    {
                        printable.SheetPrinted += new EventHandler(sheet_SheetPrinted);
                        printable.SheetExported += new EventHandler<SheetExportArgs>(sheet_SheetExported);
                    }
                    added.Add(sheet);
                }
            }
            ISheet sheetToActivate = null;
            // With the default marker nothing is chosen here, so the activation choice is left to
            // the event handlers.
            if(sheetToActivateName != SheetsArgs.UseDefaultSheetToActivate)
            {
                foreach (ISheet sh in added)
                {
                    if (sh.Name == sheetToActivateName)
                    {
                        sheetToActivate = sh;
                        break;
                    }
                }
                if (sheetToActivate == null)
                {
                    foreach (ISheet sh in added)
                    {
                        // Without a break, the last signal sheet in the added batch wins. If no
                        // name matches and there is no signal sheet, null is passed.
                        if (sh is ISignalSheet)
                        {
                            sheetToActivate = sh; //default to the signal page if not available the first one in the colllection will be activated.
                        }
                    }
                }
            }
            // Invoke the event at once
            if (sheetAdded != null)
                this.sheetAdded.Invoke(this, new SheetsArgs(added.ToArray(), sheetToActivate));
        }



        /// <summary>
        /// Gets all the sheets added to in current container implementation as an array.
        /// </summary>
        /// <returns>An array containing all the sheets.</returns>
        public ISheet[] ToArray()
        {
            return this.sheets.ToArray();
        }

        /// <summary>
        /// Closes the current view.
        /// </summary>
        bool ISheets.Close(ISheet view)
        {
            bool success = CloseView(view);
            // The undo history is cleared only when the sheet was closed.
            if (success && this.workspace != null)
                this.workspace.ActionManager.Clear();
            return success;
        }

        /// <summary>
        /// Closes the current view.
        /// </summary>
        private bool CloseView(ISheet view)
        {
            bool success = true;
            // A sheet that is not in the collection counts as a successful close.
            if (this.sheets.Contains(view))
            {
                // This assumes the concrete Workspace type, and the cast throws for any other
                // IWorkspace.
                Workspace ws = (Workspace)this.workspace;
                // Give the sheet one last chance to save its contents.
                ISavableSheet savable = view as ISavableSheet;
                if (savable != null)
                    if (savable.IsDirty)
                        success = ws.AskUserIfHeWantsToSaveSheet(view);
                // Only proceed when the user did not cancel the operation
                if (success)
                {
                    // Closing is called while the sheet is still in the collection. The handlers
                    // are unhooked afterwards, so events raised during Closing are still
                    // forwarded.
                    view.Closing();
                    this.sheets.Remove(view);
                    IPrintableSheet printable = view as IPrintableSheet;
                    if (printable != null)
                    {
                        // A new delegate built from the same method and instance is equal to the
                        // one added earlier, so the removal works.
                        printable.SheetPrinted -= new EventHandler(sheet_SheetPrinted);
                        printable.SheetExported -= new EventHandler<SheetExportArgs>(sheet_SheetExported);
                    }
                    if (this.sheetRemoved != null)
                        this.sheetRemoved.Invoke(this, new SheetsArgs(new ISheet[] { view }));
                }
            }
            return success;
        }

        /// <summary>
        /// Gets the number of sheets.
        /// </summary>
        public int Count
        {
            get { return this.sheets.Count; }
        }
        /// <summary>
        /// Gets the owner <see cref="IWorkspace"/> implementation.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return this.workspace; }
        }

        /// <summary>
        /// Gets a sheet in the collection.
        /// </summary>
        /// <value>The sheet at the index.</value>
        public ISheet this[int idx]
        {
            get { return this.sheets[idx]; }
        }

        /// <summary>
        /// Gets the sheet with the given name.
        /// </summary>
        /// <value>The sheet corresponding to the name or null.</value>
        public ISheet this[string name]
        {
            get
            {
                // This returns the first exact, case-sensitive name match, or null when nothing
                // matches.
                foreach (ISheet sheet in this.sheets)
                    if (sheet.Name == name) return sheet;
                return null;
            }
        }

        #endregion

        #region IEnumerator<ISheet> implementations

        IEnumerator<ISheet> IEnumerable<ISheet>.GetEnumerator()
        {
            return this.sheets.GetEnumerator();
        }

        #endregion

        #region IEnumerator Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this.sheets.GetEnumerator();
        }

        #endregion

        // Invokes the sheet printed event.
        void sheet_SheetPrinted(object sender, EventArgs e)
        {
            // The original sheet is passed on as the sender, not this collection.
            if (this.sheetPrinted != null)
                this.sheetPrinted(sender, e);
        }

        // Invokes the sheet exported event.
        void sheet_SheetExported(object sender, SheetExportArgs e)
        {
            if (this.sheetExported != null)
                this.sheetExported(sender, e);
        }
    }
}
