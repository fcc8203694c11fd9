/*
 * Lets the user edit a recording's tags by clicking a status-bar label, which runs Invoke. Execute
 * then opens a modal tag editor wired to load and save callbacks. The tags are stored in the
 * recording info as one semicolon-separated string, split on load and joined again on save. The
 * label is visible only when a workspace is loaded and has an active sheet, and showing or hiding
 * it does the same to a separator directly before it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Resources;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class EditTagsCommand : Command
    {
        private ToolStripStatusLabel _item;

        public EditTagsCommand(ToolStripStatusLabel item)
        {
            _item = item;
            _item.Click += OnLabelClick;
        }

        public override void Close()
        {
            _item.Click -= OnLabelClick;
        }

        private async void OnLabelClick(object sender, System.EventArgs e)
        {
            await Invoke();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {

            if (!workspace.IsLoaded || (workspace.ActiveSheet == null))
            {
                Visible = false;
               
                return;
            }
            Visible = true;
            

        }

        protected override Task Execute(IWorkspace workspace)
        {
            // The dialog is disposed when it closes, and both callbacks read workspace.Recording
            // at the moment they run.
            using (var editor = new RecordingTagsEditorDialog(() => LoadTags(workspace.Recording),
                                                             (tags, initialTags) => SaveTags(tags, initialTags, workspace.Recording)))
            {
                editor.ShowDialog();
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Splits on ';' and drops empty or whitespace-only entries without trimming the rest, so
        /// "a;; b; " yields "a" and " b".
        /// </summary>
        private static Task<IEnumerable<string>> LoadTags(IRecording recording)
        {
            return Task.FromResult(
                (IEnumerable<string>)
                recording.Info.RecordingTags
                             .Split(';')
                             .Where<string>(t => !t.IsNullOrWhiteSpace())
                             .ToList());
        }

        /// <summary>
        /// Joins the edited tags with ';' and ignores initialTags; an empty list stores an empty
        /// string.
        /// </summary>
        private static Task SaveTags(IEnumerable<string> tags, IEnumerable<string> initialTags, IRecording recording)
        {
            recording.Info.RecordingTags = string.Join(";", tags);

            return Task.FromResult(0);
        }

        public override bool Visible
        {
            get => _item.Visible;
            set => SetToolStripItemVisible(_item, value);
        }

        public override string Text
        {
            get => _item.Text;
            set => _item.Text = value;
        }

        public override bool Enabled
        {
            get => _item.Enabled;
            set => SetToolStripItemVisible(_item, value);
        }

        /// <summary>
        /// Never reports checked, and assignments are ignored.
        /// </summary>
        public override bool Checked { get => false; set { } }

        /// <summary>
        /// Finds the item's index in its current parent, and if the item just before it is a
        /// separator, that separator gets the same visibility. An item with no parent, or at index
        /// 0, changes only itself.
        /// </summary>
        private void SetToolStripItemVisible(ToolStripItem item, bool visible)
        {
            item.Visible = visible;

            // The Dalbevik.exe.config has a custom configuration the automatically 
            // hides all toolbar separators. So we need to make this work...
            if (item.GetCurrentParent() != null)
            {
                int itemIndex = item.GetCurrentParent().Items.IndexOf(item);

                if (itemIndex - 1 >= 0 && item.GetCurrentParent().Items[itemIndex - 1] is ToolStripSeparator)
                {
                    ((ToolStripSeparator)item.GetCurrentParent().Items[itemIndex - 1]).Visible = visible;
                }
            }
        }
    }
}
