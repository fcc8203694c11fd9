using System;
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel {
	/// <summary>
	/// The sheets of a workspace, with events for adding, removing, exporting and printing.
	/// </summary>
	public interface ISheets : IEnumerable<ISheet> {
		event EventHandler<SheetsArgs> SheetAdded;
		event EventHandler<SheetsArgs> SheetRemoved;
		event EventHandler<SheetExportArgs> SheetExported;
		event EventHandler SheetPrinted;

		/// <summary>Adds a new sheet and sets the InWorkspace property to true</summary>
		void Add(ISheet sheet, bool activate);

		/// <summary>Adds a collection of sheets and sets the InWorkspace property on all sheets s true</summary>
		void AddRange(IEnumerable<ISheet> sheets);

		/// <summary>
		/// The bool result reports whether the sheet was closed.
		/// </summary>
		bool Close(ISheet sheet);

		/// <summary>
		/// Sheets can be indexed by position, Guid or name.
		/// </summary>
		ISheet this[int idx] { get; }
		ISheet this[Guid id] { get; }
		ISheet this[string name] { get; }

		int Count { get; }

		ISheet[] ToArray();
	}
}
