/*
 * Lets the user edit a recording's tags from a status-bar label: a click on the label runs the
 * command, which opens a tags dialog preloaded with the current tags and, on OK, stores the new
 * tags, re-indexes the recording info and saves it. UpdateUI hides the label whenever no recording
 * is loaded or no sheet is active. Showing or hiding the label also toggles a separator placed
 * directly before it.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Viewer;
using BraneRix.UI.Forms.Commands;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.UI.Forms.Commands
{
    public class EditTagsCommand : Command
    {
        ToolStripStatusLabel _item;
        #region Construction
        public EditTagsCommand(ToolStripStatusLabel item)
        {
            _item = item;
            _item.Click += new EventHandler(OnLabelClick);
        }
        #region Close
        public override void Close()
        {
            // A fresh delegate for the same method and target compares equal, so this removes the
            // handler added in the constructor.
            _item.Click -= new EventHandler(OnLabelClick);
        }
        #endregion
        #endregion



        private void OnLabelClick(object sender, EventArgs e)
        {
            Invoke();
        }

        #region UpdateUI
        protected override void UpdateUI(IWorkspace workspace)
        {

            if (!workspace.IsLoaded || (workspace != null && workspace.ActiveSheet == null))
            {
                Visible = false;
                return;
            }
            Visible = true;

        }
        #endregion

        #region Execute
        protected override void Execute(IWorkspace workspace)
        {
            using (EditTagsDialog dialog = new EditTagsDialog())
            {
                dialog.Keywords = workspace.Recording.Info.RecordingTags;
                BraneRix.ComponentModel.IRecordingIndexer indexer = workspace.Application.RecordingIndexer;

                // On Cancel nothing is written, so tags, index and saved info stay as they were.
                // On OK the tags are set first, then indexed, then saved, so both the indexer and
                // the saved data see the new tags.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    workspace.Recording.Info.RecordingTags = dialog.Keywords;
                    indexer.Index(workspace.Recording.Info, null);
                    workspace.Recording.Info.Save(workspace.Data);
                }
            }
        }
        #endregion


        #region Visible
        public override bool Visible
        {
            get
            {
                return _item.Visible;
            }
            set
            {
                SetToolStripItemVisible(_item,value);
            }
        }
        #endregion

        #region Enabled
        public override bool Enabled
        {
            get
            {
                return _item.Enabled;
            }
            set
            {
                SetToolStripItemVisible(_item, value);
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Example: with parent items [A, separator, label], hiding the label at index 2 also hides
        /// the separator at index 1. At index 0, or with no separator before it, only the item
        /// changes.
        /// </summary>
        private void SetToolStripItemVisible(ToolStripItem item, bool visible)
        {
            item.Visible = visible;
            int id = item.GetCurrentParent().Items.IndexOf(item);
            if (id - 1 >= 0 && item.GetCurrentParent().Items[id - 1] is ToolStripSeparator)
                ((ToolStripSeparator)item.GetCurrentParent().Items[id - 1]).Visible = visible;

        }
        #endregion

        
    }
}
