/*
 * Exposes the main WinForms menu strip, its top-level menus and a drop-down button, and checks
 * whether a key combination is already used as a shortcut.
 */
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {
	public interface IMenuService {

		MenuStrip MainMenu { get; }
		ToolStripMenuItem FileMenu { get; }
		ToolStripMenuItem EditMenu { get; }
		ToolStripMenuItem ViewMenu { get; }
		ToolStripMenuItem ReportsMenu { get; }
		ToolStripMenuItem ToolsMenu { get; }
		ToolStripMenuItem HelpMenu { get; }

		ToolStripDropDownButton SingleClickScoringButton { get; }

		bool IsShortcutUsed(Keys keys);
	}
}
