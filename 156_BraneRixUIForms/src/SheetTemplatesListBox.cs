/*
 * Holds a vertical stack of SheetTemplateControlItem controls for the user-defined templates that
 * match a requested kind, and tracks the ones the user deletes. SetTemplates rebuilds the list.
 * RemoveItem, called from an item's Delete link, either refuses with a message listing the
 * workspace layouts that still use the template, or records the template in DeletedTemplates and
 * disposes the item, then moves focus to a neighbour.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms
{
    [DesignTimeVisible(false)]
    class SheetTemplatesListBox : UserControl
    {
        /// <summary>
        /// Keeps growing across SetTemplates calls and is not cleared when the list is rebuilt.
        /// </summary>
        private List<ISheetTemplate> _deletedTemplates = new List<ISheetTemplate>();
        /// <summary>
        /// Supplied by SetTemplates; maps a template ID to the workspace layouts that use it. When
        /// it is null, RemoveItem deletes without checking.
        /// </summary>
        private Func<Guid, List<WorkspacePerspective>> _getWorkspacesUsingSheet;  

        public SheetTemplatesListBox()
        {
            InitializeComponent();
        }

        public ISheetTemplate[] DeletedTemplates
        {
            get
            {
                return _deletedTemplates.ToArray();
            }
        }
        public void SetTemplates(
            ISheetTemplate[] templates,
            bool overviewTemplates,
            bool isGridTemplate,
            Func<Guid, List<WorkspacePerspective>> getWorkspacesUsingSheet)
        {

            _getWorkspacesUsingSheet = getWorkspacesUsingSheet;
            // Controls.Clear detaches the old items without disposing them.
            Controls.Clear();
            if (templates != null)
            {
                foreach (ISheetTemplate template in templates)
                {
                    // Only non-system templates whose overview and grid flags both equal the
                    // requested ones are listed. For example, overviewTemplates false with
                    // isGridTemplate true keeps only non-overview grid sheets.
                    if (!template.IsSystem && overviewTemplates == template.IsOverviewSheet && isGridTemplate == template.IsGridSheet)
                    {
                        var listItem = new SheetTemplateControlItem();
                        listItem.Template = template;
                        // Each new item is inserted at child index 0, which pushes the earlier
                        // ones to higher indexes.
                        AddListItem(listItem, 0);
                    }
                }
            }
            if (Controls.Count > 0)
            {
                // The highest child index holds the first template that was added, so that item
                // receives focus.
                Controls[Controls.Count - 1].Focus();
                Controls[Controls.Count - 1].Select();
            }
        }

        protected void AddListItem(SheetTemplateControlItem item, int index)
        {
            item.Dock = DockStyle.Top;
            Controls.Add(item);
            Controls.SetChildIndex(item, index);
        }

        #region Remove Items
        public void RemoveItem(SheetTemplateControlItem item)
        {
            if (_getWorkspacesUsingSheet != null)
            {
                var workspaces = _getWorkspacesUsingSheet(item.Template.ID);
                // A template still used by any workspace layout is not deleted. The user is shown
                // those layouts' labels and the item stays in the list.
                if (workspaces.Any())
                {
                    var workspaceLabels = string.Join(", ", workspaces.Select(a => a.Label));
                    var title = Strings.Sheet_template_is_used_in_a_workspace_layout;
                    var message = Strings.The_sheet_template_is_beeing_used_in_the_following_workspace_layouts +
                        ":\r\n\t" + workspaceLabels + "\r\n" +
                        Strings.Please_remove_the_sheet_from_the_workspaces_layout_before_deleting_the_sheet;

                    Lorvitor.SystemUI.MessageBoxEx.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            _deletedTemplates.Add(item.Template);
            // The index is read before the item is detached so focus can move to the control that
            // takes its place, or to the new last control. For example, removing index 2 of 3
            // leaves 2 controls, so focus goes to index 1. Removing the only item leaves index -1,
            // and nothing is focused.
            int index = Controls.IndexOf(item);
            item.Parent = null;
            item.Dispose();

            if (index >= Controls.Count)
            {
                index = Controls.Count - 1;
            }
            if (index >= 0)
            {
                var control = Controls[index];
                control.Focus();
                control.Select();
            }
        }

        #endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SheetTemplatesListBox));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.DoubleBuffered = true;
            this.Name = "SheetTemplatesListBox";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
