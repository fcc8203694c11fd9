/*
 * Enumerable collection of sheets with events for add, remove, export and print. Sheets are added
 * singly with an activate flag or in bulk naming the one to activate, closed one at a time, and
 * indexed by position, Guid or name.
 */
namespace BraneRix.ComponentModel
{
    #region Namespaces

    using System;
    using System.Collections.Generic;



    #endregion

    public interface ISheets : IEnumerable<ISheet>
    {
        event EventHandler<SheetsArgs> SheetAdded;
        event EventHandler<SheetsArgs> SheetRemoved;
        event EventHandler<SheetExportArgs> SheetExported;
        event EventHandler SheetPrinted;

        void Add(ISheet sheet, bool activate);
        void Add(ISheet[] sheets, string sheetToActivate);
        bool Close(ISheet sheet);
        
        ISheet this[ int idx ] { get; }
        ISheet this[ Guid id ] { get; }
        ISheet this[ string name ] { get; }
        int Count { get; }
        ISheet[] ToArray();
    }
}
