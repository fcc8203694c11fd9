/*
 * Menu command, paired with an image-only toolbar button, that redoes the last undone action on
 * the active sheet. The toolbar button runs the command through Invoke. Every change to the
 * workspace action list refreshes the menu text, the enabled state and the button's visibility.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Commands
{
    public class RedoCommand : MenuCommand
    {
        private readonly ToolStripButton _redoButton;

        public RedoCommand(ToolStripMenuItem menuItem, ToolStripButton button, IWorkspace workspace)
            : base(menuItem)
        {
            _redoButton = button;
            _redoButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _redoButton.Text = Strings.ActionRedo;
            _redoButton.Image = Images.Redo_Grey;
            // Starts hidden; UpdateUI shows it only while a signal sheet is active.
            _redoButton.Visible = false;
            _redoButton.Click += OnButtonClick;
            workspace.ActionManager.ActionListChanged += OnActionListChanged;
        }

        private async void OnButtonClick(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        private void OnActionListChanged(object sender, System.EventArgs e)
        {
            UpdateUI();
        }

        public override void Close()
        {
            base.Close();
            _redoButton.Click -= OnButtonClick;
        }

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IUndoRedoSheet;
            // Active sheets without undo and redo support are skipped silently.
            if (sheet != null)
            {
                sheet.RedoAction();
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IUndoRedoSheet;
            if (sheet != null && workspace.IsLoaded)
            {
                if (workspace.ActionManager.RedoAvailable)
                {
                    // The text is the Redo resource string, a space, and the action manager's redo
                    // description.
                    Text = Lorvitor.Dalbevik.Resources.Strings.Redo + " " + workspace.ActionManager.RedoDescription;
                }
                else
                {
                    Text = Lorvitor.Dalbevik.Resources.Strings.Redo;
                }
                // Enabled follows the sheet's own RedoAvailable, while the text follows the action
                // manager's.
                Enabled = sheet.RedoAvailable;
                _redoButton.Visible = workspace.ActiveSignalSheet != null;
            }
            else
            {
                // Without an undo-capable sheet or a loaded workspace only Enabled changes; the
                // text and button visibility keep their last values.
                Enabled = false;
            }
        }
    }
}
