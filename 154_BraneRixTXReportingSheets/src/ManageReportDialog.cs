/*
 * Shows the workspace application's report templates in a list, where the user can sort, filter,
 * edit, rename, delete, import, export and create them. UpdateListView rebuilds the list from
 * ReportManager.Reports on load, on each search-text change and after each change to the
 * templates, so the manager is the only source of what is shown. Each item keeps its
 * ReportTemplateEntry in Tag, and every action reads the entry back from the single selected item.
 * UpdateButtons enables or disables the action links based on that selection and admin mode.
 * Editing a template or creating a new one opens further UI and closes this dialog with
 * DialogResult.OK.
 */
#region Using Directives

using System;
using System.Collections;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using Lorvitor.SystemUI;
using BraneRix.ReportingSheets;
using Constants = BraneRix.ComponentModel.Constants;

using System.ComponentModel;
using System.Diagnostics;
using System.IO;
#endregion

namespace BraneRix.TXReportingSheets
{
    public class ManageReportDialog : Form
    {
        #region Constructor
        public ManageReportDialog(IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;

            // Starts with ascending order so the list is sorted before any column header has been
            // clicked.
            _reportsListView.Sorting = SortOrder.Ascending;
            // Keeps the selected row highlighted while focus is on the links or buttons that act
            // on it.
            _reportsListView.HideSelection = false;
            _searchBoxPanel.TextChanged += OnFindTextChanged;
            _reportsListView.ColumnClick += OnColumnClick;
            _reportsListView.AllowDrop = true;
            _reportsListView.DragDrop += OnReportListViewDragDrop;
            _reportsListView.DragEnter += OnReportListViewDragEnter;
            _reportsListView.MouseDoubleClick += OnReportListViewDoubleClick;
            // UpdateListView looks these groups up by their keys "user" and "default", so the keys
            // must match there.
            _reportsListView.Groups.Add("user", Strings.User);
            _reportsListView.Groups.Add("default", Strings.Default);
        }

        /// <summary>
        /// Only file drops get the Copy effect. For any other data the effect stays None, so the
        /// drop is refused and OnReportListViewDragDrop does not run.
        /// </summary>
        void OnReportListViewDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Each dropped file is read with ReportHelper and saved under its base name. For example,
        /// Sales.rpt gives "Sales", which GetValidReportName may change before Save. The list is
        /// rebuilt once, after all files are saved.
        /// </summary>
        void OnReportListViewDragDrop(object sender, DragEventArgs e)
        {
            foreach (string Path in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                var buffer = ReportHelper.GetReportFromFile(Path);
                var name = System.IO.Path.GetFileNameWithoutExtension(Path);
                var validName = _workspace.Application.ReportManager.GetValidReportName(name, string.Empty);
                _workspace.Application.ReportManager.Save(validName, string.Empty, buffer);
            }
            UpdateListView();
        }

        /// <summary>
        /// Clicking a new column sorts it ascending, and clicking the same column again flips the
        /// order. Because _sortColumn starts at -1, the first click on any column counts as new.
        /// For example, clicking Category twice sorts it ascending and then descending.
        /// </summary>
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column != _sortColumn)
            {
                // Set the sort column to the new column.
                _sortColumn = e.Column;

                // Set the sort order to ascending by default.
                _reportsListView.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (_reportsListView.Sorting == SortOrder.Ascending)
                    _reportsListView.Sorting = SortOrder.Descending;
                else
                    _reportsListView.Sorting = SortOrder.Ascending;
            }

