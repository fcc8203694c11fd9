/*
 * Shows a dialog listing the workspace report manager's reports, grouped as user or default by
 * their Global flag, filtered by the search box text and sortable by clicking a column header. The
 * selected row's Tag holds its IReportDescription; UpdateButtons enables the action links from it,
 * and each action reads it back. Edit, new and new-based-on actions open an editor sheet in the
 * workspace and then close the dialog with OK. Custom reports go to ReportEditorSheet, and other
 * report types go to a sheet plugin looked up by name. Rename and delete change the report manager
 * directly, and files dropped on the list are copied into the user reports folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.UI.Forms;
using BraneRix.UI.Core;
using TXTextControl;
using BraneRix.DataEngine;
using System.IO;


namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Modal dialog whose handlers use the workspace passed to the constructor; the list is first
    /// filled in the Load handler, after the designer controls exist.
    /// </summary>
    public class ManageReportDialog
           : Form
    {
        #region Implementation

        /// <summary>
        /// Orders rows by the text of one subitem column with String.Compare, negating the result
        /// for descending. Example: on column 1, "Sales" against "Finance" gives a positive value
        /// ascending and a negative one descending.
        /// </summary>
        private class ListViewItemComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Subitem index: 0 is the report name and 1 its category, matching the two-element
            /// array UpdateListView builds for each row.
            /// </summary>
            private int col;

            private SortOrder order;

            public ListViewItemComparer()
            {
                col = 0;

                order = SortOrder.Ascending;
            }


            public ListViewItemComparer(int column, SortOrder order)
            {
                this.col = column;

                this.order = order;
            }

            /// <summary>
            /// Both arguments are cast to ListViewItem, and col must be below each item's subitem
            /// count, which is two for rows built here.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = -1;

                returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text,
                                        ((ListViewItem)y).SubItems[col].Text);

                if (order == SortOrder.Descending)
                    returnVal *= -1;

                return returnVal;
            }
        }

        #endregion

        /// <summary>
        /// UpdateListView and OnDeleteReportClick check this for null before use; the other
        /// handlers dereference it directly.
        /// </summary>
        IWorkspace _workspace;
        /// <summary>
        /// Holds -1 until the first header click, so a first click on any column, including column
        /// 0, counts as new and sorts ascending.
        /// </summary>
        private int _sortColumn=-1;

        #region Designer Fields

        private System.ComponentModel.IContainer components;
        private Button _closeButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button _importReportsButton;
        private ImageList _imageList;
        private ListView _reportsListView;
        private ColumnHeader _nameHeader;
        private SearchTextBox _findTextBox;
        private DividerLine _dividerLine;
        private ColumnHeader _categoryColumn;
        private LinkLabel _deleteReportLink;
        private LinkLabel _editReportLink;
        private LinkLabel _renameReportLink;
        private FlowLayoutPanel flowLayoutPanel3;
        private LinkLabel _showGlobalReportsLink;
        private LinkLabel _showLocalReportsLink;
        private LinkLabel _newBasedOnLink;
        private LinkLabel linkLabel1;

        #endregion

        #region Construction

        /// <summary>
        /// Hooks up handlers the designer does not set. The groups are added with keys "user" and
        /// "default" so UpdateListView can fetch them by key.
        /// </summary>
        public ManageReportDialog( IWorkspace workspace )
        {
            InitializeComponent();

            _workspace = workspace;

            _reportsListView.Sorting = SortOrder.Ascending;
            _reportsListView.HideSelection = false;

            _findTextBox.TextChanged += new EventHandler(OnFindTextChanged);
            _reportsListView.ColumnClick += new ColumnClickEventHandler(OnColumnClick);

            _reportsListView.AllowDrop = true;
            _reportsListView.DragDrop += new DragEventHandler(OnReportListViewDragDrop);
            _reportsListView.DragEnter += new DragEventHandler(OnReportListViewDragEnter);
            _reportsListView.MouseDoubleClick += new MouseEventHandler(OnReportListViewDoubleClick);
            _reportsListView.ItemChecked += OnItemCheckChanged;
            _reportsListView.Groups.Add("user", Strings.User);
            _reportsListView.Groups.Add("default", Strings.Default);

        }

        /// <summary>
        /// Only file drops get the Copy effect; any other data keeps the default None, so no drop
        /// happens.
        /// </summary>
        void OnReportListViewDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Copies each dropped file into the user reports folder under its own file name. File.Copy
        /// does not overwrite, so a name clash throws. That failure, like any other, is swallowed
        /// so the remaining files are still tried. The list is then rebuilt.
        /// </summary>
        void OnReportListViewDragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string file in files)
            {
                try
                {
                    System.IO.File.Copy(file, System.IO.Path.Combine(PathInfo.UserReportsPath, Path.GetFileName(file)));
                }
                catch { }
            }
            UpdateListView();
        }

        /// <summary>
        /// Example: clicking Category once sorts it ascending, clicking it again flips to
        /// descending, and clicking Name afterwards restarts at ascending.
        /// </summary>
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine whether the column is the same as the last column clicked.
            if (e.Column != _sortColumn)
            {
                // Set the sort column to the new column.
                _sortColumn = e.Column;
                // Set the sort order to ascending by default.
                _reportsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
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
            _reportsListView.ListViewItemSorter = new ListViewItemComparer(e.Column,
                                                              _reportsListView.Sorting);
            // A new comparer is assigned on each click because the column and order are fixed when
            // it is built.
            _reportsListView.Sort();
        }

        private void OnFindTextChanged(object sender, EventArgs args)
        {
            // Rebuilds the whole list on every change of the search text.
            UpdateListView();
        }

        private void ManageReportDialog_Load(object sender, EventArgs e)
        {
            UpdateListView( );
            UpdateButtons();
        }

        /// <summary>
        /// Fills the list view with the reports
        /// </summary>
        private void UpdateListView()
        {
            // Suppresses redrawing while the rows are cleared and refilled.
            _reportsListView.BeginUpdate();

            // Both sides are lowercased, so matching ignores case: "sal" matches "Sales Summary".
            string find = _findTextBox.Text.ToLower();
            
            // Clearing the items also drops the selection, so after any refresh nothing is
            // selected until the user or the import handler selects a row.
            _reportsListView.Items.Clear();

            _reportsListView.Groups.Add( new ListViewGroup("Standard", Strings.Default));

            if ( _workspace != null )
			{
				foreach (IReportDescription reportDescription in _workspace.Application.ReportManager.AllReports)
				{
                    ListViewGroup group = null;

                    // Non-global reports go in the user group and global ones in the default
                    // group.
                    if (reportDescription.Global == false)
                        group = _reportsListView.Groups["user"];
                    else
                        group = _reportsListView.Groups["default"];
                    


					if ( reportDescription.Name.ToLower().Contains(find) || find == string.Empty )
					{
						// The name is the item's main text and the category its second subitem,
						// which the comparer and the import handler depend on.
						ListViewItem item = new ListViewItem( new string[]{reportDescription.Name, reportDescription.Category} );
						item.ImageIndex = 0;

						// Every action handler reads the report back from Tag, so rows must keep
						// this reference.
						item.Tag = reportDescription;
						item.Checked = true;
                        item.Group = group;

						_reportsListView.Items.Add( item );
					}
				}
			}

            _reportsListView.EndUpdate();
        }

        /// <summary>
        /// Matches on the displayed Header text rather than the group key, returning the first
        /// match or null.
        /// </summary>
        private ListViewGroup FindGroup(string key)
        {
           
            foreach (ListViewGroup item in _reportsListView.Groups)
            {
                if (item.Header == key)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// With a selection, admin mode enables every action, even for global reports. Otherwise
        /// edit, delete and rename are enabled only for non-global reports, while new-based-on
        /// stays available. With no selection, all four are disabled. Import stays enabled in every
        /// case.
        /// </summary>
        private void UpdateButtons()
        {
			_importReportsButton.Enabled = true;

			if ( _reportsListView.SelectedItems.Count > 0 )
			{
				IReportDescription reportDescription = _reportsListView.SelectedItems[0].Tag as IReportDescription;

                if (BraneRix.ComponentModel.Constants.Settings.AdminMode)
                {
                    _editReportLink.Enabled = true;
                    _deleteReportLink.Enabled = true;
                    _renameReportLink.Enabled = true;
                    _newBasedOnLink.Enabled = true;
                    return;
                }

				_editReportLink.Enabled = !reportDescription.Global;
				_deleteReportLink.Enabled = !reportDescription.Global;
				_renameReportLink.Enabled = !reportDescription.Global;
				_newBasedOnLink.Enabled = true;
			}
			else
			{
				_editReportLink.Enabled = false;
				_deleteReportLink.Enabled = false;
				_renameReportLink.Enabled = false;
				_newBasedOnLink.Enabled = false;
			}
        }

        private void _newButton_Click(object sender, EventArgs e)
        {
            // The plugin-provided editor is preferred; ReportEditorSheet in CreateNew mode is used
            // only when no plugin with this name is registered.
            ISheetPlugin newSheet = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");

            if (newSheet != null)
            {
                ISheet sheet = newSheet.CreateSheet(_workspace, string.Empty, null);
                _workspace.Sheets.Add(sheet, true);
            }
            else // old editor
            {
                var newReportSheet = new ReportEditorSheet(_workspace, string.Empty, null);
                newReportSheet.Action = ReportEditorSheet.EditAction.CreateNew;
                
                _workspace.Sheets.Add(newReportSheet, true);
            }
            // OK tells the caller an editor sheet was added before the dialog closed.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Custom reports are copied in ReportEditorSheet with CreateNewFrom; other types need the
        /// plugin. If the plugin is missing, no sheet is added, yet the dialog still closes with
        /// OK.
        /// </summary>
        private void _newBasedOnButton_Click(object sender, EventArgs e)
        {
            if (_reportsListView.SelectedItems.Count <= 0)
                return;

            IReportDescription reportDescription = _reportsListView.SelectedItems[0].Tag as IReportDescription;
            if (reportDescription == null)
                return;

            if (reportDescription.ReportType == ReportType.Custom) // old reporting
            {
                ReportEditorSheet newReportSheet = new ReportEditorSheet(_workspace, string.Empty, reportDescription);
                newReportSheet.Action = ReportEditorSheet.EditAction.CreateNewFrom;

                _workspace.Sheets.Add(newReportSheet, true);

            }else // tx editor
            {
                ISheetPlugin newSheet = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");

                if (newSheet != null)
                {
                    ISheet sheet = newSheet.CreateSheet(_workspace, string.Empty, reportDescription);
                    _workspace.Sheets.Add(sheet, true);
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void OnImportReportButtonClick(object sender, EventArgs e)
        {
            // Import runs only when the plugin implements IImportExportSheetUIEx; otherwise the
            // click does nothing.
            ISheetPlugin exportSheet = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
            if (exportSheet is IImportExportSheetUIEx)
            {
                string ret = ((IImportExportSheetUIEx)exportSheet).ImportSheetFromFileSystem(_workspace.Application);
                // The returned path is cut to its bare file name to match row names:
                // "Invoice.docx" becomes "Invoice". The list is rebuilt first so the new report
                // can be found and selected, which through SelectedIndexChanged also updates the
                // links.
                ret = Path.GetFileNameWithoutExtension( ret );

                UpdateListView();
                foreach (ListViewItem lvw in _reportsListView.Items)
                {
                    if (ret == lvw.Text)
                    {
                        lvw.Selected = true;
                        break;
                    }
                }
            }
        }

        private void OnReportsListViewSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OnReportListViewDoubleClick(object sender, MouseEventArgs e)
        {
            EditSelectedReport();
        }

        private void OnEditReportLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditSelectedReport();
        }

        /// <summary>
        /// Shared by the double-click and the edit link. It repeats the Global and admin check from
        /// UpdateButtons because a double-click reaches here even when the edit link is disabled.
        /// </summary>
        private void EditSelectedReport()
        {
            if (_reportsListView.SelectedItems.Count <= 0)
                return;

            IReportDescription reportDescription = _reportsListView.SelectedItems[0].Tag as IReportDescription;
            if (reportDescription == null)
                return;

            if (reportDescription.Global && !BraneRix.ComponentModel.Constants.Settings.AdminMode)
                return;

            if (reportDescription.ReportType == ReportType.Custom)
            {
                ReportEditorSheet reportSheet = new ReportEditorSheet(_workspace, string.Empty, reportDescription);
                reportSheet.Action = ReportEditorSheet.EditAction.Edit;
                _workspace.Sheets.Add(reportSheet, true);

            }
            else
            {
                ISheetPlugin newSheet = _workspace.Application.SheetPlugins.FindSheet("BraneRix.TXReportEditorSheet");
                if (newSheet == null)
                    return;
                // The plugin sheet is cast to IReportSheet to set its edit action. If the plugin
                // is missing, the method returns before closing, so the dialog stays open.
                ISheet newReportSheet = newSheet.CreateSheet(_workspace, string.Empty, reportDescription);
                ((IReportSheet)newReportSheet).Action = EditAction.Edit;
                _workspace.Sheets.Add(newReportSheet, true);
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();

        }

        private void OnRenameReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_reportsListView.SelectedItems.Count <= 0)
                return;

            ListViewItem item = _reportsListView.SelectedItems[0];

            IReportDescription reportDescription = item.Tag as IReportDescription;
            if (reportDescription == null)
                return;

            // The rename dialog starts with the current name and category and also receives the
            // full report list.
            using (RenameReportTemplateDialog dialog = new RenameReportTemplateDialog(reportDescription.Name, reportDescription.Category, _workspace.Application.ReportManager.AllReports))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // A rename is done by copying the description with the new name and category. The
                // old entry is removed and the copy added, then the list is rebuilt from the
                // manager.
                ReportDescription newDescription = new ReportDescription(reportDescription);
                newDescription.Name = dialog.TemplateName;
                newDescription.Category = dialog.Category;

                _workspace.Application.ReportManager.Remove(reportDescription);
                _workspace.Application.ReportManager.Add(newDescription);

                UpdateListView();
            }
        }

        private void OnDeleteReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_reportsListView.SelectedItems.Count <= 0)
                return;

            // The user confirms before the selection is read; answering No leaves everything
            // unchanged.
            if (System.Windows.Forms.MessageBox.Show(this, Strings.DeleteTemplate, Strings.DeleteTemplateCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;

            IReportDescription reportDescription = _reportsListView.SelectedItems[0].Tag as IReportDescription;
            if (reportDescription == null || _workspace == null)
                return;

            _workspace.Application.ReportManager.Remove(reportDescription);

            // Removes only this row instead of rebuilding, so the current filter and sort order
            // stay as they are.
            _reportsListView.SelectedItems[0].Remove();
        }

        private void ShowLocalReportsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
			// When the folder exists, Process.Start with a directory path opens it in the shell;
			// when it is missing, the click does nothing.
			if ( System.IO.Directory.Exists(PathInfo.UserReportsPath) )
				System.Diagnostics.Process.Start(PathInfo.UserReportsPath);
        }

        private void ShowGlobalReportsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
			if ( System.IO.Directory.Exists(PathInfo.AllUsersReportsPath) )
				System.Diagnostics.Process.Start(PathInfo.AllUsersReportsPath);
        }

        /// <summary>
        /// Converts each TextControl-type local report to a .docx file named after the report in
        /// the user reports folder, then removes it from the report manager. One ServerTextControl
        /// is created, reused for every report by clearing it after each save, and disposed at the
        /// end.
        /// </summary>
        private void OnPeformMagicExport(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ServerTextControl tx = new ServerTextControl();
            tx.Create();
            foreach (IReportDescription reportDescription in _workspace.Application.ReportManager.LocalReports)
            {
                if (reportDescription.ReportType == BraneRix.ComponentModel.ReportType.TextControl)
                {
                    LoadSettings loadSettings = new LoadSettings();
                    loadSettings.ApplicationFieldFormat = ApplicationFieldFormat.HtmlFormat;
                    // Report content is loaded as an RTF string, with application fields read in
                    // HTML format.
                    tx.Load(reportDescription.Content, StringStreamType.RichTextFormat, loadSettings);

                    string fn = Path.Combine(PathInfo.UserReportsPath, reportDescription.Name + ".docx");

                    SaveSettings saveSettings = new SaveSettings();

                    // Any existing file of the same name is deleted first so the saved document
                    // replaces it.
                    if (File.Exists(fn))
                        File.Delete(fn);
                    tx.Save(fn, StreamType.WordprocessingML, saveSettings);
                    tx.Clear();

                    _workspace.Application.ReportManager.Remove(reportDescription);
                }
            }

            tx.Dispose();
            tx = null;
        }

        private void OnNewReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The template dialog is owned by the main form obtained from IAppService. Only on OK
            // is the template created and this dialog closed with OK.
            NewReportTemplateDialog dlg = new NewReportTemplateDialog(_workspace, null);
            IAppService app = (IAppService)_workspace.GetService(typeof(IAppService));
            if (dlg.ShowDialog(app.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                dlg.CreateTemplate();

                DialogResult = System.Windows.Forms.DialogResult.OK;

                Close();
            }
        }

        private void OnNewBasedOnReportClick(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // With no selection, null is passed, so this behaves exactly like OnNewReportClick.
            IReportDescription reportDescription = null;
            if (_reportsListView.SelectedItems.Count > 0)
                reportDescription = _reportsListView.SelectedItems[0].Tag as IReportDescription;

            NewReportTemplateDialog dlg = new NewReportTemplateDialog(_workspace, reportDescription);
            IAppService app = (IAppService)_workspace.GetService(typeof(IAppService));
            if (dlg.ShowDialog(app.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                dlg.CreateTemplate();

                DialogResult = System.Windows.Forms.DialogResult.OK;

                Close();
            }
        }

        void OnItemCheckChanged(object sender, ItemCheckedEventArgs e)
        {

        }


        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container, which owns the image list, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sizes and texts come from the resource file. The close button returns
        /// Cancel and is the form's CancelButton, so Esc also closes with Cancel. The search box
        /// takes its resources and Name from the "panel2" key.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageReportDialog));
            this._closeButton = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._newBasedOnLink = new LinkLabel();
            this.linkLabel1 = new LinkLabel();
            this._deleteReportLink = new LinkLabel();
            this._renameReportLink = new LinkLabel();
            this._editReportLink = new LinkLabel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this._importReportsButton = new Button();
            this._imageList = new ImageList(this.components);
            this._reportsListView = new ListView();
            this._nameHeader = new ColumnHeader();
            this._categoryColumn = new ColumnHeader();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this._showGlobalReportsLink = new LinkLabel();
            this._showLocalReportsLink = new LinkLabel();
            this._dividerLine = new DividerLine();
            this._findTextBox = new SearchTextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._newBasedOnLink);
            this.flowLayoutPanel1.Controls.Add(this.linkLabel1);
            this.flowLayoutPanel1.Controls.Add(this._deleteReportLink);
            this.flowLayoutPanel1.Controls.Add(this._renameReportLink);
            this.flowLayoutPanel1.Controls.Add(this._editReportLink);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _newBasedOnLink
            // 
            resources.ApplyResources(this._newBasedOnLink, "_newBasedOnLink");
            this._newBasedOnLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._newBasedOnLink.LinkColor = Color.RoyalBlue;
            this._newBasedOnLink.Name = "_newBasedOnLink";
            this._newBasedOnLink.TabStop = true;
            this._newBasedOnLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnNewBasedOnReportClick);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.LinkBehavior = LinkBehavior.NeverUnderline;
            this.linkLabel1.LinkColor = Color.RoyalBlue;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnNewReportClick);
            // 
            // _deleteReportLink
            // 
            resources.ApplyResources(this._deleteReportLink, "_deleteReportLink");
            this._deleteReportLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._deleteReportLink.LinkColor = Color.RoyalBlue;
            this._deleteReportLink.Name = "_deleteReportLink";
            this._deleteReportLink.TabStop = true;
            this._deleteReportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnDeleteReportClick);
            // 
            // _renameReportLink
            // 
            resources.ApplyResources(this._renameReportLink, "_renameReportLink");
            this._renameReportLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._renameReportLink.LinkColor = Color.RoyalBlue;
            this._renameReportLink.Name = "_renameReportLink";
            this._renameReportLink.TabStop = true;
            this._renameReportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRenameReportClick);
            // 
            // _editReportLink
            // 
            resources.ApplyResources(this._editReportLink, "_editReportLink");
            this._editReportLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._editReportLink.LinkColor = Color.RoyalBlue;
            this._editReportLink.Name = "_editReportLink";
            this._editReportLink.TabStop = true;
            this._editReportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnEditReportLinkClick);
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _importReportsButton
            // 
            resources.ApplyResources(this._importReportsButton, "_importReportsButton");
            this._importReportsButton.Name = "_importReportsButton";
            this._importReportsButton.UseVisualStyleBackColor = true;
            this._importReportsButton.Click += new EventHandler(this.OnImportReportButtonClick);
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = Color.Transparent;
            this._imageList.Images.SetKeyName(0, "smalldoc.png");
            // 
            // _reportsListView
            // 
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
            // 
            // _nameHeader
            // 
            resources.ApplyResources(this._nameHeader, "_nameHeader");
            // 
            // _categoryColumn
            // 
            resources.ApplyResources(this._categoryColumn, "_categoryColumn");
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._showGlobalReportsLink);
            this.flowLayoutPanel3.Controls.Add(this._showLocalReportsLink);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _showGlobalReportsLink
            // 
            resources.ApplyResources(this._showGlobalReportsLink, "_showGlobalReportsLink");
            this._showGlobalReportsLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._showGlobalReportsLink.LinkColor = Color.RoyalBlue;
            this._showGlobalReportsLink.Name = "_showGlobalReportsLink";
            this._showGlobalReportsLink.TabStop = true;
            this._showGlobalReportsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShowGlobalReportsLinkClick);
            // 
            // _showLocalReportsLink
            // 
            resources.ApplyResources(this._showLocalReportsLink, "_showLocalReportsLink");
            this._showLocalReportsLink.LinkBehavior = LinkBehavior.NeverUnderline;
            this._showLocalReportsLink.LinkColor = Color.RoyalBlue;
            this._showLocalReportsLink.Name = "_showLocalReportsLink";
            this._showLocalReportsLink.TabStop = true;
            this._showLocalReportsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ShowLocalReportsLinkClick);
            // 
            // _dividerLine
            // 
            resources.ApplyResources(this._dividerLine, "_dividerLine");
            this._dividerLine.BackColor = Color.Transparent;
            this._dividerLine.LineColor = Color.CornflowerBlue;
            this._dividerLine.Name = "_dividerLine";
            this._dividerLine.PenWidth = 1;
            this._dividerLine.UseGradient = true;
            // 
            // _findTextBox
            // 
            this._findTextBox.BackColor = Color.Transparent;
            resources.ApplyResources(this._findTextBox, "panel2");
            this._findTextBox.Name = "panel2";
            this._findTextBox.SearchTerm = "";
            // 
            // ManageReportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this._importReportsButton);
            this.Controls.Add(this._dividerLine);
            this.Controls.Add(this._findTextBox);
            this.Controls.Add(this._reportsListView);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageReportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ManageReportDialog_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }


}
