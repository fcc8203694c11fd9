/*
 * Gives access to the main menu strip, its standard top-level menus and the single-click scoring
 * button, and checks whether a key combination is already used as a shortcut.
 */
#region Namespaces

using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IMenuService
    {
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