            // Call the sort method to manually sort.
            _reportsListView.ListViewItemSorter = new ListViewItemComparer(e.Column, _reportsListView.Sorting);
            _reportsListView.Sort();
        }

        private void OnFindTextChanged(object sender, EventArgs args)
        {
            UpdateListView();        
        }

        /// <summary>
        /// Fills the list and then disables the selection-dependent controls, since nothing is
        /// selected yet.
        /// </summary>
        void ManageReportDialog_Load(object sender, EventArgs e)
        {
            UpdateListView();
            UpdateButtons();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate enclose the clear-and-refill so the control redraws only once.
        /// </summary>
        void UpdateListView()
        {
            _reportsListView.BeginUpdate();
            // Both the search term and each name are lowercased, so the match ignores case. For
            // example, "sal" matches "Monthly Sales".
            string find = this._searchBoxPanel.Text.ToLower();
            _reportsListView.Items.Clear();
            _reportsListView.Groups.Add(new ListViewGroup("Standard", Strings.Default));
            // With no workspace the list is left empty.
            if (_workspace != null)
            {
                foreach (ReportTemplateEntry entry in _workspace.Application.ReportManager.Reports)
                {
                    ListViewGroup group = null;
                    // Entries that are not global go in the "user" group, and global entries go in
                    // the "default" group.
                    if (entry.IsGlobal == false)
                    {
                        group = _reportsListView.Groups["user"];
                    }
                    else
                    {
                        group = _reportsListView.Groups["default"];
                    }

                    if (entry.Name.ToLower().Contains(find) || find == String.Empty)
                    {
                        // The two subitems give column 0 (name) and column 1 (category), which are
                        // the indexes ListViewItemComparer reads.
                        ListViewItem listItem = new ListViewItem(new string[] { entry.Name, entry.Category });
                        listItem.ImageIndex = 0;
                        // Every action handler gets the entry back from Tag.
                        listItem.Tag = entry;
                        listItem.Checked = true;
                        listItem.Group = group;
                        _reportsListView.Items.Add(listItem);
                    }
                }
            }
            _reportsListView.EndUpdate();
        }

        /// <summary>
        /// With no selection, every action control is disabled. With a selection, download and
        /// new-based-on are always enabled. Edit, delete and rename are enabled in admin mode, or
        /// for entries that are not global.
        /// </summary>
        void UpdateButtons()
        {
            if (_reportsListView.SelectedItems.Count > 0)
            {
                _downloadButton.Enabled = true;
                ReportTemplateEntry entry = _reportsListView.SelectedItems[0].Tag as ReportTemplateEntry;
                if (Constants.Settings.AdminMode == true)
                {
                    _editReportLink.Enabled = true;
                    _deleteReportLink.Enabled = true;
                    _renameReportLink.Enabled = true;
                    _newBasedOnLink.Enabled = true;
                }
                else
                {
                    _editReportLink.Enabled = !entry.IsGlobal;
                    _deleteReportLink.Enabled = !entry.IsGlobal;
                    _renameReportLink.Enabled = !entry.IsGlobal;
                    _newBasedOnLink.Enabled = true;
                }
            }
            else
            {
                _downloadButton.Enabled = false;
                _editReportLink.Enabled = false;
                _deleteReportLink.Enabled = false;
                _renameReportLink.Enabled = false;
                _newBasedOnLink.Enabled = false;
            }
        }

        /// <summary>
        /// Works only if the report editor sheet plugin implements IImportExportSheetUIEx. The
        /// returned path is cut down to its base name and matched against item text (the name
        /// column) to select the imported report. If nothing matches, no item is selected.
        /// </summary>
        void OnImportReportButtonClick(object sender, EventArgs e)
        {
            ISheetPlugin reportPlugin = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
            if (reportPlugin is IImportExportSheetUIEx)
            {
                string importedname = ((IImportExportSheetUIEx)reportPlugin).ImportSheetFromFileSystem(_workspace.Application);
                importedname = Path.GetFileNameWithoutExtension(importedname);
                UpdateListView();
                foreach (ListViewItem item in _reportsListView.Items)
                {
                    if (importedname == item.Text)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Event Handlers
        void OnReportsListViewSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OnReportListViewDoubleClick(object sender, MouseEventArgs e)
        {
            EditSelectedReport();
        }

        void OnEditReportLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditSelectedReport();
        }

        /// <summary>
        /// Repeats the rule from UpdateButtons (global entries only in admin mode) because a
        /// double-click reaches this method without going through the link's enabled state.
        /// </summary>
        void EditSelectedReport()
        {
            if (_reportsListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ReportTemplateEntry entry = _reportsListView.SelectedItems[0].Tag as ReportTemplateEntry;
            if ((entry == null) || (entry.IsGlobal && !Constants.Settings.AdminMode))
            {
                return;
            }

            // Loads the template, opens it in a new editor sheet with Action set to NoAction, adds
            // the sheet to the workspace, and then closes this dialog with OK.
            IReportDescription reportTemplate = _workspace.Application.ReportManager.GetReportTemplate(entry);
            ISheet sheet = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet").CreateSheet(_workspace, string.Empty, reportTemplate);
            ((IReportSheet)sheet).Action = EditAction.NoAction;
            _workspace.Sheets.Add(sheet, true);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The rename dialog starts with the current name and category. If it is cancelled, nothing
        /// changes. If Rename returns false, a warning is shown. The list is rebuilt in both cases.
        /// </summary>
        void OnRenameReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_reportsListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ReportTemplateEntry entry = _reportsListView.SelectedItems[0].Tag as ReportTemplateEntry;
            if (entry == null)
            {
                return;
            }

            using (RenameReportTemplateDialog dlg = new RenameReportTemplateDialog(entry.Name, entry.Category, _workspace.Application.ReportManager))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if (!_workspace.Application.ReportManager.Rename(entry, dlg.TemplateName, dlg.Category))
                {
                    MessageBoxEx.Show(this, Strings.Reports_FailedToRenameReportTemplate, Strings.Reports_RenameReportTemplate, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                UpdateListView();
            }
        }

        /// <summary>
        /// Asks for confirmation before reading the entry, and then removes the entry from the
        /// manager and its item from the list directly instead of rebuilding the list.
        /// </summary>
        void OnDeleteReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_reportsListView.SelectedItems.Count <= 0)
            {
                return;
            }

            if (MessageBoxEx.Show(this, Strings.DeleteTemplate, Strings.DeleteTemplateCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            ReportTemplateEntry entry = _reportsListView.SelectedItems[0].Tag as ReportTemplateEntry;
            if (entry == null || _workspace == null)
            {
                return;
            }

            _workspace.Application.ReportManager.Remove(entry);
            _reportsListView.SelectedItems[0].Remove();
        }

        /// <summary>
        /// Hands the directory to Process.Start only if the directory exists. Otherwise the click
        /// does nothing.
        /// </summary>
        void ShowLocalReportsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Directory.Exists(PathInfo.UserReportsPath))
            {
                System.Diagnostics.Process.Start(PathInfo.UserReportsPath);
            }
        }

        void ShowGlobalReportsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Directory.Exists(PathInfo.AllUsersReportsPath))
            {
                System.Diagnostics.Process.Start(PathInfo.AllUsersReportsPath);
            }
        }

        /// <summary>
        /// The new-template dialog is owned by the application's main form, obtained through
        /// IAppService. Only on OK is the template created and this dialog closed with OK.
        /// </summary>
        void OnNewReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NewReportTemplateDialog dlg = new NewReportTemplateDialog(_workspace, null);
            IAppService appService = ((IAppService)_workspace.GetService(typeof(IAppService)));
            if (dlg.ShowDialog((IWin32Window)appService.MainForm) == DialogResult.OK)
            {
                dlg.CreateTemplate();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Passes the selected entry as the base, or null when nothing is selected.
        /// </summary>
        void OnNewBasedOnReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ReportTemplateEntry entry = null;
            if (_reportsListView.SelectedItems.Count > 0)
            {
                entry = _reportsListView.SelectedItems[0].Tag as ReportTemplateEntry;
            }

            NewReportTemplateDialog dlg = new NewReportTemplateDialog(_workspace, entry);
            IAppService appService = ((IAppService)_workspace.GetService(typeof(IAppService)));
            if (dlg.ShowDialog((IWin32Window)appService.MainForm) == DialogResult.OK)
            {
                dlg.CreateTemplate();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Exports the selected template's content to a file chosen by the user.
        /// </summary>
        private void _downloadButton_Click(object sender, EventArgs e)
        {
            if (_reportsListView.SelectedItems.Count <= 0)
            {
                return;
            }

            ReportTemplateEntry entry = _reportsListView.SelectedItems[0].Tag as ReportTemplateEntry;
            if (entry == null)
            {
                return;
            }

            IReportDescription reportTemplate = _workspace.Application.ReportManager.GetReportTemplate(entry);
            // A null template means the entry no longer loads, so after the error the list is
            // rebuilt from the manager.
            if (reportTemplate == null)
            {
                MessageBoxEx.Show(this, Strings.ReportNotFound, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateListView();
                return;
            }


            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.Filter = Strings.DocumentsFilter;
                // FilterIndex counts from 1, so this selects the first filter in DocumentsFilter.
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.AddExtension = true;
                // The suggested file name is built from the entry name by GetValidFileName, with
                // "_" as its second argument.
                saveFileDialog.FileName = Lorvitor.SystemUtilities.FileSystemUtils.GetValidFileName(entry.Name, "_");
                saveFileDialog.Title = Strings.Reports_DownLoadReport;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Save
                    ReportHelper.SaveReportToFile(saveFileDialog.FileName, reportTemplate.Content);
                }
            }
        }

        /// <summary>
        /// The list and buttons are refreshed only when the upload dialog returns OK.
        /// </summary>
        private void _uploadButton_Click(object sender, EventArgs e)
        {
            using (UploadReportTemplateDialog uploadreportTemplateDialog = new UploadReportTemplateDialog(_workspace))
            {
                if (uploadreportTemplateDialog.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateListView();
                    UpdateButtons();
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Disposes the designer's component container, which holds the image list, and then the
        /// form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Orders list items by the text of one subitem column. Descending order negates the result
        /// of string.Compare. For example, "Alpha" against "Beta" gives a negative value ascending
        /// and a positive value descending.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private readonly int col;
            private readonly SortOrder order;

            /// <summary>
            /// With no arguments it sorts column 0, the name, in ascending order.
            /// </summary>
            public ListViewItemComparer()
            {
                col = 0;
                order = SortOrder.Ascending;
            }

            public ListViewItemComparer(int column, SortOrder order)
            {
                col = column;
                this.order = order;
            }

            public int Compare(object x, object y)
            {
                int returnVal = -1;

                // Determine what kind of sorting we're going to do.
                returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);

                // Determine whether the sort order is descending.
                if (order == SortOrder.Descending)
                    // Invert the value returned by String.Compare.
                    returnVal *= -1;
                return returnVal;
            }
        }
        #endregion

        #region Designer Code

        /// <summary>
        /// Builds the controls and connects the link, button, selection and Load handlers. The
        /// close button returns Cancel and is the form's CancelButton, so Esc closes the dialog.
        /// MultiSelect is off, so SelectedItems[0] is the only possible selection.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageReportDialog));
            this._closeButton = new Button();
            this._individualReportOptionsFlowLayoutPanel = new FlowLayoutPanel();
            this._newBasedOnLink = new LinkLabel();
            this._newLinkLabel = new LinkLabel();
            this._deleteReportLink = new LinkLabel();
            this._renameReportLink = new LinkLabel();
            this._editReportLink = new LinkLabel();
            this._imageList = new ImageList(this.components);
            this._reportsListView = new ListView();
            this._nameHeader = new ColumnHeader();
            this._categoryColumn = new ColumnHeader();
            this._goToReportsFlowLayoutPanel = new FlowLayoutPanel();
            this._showGlobalReportsLink = new LinkLabel();
            this._showLocalReportsLink = new LinkLabel();
            this._dividerLine = new BraneRix.UI.Forms.DividerLine();
            this._searchBoxPanel = new BraneRix.UI.Forms.SearchBox();
            this._downloadButton = new Button();
            this._uploadButton = new Button();
            this._individualReportOptionsFlowLayoutPanel.SuspendLayout();
            this._goToReportsFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.DialogResult = DialogResult.Cancel;
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this._individualReportOptionsFlowLayoutPanel, "_individualReportOptionsFlowLayoutPanel");
            this._individualReportOptionsFlowLayoutPanel.Controls.Add(this._newBasedOnLink);
            this._individualReportOptionsFlowLayoutPanel.Controls.Add(this._newLinkLabel);
            this._individualReportOptionsFlowLayoutPanel.Controls.Add(this._deleteReportLink);
            this._individualReportOptionsFlowLayoutPanel.Controls.Add(this._renameReportLink);
            this._individualReportOptionsFlowLayoutPanel.Controls.Add(this._editReportLink);
            this._individualReportOptionsFlowLayoutPanel.Name = "_individualReportOptionsFlowLayoutPanel";
            resources.ApplyResources(this._newBasedOnLink, "_newBasedOnLink");
            this._newBasedOnLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._newBasedOnLink.LinkColor = Color.RoyalBlue;
            this._newBasedOnLink.Name = "_newBasedOnLink";
            this._newBasedOnLink.TabStop = true;
            this._newBasedOnLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnNewBasedOnReportClick);
            resources.ApplyResources(this._newLinkLabel, "_newLinkLabel");
            this._newLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            this._newLinkLabel.LinkColor = Color.RoyalBlue;
            this._newLinkLabel.Name = "_newLinkLabel";
            this._newLinkLabel.TabStop = true;
            this._newLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnNewReportClick);
            resources.ApplyResources(this._deleteReportLink, "_deleteReportLink");
            this._deleteReportLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._deleteReportLink.LinkColor = Color.RoyalBlue;
            this._deleteReportLink.Name = "_deleteReportLink";
            this._deleteReportLink.TabStop = true;
            this._deleteReportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnDeleteReportClick);
            resources.ApplyResources(this._renameReportLink, "_renameReportLink");
            this._renameReportLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._renameReportLink.LinkColor = Color.RoyalBlue;
            this._renameReportLink.Name = "_renameReportLink";
            this._renameReportLink.TabStop = true;
            this._renameReportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRenameReportClick);
            resources.ApplyResources(this._editReportLink, "_editReportLink");
            this._editReportLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._editReportLink.LinkColor = Color.RoyalBlue;
            this._editReportLink.Name = "_editReportLink";
            this._editReportLink.TabStop = true;
            this._editReportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnEditReportLinkClick);
            this._imageList.ImageStream = (ImageListStreamer)(resources.GetObject("_imageList.ImageStream"));
            this._imageList.TransparentColor = Color.Transparent;
            this._imageList.Images.SetKeyName(0, "smalldoc.png");
            resources.ApplyResources(this._reportsListView, "_reportsListView");
            this._reportsListView.Columns.AddRange(new ColumnHeader[] {
            this._nameHeader,
            this._categoryColumn});
            this._reportsListView.FullRowSelect = true;
            this._reportsListView.MultiSelect = false;
            this._reportsListView.Name = "_reportsListView";
            this._reportsListView.SmallImageList = this._imageList;
            this._reportsListView.Sorting = SortOrder.Ascending;
            this._reportsListView.UseCompatibleStateImageBehavior = false;
            this._reportsListView.View = View.Details;
            this._reportsListView.SelectedIndexChanged += new EventHandler(this.OnReportsListViewSelectionChanged);
            resources.ApplyResources(this._nameHeader, "_nameHeader");
            resources.ApplyResources(this._categoryColumn, "_categoryColumn");
            resources.ApplyResources(this._goToReportsFlowLayoutPanel, "_goToReportsFlowLayoutPanel");
            this._goToReportsFlowLayoutPanel.Controls.Add(this._showGlobalReportsLink);
            this._goToReportsFlowLayoutPanel.Controls.Add(this._showLocalReportsLink);
            this._goToReportsFlowLayoutPanel.Name = "_goToReportsFlowLayoutPanel";
            resources.ApplyResources(this._showGlobalReportsLink, "_showGlobalReportsLink");
            this._showGlobalReportsLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._showGlobalReportsLink.LinkColor = Color.RoyalBlue;
            this._showGlobalReportsLink.Name = "_showGlobalReportsLink";
            this._showGlobalReportsLink.TabStop = true;
            this._showGlobalReportsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShowGlobalReportsLinkClick);
            resources.ApplyResources(this._showLocalReportsLink, "_showLocalReportsLink");
            this._showLocalReportsLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._showLocalReportsLink.LinkColor = Color.RoyalBlue;
            this._showLocalReportsLink.Name = "_showLocalReportsLink";
            this._showLocalReportsLink.TabStop = true;
            this._showLocalReportsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShowLocalReportsLinkClick);
            resources.ApplyResources(this._dividerLine, "_dividerLine");
            this._dividerLine.BackColor = Color.Transparent;
            this._dividerLine.LineColor = Color.CornflowerBlue;
            this._dividerLine.Name = "_dividerLine";
            this._dividerLine.PenWidth = 1;
            this._dividerLine.TabStop = false;
            this._dividerLine.UseGradient = true;
            this._searchBoxPanel.BackColor = Color.Transparent;
            resources.ApplyResources(this._searchBoxPanel, "_searchBoxPanel");
            this._searchBoxPanel.Name = "_searchBoxPanel";
            this._searchBoxPanel.SearchTerm = "";
            resources.ApplyResources(this._downloadButton, "_downloadButton");
            this._downloadButton.Name = "_downloadButton";
            this._downloadButton.UseVisualStyleBackColor = true;
            this._downloadButton.Click += new EventHandler(this._downloadButton_Click);
            resources.ApplyResources(this._uploadButton, "_uploadButton");
            this._uploadButton.Name = "_uploadButton";
            this._uploadButton.UseVisualStyleBackColor = true;
            this._uploadButton.Click += new EventHandler(this._uploadButton_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this._uploadButton);
            this.Controls.Add(this._downloadButton);
            this.Controls.Add(this._dividerLine);
            this.Controls.Add(this._searchBoxPanel);
            this.Controls.Add(this._reportsListView);
            this.Controls.Add(this._goToReportsFlowLayoutPanel);
            this.Controls.Add(this._individualReportOptionsFlowLayoutPanel);
            this.Controls.Add(this._closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageReportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ManageReportDialog_Load);
            this._individualReportOptionsFlowLayoutPanel.ResumeLayout(false);
            this._individualReportOptionsFlowLayoutPanel.PerformLayout();
            this._goToReportsFlowLayoutPanel.ResumeLayout(false);
            this._goToReportsFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Gives access to the report manager, the sheet plugins and the open sheets that every
        /// action uses.
        /// </summary>
        private IWorkspace _workspace;
        private IContainer components;
        private Button _closeButton;
        private FlowLayoutPanel _individualReportOptionsFlowLayoutPanel;
        private ImageList _imageList;
        /// <summary>
        /// Each item holds a ReportTemplateEntry in Tag, and each item is placed in the "user" or
        /// "default" group.
        /// </summary>
        private ListView _reportsListView;
        private ColumnHeader _nameHeader;
        private BraneRix.UI.Forms.SearchBox _searchBoxPanel;
        private BraneRix.UI.Forms.DividerLine _dividerLine;
        private ColumnHeader _categoryColumn;
        private LinkLabel _deleteReportLink;
        private LinkLabel _editReportLink;
        private LinkLabel _renameReportLink;
        private FlowLayoutPanel _goToReportsFlowLayoutPanel;
        private LinkLabel _showGlobalReportsLink;
        private LinkLabel _showLocalReportsLink;
        private LinkLabel _newBasedOnLink;
        private LinkLabel _newLinkLabel;
        private System.Windows.Forms.Button _downloadButton;

        #endregion

        /// <summary>
        /// Holds the index of the last sorted column. The value -1 means no header has been clicked
        /// yet.
        /// </summary>
        int _sortColumn = -1;
        private System.Windows.Forms.Button _uploadButton;
    }
}
