using System;

namespace Lorvitor.ApplicationModel {
	/// <summary>
	/// A sheet with unsaved-change tracking and save prompts.
	/// </summary>
	public interface ISavableSheet {
		event EventHandler SheetSaved;
		event EventHandler DirtyChanged;

		bool IsDirty { get; }
		void MarkDirty();

		/// <summary>
		/// When true, the sheet is saved without asking the user.
		/// </summary>
		bool ShouldAlwaysSave { get; }
		ShouldSave AskUserIfHeWantsToSaveSheet();

		/// <summary>
		/// The bool result reports whether the sheet was opened.
		/// </summary>
		bool Open();
		void Save();
		void SaveAs();

		/// <summary>
		/// The sheet can be saved using a filename
		/// </summary>
		bool IsSaveable { get; }
	}
}
