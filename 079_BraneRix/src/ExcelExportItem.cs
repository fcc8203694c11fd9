/*
 * Represents one Excel file to be written: the path is the directory plus the name plus a
 * looked-up suffix, with a looked-up default name when name is null or empty. Join merges another
 * item's data into this one when both target the same path, and Export writes all gathered data
 * into one sheet of a new BIFF8 workbook and saves it to that path.
 */
using System;
using System.IO;
using DataDynamics.SpreadBuilder;
using BraneRix.ComponentModel;

sealed class ExcelExportItem : IExportableItem {
	string fileName;

	DistinctItemWalker walker;

	public ExcelExportItem(string directory, string name, ConfigKeyWalker keys) {
		if (string.IsNullOrEmpty(name)) {
			name = StringLookup.tz(2104463353);
		}
		this.fileName = Path.Combine(directory, name + StringLookup.tz(2104463233));
		this.walker = new DistinctItemWalker();
		this.walker.AddOrMerge(keys);
	}

	public bool Join(IExportableItem item) {
		bool result;
		if (item != this) {
			ExcelExportItem other = item as ExcelExportItem;
			// Paths are compared with ordinal string equality, so the same file written in
			// different letter case or through a different relative path does not match.
			bool sameFile = other != null && other.fileName == this.fileName;
			if (sameFile) {
				this.walker.Merge(other.walker);
			}
			// Returns false for any other type or path and merges nothing in that case; joining an
			// item with itself returns true without merging.
			result = sameFile;
		} else {
			result = true;
		}
		return result;
	}

	public void Export() {
		Workbook workbook = new Workbook();
		workbook.FileVersion = BiffVersion.Biff8;
		DDSheet sheet = workbook.Sheets.AddNew();
		this.walker.WriteTo(sheet);
		// Save writes to fileName, which is fixed when the item is constructed.
		workbook.Save(this.fileName);
	}
}
