/*
 * Drives an undo menu item paired with a toolbar button and separator. The button's click awaits
 * Invoke, and Execute calls UndoAction on the active sheet when it implements IUndoRedoSheet.
 * UpdateUI re-runs on each ActionListChanged from the workspace's ActionManager. The Enabled
 * setter mirrors the state onto the button.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Resources;

namespace Lorvitor.Dalbevik.Commands
{
    public class UndoCommand : MenuCommand
    {
        private readonly ToolStripButton _button;
        private readonly ToolStripSeparator _separator;

        public UndoCommand(ToolStripMenuItem menuItem, ToolStripButton button, ToolStripSeparator separator,
            IWorkspace workspace) : base(menuItem)
        {
            _button = button;
            _button.Margin = new Padding(0, 1, 15, 2);
            _separator = separator;
            // Every change to the action list refreshes the label and the enabled state.
            workspace.ActionManager.ActionListChanged += OnActionListChanged;
            _button.Click += OnButtonClick;
        }

        private async void OnButtonClick(object sender, EventArgs e)
        {
            await Invoke();
        }

        public override void Close()
        {
            // The base is closed first, then the button's click handler is removed.
            base.Close();
            _button.Click -= OnButtonClick;
        }

        private void OnActionListChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IUndoRedoSheet;
            if (sheet != null)
            {
                sheet.UndoAction();
            }

            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IUndoRedoSheet;
            if (sheet != null && workspace.IsLoaded)
            {
                _button.Visible = true;
                _separator.Visible = true;
                // On a signal sheet with undo available and description D, the text becomes
                // Strings.Undo + " " + D. Other sheets show Strings.Undo alone.
                Text = sheet.UndoAvailable && sheet is ISignalSheet
                    ? Strings.Undo + " " + workspace.ActionManager.UndoDescription
                    : Strings.Undo;

                Enabled = sheet.UndoAvailable;
            }
            else
            {
                Enabled = false;
                _button.Visible = false;
                _separator.Visible = false;
            }
        }

        /// <summary>
        /// The setter writes both the base item and the toolbar button, so they stay in step.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;

            set
            {
                base.Enabled = value;
                _button.Enabled = value;
            }
        }
    }
}
