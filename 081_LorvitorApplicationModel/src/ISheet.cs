using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {

	/// <summary>
	/// Base contract for every tab sheet in a workspace.
	/// </summary>
	public interface ISheet {
		event EventHandler<SheetNameChangeArgs> NameChanged;
		event EventHandler SheetClosing;
		event EventHandler SheetTabPropertiesChanged;

		string Name { get; set; }
		string DisplayName { get; }

		/// <summary>
		/// Identifies the sheet, for example through the Guid indexer on ISheets.
		/// </summary>
		Guid SheetGuid { get; set; }
		Color SheetTabColor { get; set; }

		int ViewIndex { get; set; }

		IWorkspace Workspace { get; }
		/// <summary>
		/// Set to true by ISheets.Add and AddRange.
		/// </summary>
		bool InWorkspace { get; set; }

		Image TabImage { get; }

		bool IsLoaded { get; }

		ISheetPlugin Plugin { get; }

		/// <summary>
		/// Called while the sheet closes; SheetClosing lets others react.
		/// </summary>
		void Closing();

		void Activated();
		void Deactivated();

		// This is false if the sheet is not to be displayed because we are in compare mode
		bool IsVisible { get; set; }

		bool IsResizable();

		/// <summary>
		/// Control is the live UI; CreateUI builds a new one.
		/// </summary>
		Control Control { get; }
		Control CreateUI();

		/// <summary>
		/// The template the sheet was created from, if any.
		/// </summary>
		ISheetTemplate CreateTemplate { get; set; }

		/// <summary>
		/// Produces a model of the sheet for persistence.
		/// </summary>
		SheetModel GetModel();

		void AddContextMenuItems(ToolStripItemCollection menu);

		bool CanEditSubject { get; }

		bool CanRename { get; }

		/// <summary>
		/// Marks the sheet as a main sheet.
		/// </summary>
		bool MainSheet { get; }

		/// <summary>
		/// If this is false no workspace has a tab for it. This is used to locate sheets that are not normally visible,
		/// e.g. EEG Explorer. ShowTab == false means that the sheet is not added to an existing workspace.
		/// </summary>
		bool ShowTab { get; set; }

		/// <summary>
		/// Category used to group sheets.
		/// </summary>
		int GroupCategory { get; }
	}
}
