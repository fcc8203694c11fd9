/*
 * A Windows Forms panel that lists the workspace's analysis protocols and lets the user run,
 * create, copy, edit, rename, delete and inspect them. Once a workspace is set, it fills a grouped
 * list view with the licensed protocols and subscribes to the protocol manager's save-complete
 * event so the list is rebuilt after saves. Selecting an item shows a summary panel and enables
 * the action links, toolbar buttons and context menu. Every action works on the first selected
 * item, whose Tag holds the protocol. Create and edit actions open a new sheet in the workspace.
 * Dispose unsubscribes from the event and releases the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Logging;
using BraneRix.AnalysisProtocolSheet.Resources;
using BraneRix.UI.Forms;
using BraneRix.AnalysisEngine;

namespace BraneRix.AnalysisProtocolSheet
{
	/// <summary>
	/// Allows the user to select the analysis protocol to execute and manage
	/// local analysis protocols.
	/// </summary>
	/// <revisions>
	/// Option in AnalysisSelectionControl to create a new protocol based on a selected preexisting one. See bug(s): 9675.
	/// </revisions>
	[DesignTimeVisible(false)]
	public class AnalysisSelectionControl : UserControl
	{
		#region Fields (1) 

    /// <summary>
    /// The workspace every action reads from. It stays null after the parameterless constructor
    /// until SetWorkspace is called, and most members dereference it without a check.
    /// </summary>
    private IWorkspace _workspace = null;

		#endregion Fields 

		#region Constructors (2) 

		/// <summary>
		/// Initializes a new instance of the AnalysisSelectionControl class.
		/// </summary>
    public AnalysisSelectionControl(IWorkspace workspace)
    {
      // InitializeComponent must run first because SetWorkspace fills the list view and enables
      // buttons that it creates.
      InitializeComponent();
      // Passing null here leaves the list empty, because SetWorkspace returns early when the value
      // is unchanged.
      SetWorkspace(workspace);
    }


		/// <summary>
		/// Performs the work of disposing.
		/// </summary>
		/// <param name="disposing"></param>
		private void OnDisposing(bool disposing)
		{
			// Only managed cleanup runs, and only on an explicit dispose.
			if (disposing)
			{
				// Clearing each Tag drops the list's references to protocol objects before the
				// items are cleared.
				foreach (ListViewItem item in _availableProtocols.Items)
				{
					item.Tag = null;
				}
				_availableProtocols.Clear();
				// Manager dereferences _workspace, so the handler can only be removed while a
				// workspace is still attached. The check also skips controls that never got one.
				if (_workspace != null)
					this.Manager.Protocols.SaveComplete -= new System.EventHandler(AnalysisProtocolsSaveComplete);

				_workspace = null;
			}
		}


    /// <summary>
    /// Initializes a new instance of the AnalysisSelectionControl class.
    /// </summary>
    public AnalysisSelectionControl()
    {
      // Designer-only construction. SetWorkspace must be called before the control is used.
      InitializeComponent();
    }

		#endregion Constructors 

		#region Methods (14) 

		// Public Methods (1) 

    public void SetWorkspace( IWorkspace workspace )
    {
      // Setting the same workspace again is a no-op. This avoids a redundant refill and a second
      // subscription to SaveComplete.
      if (_workspace == workspace)
        return;

      _workspace = workspace;
      Initialize();

    }

		// Private Methods (13) 

    void OnLocalAnalysisProtocolChanged(object sender, EventArgs e)
    {
      // Rebuilds the whole list rather than patching it.
      PopulateAnalysisProtocols();
    }

    /// <summary>
    /// Shortcut to the application's protocol manager, reached through the current workspace. It
    /// throws if no workspace is set.
    /// </summary>
    IAnalysisProtocolManager Manager
    {
      get
      {
        return _workspace.Application.AnalysisProtocolManager;
      }
    }

    /// <summary>
    /// Raised by the manager's protocol collection after a save, so edits made elsewhere, such as
    /// in a protocol sheet, show up in this list.
    /// </summary>
    void AnalysisProtocolsSaveComplete(object sender, EventArgs e)
    {
      PopulateAnalysisProtocols();
    }

        /// <summary>
        /// The order matters. Buttons are disabled for the empty selection, then the list is
        /// filled, and only then does the control listen for later saves.
        /// </summary>
        private void Initialize()
        {
            UpdateLinks();
            PopulateAnalysisProtocols();
            this.Manager.Protocols.SaveComplete += new System.EventHandler(AnalysisProtocolsSaveComplete);
        }

    private void PopulateAnalysisProtocols()
    {
      // Only items are cleared. Groups created earlier stay in the list view and are reused by
      // FindOrCreateGroup.
      _availableProtocols.Items.Clear();

            foreach (IAnalysisProtocol protocol in _workspace.AnalysisProtocols.List())
            {
                // Protocols the manager reports as unlicensed are left out of the list entirely.
                if (_workspace.Application.AnalysisProtocolManager.IsLicensed(protocol))
                    AddProtocolToListView(protocol);
            }

    }

        private void AddProtocolToListView(IAnalysisProtocol protocol)
        {
            ListViewItem item = new ListViewItem(protocol.Info.Label);
            item.Tag = protocol;
            // The label doubles as the item key, which RemoveSelectedProtocol later uses with
            // RemoveByKey. Two protocols with the same label share a key.
            item.Name = protocol.Info.Label;
            item.Group = FindOrCreateGroup(protocol);
            _availableProtocols.Items.Add(item);
        }

        /// <summary>
        /// Returns the list group for the protocol's scope, creating it on first use.
        /// </summary>
        private ListViewGroup FindOrCreateGroup(IAnalysisProtocol protocol)
        {
            string id = GetGroupIDFrom(protocol);
            // The string indexer looks a group up by its Name. This is the id passed to the
            // ListViewGroup constructor below, so each scope gets at most one group.
            ListViewGroup group = _availableProtocols.Groups[id];

            if (group == null)
            {
                // The header text is fixed by the first protocol that creates the group. For
                // example, if protocols for recordings R1 and then R2 are added, both go into
                // "recording", and the header is formatted with R1.
                string label = Strings.General;
                if (!string.IsNullOrEmpty(protocol.Info.RecordingID))
                {
                    label = string.Format(Strings.RecordingIsFormat, protocol.Info.RecordingID);
                }
                else if (!string.IsNullOrEmpty(protocol.Info.SubjectID))
                {
                    label = string.Format(Strings.SubjectIsFormat, protocol.Info.SubjectID);
                }

                group = new ListViewGroup(id, label);
                _availableProtocols.Groups.Add(group);
            }

            return group;
        }

        /// <summary>
        /// RecordingID takes precedence over SubjectID. A protocol with both set is grouped as
        /// "recording", and one with neither is grouped as "global". The test order here must match
        /// the label choice in FindOrCreateGroup.
        /// </summary>
        private static string GetGroupIDFrom(IAnalysisProtocol protocol)
        {
            if (!string.IsNullOrEmpty(protocol.Info.RecordingID))
            {
                return "recording";
            }
            else if (!string.IsNullOrEmpty(protocol.Info.SubjectID))
            {
                return "subject";
            }

            return "global";
        }

        private void _availableProtocols_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {
        // A selected item whose Tag is not a protocol leaves the previous summary showing.
        IAnalysisProtocol protocol = _availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol;
        if (protocol != null)
        {
          ShowProperties(protocol);
        }
      }
      else
      {
        _analysisInfoPanel.Visible = false;
        _protocolpropertiesMoreButton.Visible = false;
      }

      // Runs after every selection change so the enabled state of the actions follows the
      // selection.
      UpdateLinks();
    }

    /// <summary>
    /// Enables or disables every selection-dependent action together across the links, toolbar and
    /// context menu.
    /// </summary>
    private void UpdateLinks()
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {
        _deleteButton.Enabled = true;
        _editProtocolButton.Enabled = true;
        _newProtocolBasedOnExistingButton.Enabled = true;
        _removeProtocolButton.Enabled = true;
        // Running also needs a loaded recording, so with a selection but no recording, the run
        // link, run button and run menu item stay disabled.
        _runProtocolButton.Enabled = _workspace.Recording != null;

        _editButton.Enabled = true;
        _propertiesButton.Enabled = true;

        _runButton.Enabled = _workspace.Recording != null;
        runToolStripMenuItem.Enabled = _workspace.Recording != null;
        _renameProtocolLink.Enabled = true;
      }
      else
      {
        _deleteButton.Enabled = false;
        _editProtocolButton.Enabled = false;
        _newProtocolBasedOnExistingButton.Enabled = false;
        _removeProtocolButton.Enabled = false;
        _runProtocolButton.Enabled = false;

        _editButton.Enabled = false;
        _propertiesButton.Enabled = false;

        _runButton.Enabled = false;
        runToolStripMenuItem.Enabled = false;
        _renameProtocolLink.Enabled = false;
      }
    }

    private void ShowProperties(IAnalysisProtocol protocol)
    {
      // Fills the inline summary. The "More" link opens the full dialog through the parameterless
      // ShowProperties.
      _nameLabel.Text = protocol.Info.Label;
      _descriptionLabel.Text = protocol.Description;
      _keywordsLabel.Text = protocol.Keywords;
      _analysisInfoPanel.Visible = true;
      _protocolpropertiesMoreButton.Visible = true;
    }

    private void _createNewProtocolButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // With no source protocol, the sheet starts from scratch.
      ShowAnalysisProtocolSheet(null, AnalysisProtocolSheet.EditAction.CreateNew);
    }

    private void _newProtocolBasedOnExistingButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {
        // Passes the selected protocol as the template for a new one.
        ShowAnalysisProtocolSheet(_availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol, AnalysisProtocolSheet.EditAction.CreateNewFrom);
      }
    }

    private void _editProtocolButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      EditSelectedProtocol();
    }

    private void EditSelectedProtocol()
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {
        ShowAnalysisProtocolSheet(_availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol, AnalysisProtocolSheet.EditAction.Edit);
      }
    }

    private void ShowAnalysisProtocolSheet( IAnalysisProtocol protocol, BraneRix.AnalysisProtocolSheet.AnalysisProtocolSheet.EditAction editAction )
    {
      // Each call builds a new sheet. Action and Protocol are assigned before the sheet is added,
      // so the sheet has both when the workspace receives it.
      AnalysisProtocolSheet sheet = new AnalysisProtocolSheet( _workspace, string.Empty );
      sheet.Action = editAction;
      sheet.Protocol = protocol;
      _workspace.Sheets.Add( sheet, true );
    }

    private void _runProtocolButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      RunSelectedAnalysisProtocol();
    }

    private void _runButton_Click(object sender, EventArgs e)
    {
      RunSelectedAnalysisProtocol();
    }

    private void RunSelectedAnalysisProtocol()
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {
        // Starts the run with the workspace's epoch size and active period. The active period is
        // cast to Period, which throws if it is not of that type.
        _workspace.Analysis.Start(_availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol, _workspace.EpochSize, (BraneRix.ComponentModel.Period)_workspace.Periods.Active, false);
      }
    }

    private void _removeProtocolButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      RemoveSelectedProtocol();
    }

    private void RemoveSelectedProtocol()
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {


        IAnalysisProtocol protocol = _availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol;
        try
        {
          // The short-circuit means the confirmation appears only for an actual protocol.
          // Declining leaves everything unchanged.
          if( protocol != null &&
              MessageBox.Show(this,
                              string.Format(Strings.RemoveAnalysisProtocol, protocol.Info.Label),
                              Strings.RemoveAnalysisProtocolCaption,
                              MessageBoxButtons.YesNo,
                              MessageBoxIcon.Question) == DialogResult.Yes )
          {
            
            // The protocol is removed from the collection and then saved, and the list item is
            // dropped only after both succeed. A failure in either skips the list update and is
            // reported below.
            _workspace.AnalysisProtocols.Remove( protocol );
            _workspace.AnalysisProtocols.Save();
            _availableProtocols.Items.RemoveByKey( protocol.Info.Label );
          }
        }
        catch (Exception ex)
        {
          // The exception text is appended directly to the localized prefix.
          MessageBox.Show(this, Strings.AnalysisUnableToRemoveProtocol + ex.Message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        
      }
    }

    /// <summary>
    /// Pressing Up while the first item is selected moves focus to the find box, provided it
    /// exists.
    /// </summary>
    private void _availableProtocols_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (_availableProtocols.Items.Count > 0)
      {
        if (_availableProtocols.Items[0].Selected)
        {
          if (e.KeyCode == Keys.Up && _findTextBox != null)
          {
            _findTextBox.Focus();
          }
        }
      }
    }

    /// <summary>
    /// Opens the full modal properties dialog.
    /// </summary>
    private void _protocolpropertiesMoreButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowProperties();
    }

    /// <summary>
    /// The dialog is modal, so it is disposed only after it closes.
    /// </summary>
    private void ShowProperties()
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {
        IAnalysisProtocol protocol = _availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol;
        AnalysisInfoDialog dlg = new AnalysisInfoDialog( protocol );
        dlg.ShowDialog( this );
        dlg.Dispose();
      }
    }

    private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ShowProperties();
    }

    private void editToolStripMenuItem_Click(object sender, EventArgs e)
    {
      EditSelectedProtocol();
    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RemoveSelectedProtocol();
    }

    private void helpStripLabel_Click(object sender, EventArgs e)
    {
      ShowHelp();
    }

    private void ShowHelp()
    {
      // Opens the help page for the available-analyses window, owned by this control.
      AppUtilities.ShowHelp( Help.PagesUri.Analysis_AvailableAnalysesWindow, this );
    }

    private void _renameProtocolLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      RenameActiveProtocol();
    }

    /// <summary>
    /// Renames by changing Info.Name, which differs from the Info.Label shown in the list, and then
    /// saves the workspace's protocol collection.
    /// </summary>
    private void RenameActiveProtocol()
    {
      if (_availableProtocols.SelectedItems.Count > 0)
      {


          IAnalysisProtocol protocol = _availableProtocols.SelectedItems[0].Tag as IAnalysisProtocol;
          if (protocol != null)
          {
              // The dialog receives the manager's full protocol collection along with the current
              // name.
              using (RenameProtocolDialog dlg = new RenameProtocolDialog(protocol.Info.Name, _workspace.Application.AnalysisProtocolManager.Protocols))
              {
                  if( dlg.ShowDialog(this) == DialogResult.OK)
                  {
                      // The new name is assigned before saving and stays on the in-memory protocol
                      // even if the save fails.
                      protocol.Info.Name = dlg.NewProtocolName;
                      try
                      {
                          _workspace.AnalysisProtocols.Save();
                      }
                      catch
                      {
                          MessageBox.Show(this, Strings.RenameFail, Strings.RenameFailCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                      }

                  }
              }
          }


        
      }
    }

    private void renameToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RenameActiveProtocol();
    }

    private void _analysisMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      // Cancelling here keeps the context menu from opening over empty space, where every item
      // would have nothing to act on.
      if ( _availableProtocols.SelectedItems.Count == 0 )
        e.Cancel = true;
    }

    #endregion Methods 


    #region Dispose Members

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Custom cleanup runs before the designer components and the base control are disposed,
      // while the list view and workspace are still usable.
      this.OnDisposing(disposing);
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._toolstrip = new System.Windows.Forms.ToolStrip();
      this._runButton = new System.Windows.Forms.ToolStripButton();
      this._uncheckAllButton = new System.Windows.Forms.ToolStripSeparator();
      this._editButton = new System.Windows.Forms.ToolStripButton();
      this._propertiesButton = new System.Windows.Forms.ToolStripButton();
      this._deleteButton = new System.Windows.Forms.ToolStripButton();
      this.helpStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.label1 = new System.Windows.Forms.Label();
      this._nameLabel = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this._keywordsLabel = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this._descriptionLabel = new System.Windows.Forms.Label();
      this._analysisInfoPanel = new System.Windows.Forms.TableLayoutPanel();
      this._editProtocolButton = new System.Windows.Forms.LinkLabel();
      this._createNewProtocolButton = new System.Windows.Forms.LinkLabel();
      this._removeProtocolButton = new System.Windows.Forms.LinkLabel();
      this._runProtocolButton = new System.Windows.Forms.LinkLabel();
      this._newProtocolBasedOnExistingButton = new System.Windows.Forms.LinkLabel();
      this._protocolpropertiesMoreButton = new System.Windows.Forms.LinkLabel();
      this.infoPanel1 = new BraneRix.UI.Forms.InfoPanel();
      this._signalProperties = new BraneRix.UI.Forms.InfoPanel();
      this._availableProtocols = new System.Windows.Forms.ListView();
      this._labalColumnHeader = new System.Windows.Forms.ColumnHeader();
      this._analysisMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.infoPanel2 = new BraneRix.UI.Forms.InfoPanel();
      this._renameProtocolLink = new System.Windows.Forms.LinkLabel();
      this._toolstrip.SuspendLayout();
      this._analysisInfoPanel.SuspendLayout();
      this._analysisMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // _toolstrip
      // 
      this._toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._runButton,
            this._uncheckAllButton,
            this._editButton,
            this._propertiesButton,
            this._deleteButton,
            this.helpStripLabel});
      this._toolstrip.Location = new System.Drawing.Point(0, 0);
      this._toolstrip.Name = "_toolstrip";
      this._toolstrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this._toolstrip.Size = new System.Drawing.Size(266, 25);
      this._toolstrip.Stretch = true;
      this._toolstrip.TabIndex = 2;
      this._toolstrip.Text = "toolStrip1";
      // 
      // _runButton
      // 
      this._runButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._runButton.Enabled = false;
      this._runButton.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Forward;
      this._runButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this._runButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._runButton.Name = "_runButton";
      this._runButton.Size = new System.Drawing.Size(23, 22);
      this._runButton.Text = "Run Selected Protocol";
      this._runButton.Click += new System.EventHandler(this._runButton_Click);
      // 
      // _uncheckAllButton
      // 
      this._uncheckAllButton.Name = "_uncheckAllButton";
      this._uncheckAllButton.Size = new System.Drawing.Size(6, 25);
      // 
      // _editButton
      // 
      this._editButton.CheckOnClick = true;
      this._editButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._editButton.Enabled = false;
      this._editButton.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Edit;
      this._editButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._editButton.Name = "_editButton";
      this._editButton.Size = new System.Drawing.Size(23, 22);
      this._editButton.Text = "Edit";
      this._editButton.ToolTipText = "Edit Protocol";
      this._editButton.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
      // 
      // _propertiesButton
      // 
      this._propertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._propertiesButton.Enabled = false;
      this._propertiesButton.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Properties;
      this._propertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._propertiesButton.Name = "_propertiesButton";
      this._propertiesButton.Size = new System.Drawing.Size(23, 22);
      this._propertiesButton.Text = "Properties";
      this._propertiesButton.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
      // 
      // _deleteButton
      // 
      this._deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._deleteButton.Enabled = false;
      this._deleteButton.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Delete;
      this._deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._deleteButton.Name = "_deleteButton";
      this._deleteButton.Size = new System.Drawing.Size(23, 22);
      this._deleteButton.Text = "Delete";
      this._deleteButton.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
      // 
      // helpStripLabel
      // 
      this.helpStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.helpStripLabel.IsLink = true;
      this.helpStripLabel.Name = "helpStripLabel";
      this.helpStripLabel.Size = new System.Drawing.Size(32, 22);
      this.helpStripLabel.Text = "Help";
      this.helpStripLabel.Click += new System.EventHandler(this.helpStripLabel_Click);
      // 
      // label1
      // 
      this.label1.AutoEllipsis = true;
      this.label1.AutoSize = true;
      this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label1.Location = new System.Drawing.Point(3, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(94, 18);
      this.label1.TabIndex = 0;
      this.label1.Text = "Name:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // _nameLabel
      // 
      this._nameLabel.AutoEllipsis = true;
      this._nameLabel.AutoSize = true;
      this._nameLabel.BackColor = System.Drawing.Color.Transparent;
      this._nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this._nameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._nameLabel.Location = new System.Drawing.Point(103, 0);
      this._nameLabel.Name = "_nameLabel";
      this._nameLabel.Size = new System.Drawing.Size(142, 18);
      this._nameLabel.TabIndex = 1;
      // 
      // label3
      // 
      this.label3.AutoEllipsis = true;
      this.label3.AutoSize = true;
      this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label3.Location = new System.Drawing.Point(3, 18);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(94, 20);
      this.label3.TabIndex = 2;
      this.label3.Text = "Tags:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // _keywordsLabel
      // 
      this._keywordsLabel.AutoEllipsis = true;
      this._keywordsLabel.AutoSize = true;
      this._keywordsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._keywordsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this._keywordsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._keywordsLabel.Location = new System.Drawing.Point(103, 18);
      this._keywordsLabel.Name = "_keywordsLabel";
      this._keywordsLabel.Size = new System.Drawing.Size(142, 20);
      this._keywordsLabel.TabIndex = 3;
      // 
      // label5
      // 
      this.label5.AutoEllipsis = true;
      this.label5.AutoSize = true;
      this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label5.Location = new System.Drawing.Point(3, 38);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(94, 65);
      this.label5.TabIndex = 4;
      this.label5.Text = "Description:";
      this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // _descriptionLabel
      // 
      this._descriptionLabel.AutoEllipsis = true;
      this._descriptionLabel.AutoSize = true;
      this._descriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._descriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this._descriptionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._descriptionLabel.Location = new System.Drawing.Point(103, 38);
      this._descriptionLabel.Name = "_descriptionLabel";
      this._descriptionLabel.Size = new System.Drawing.Size(142, 65);
      this._descriptionLabel.TabIndex = 5;
      // 
      // _analysisInfoPanel
      // 
      this._analysisInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._analysisInfoPanel.BackColor = System.Drawing.Color.White;
      this._analysisInfoPanel.ColumnCount = 2;
      this._analysisInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this._analysisInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._analysisInfoPanel.Controls.Add(this._descriptionLabel, 1, 2);
      this._analysisInfoPanel.Controls.Add(this.label5, 0, 2);
      this._analysisInfoPanel.Controls.Add(this._keywordsLabel, 1, 1);
      this._analysisInfoPanel.Controls.Add(this.label3, 0, 1);
      this._analysisInfoPanel.Controls.Add(this._nameLabel, 1, 0);
      this._analysisInfoPanel.Controls.Add(this.label1, 0, 0);
      this._analysisInfoPanel.Location = new System.Drawing.Point(9, 290);
      this._analysisInfoPanel.Name = "_analysisInfoPanel";
      this._analysisInfoPanel.RowCount = 3;
      this._analysisInfoPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.58407F));
      this._analysisInfoPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.35398F));
      this._analysisInfoPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 61.9469F));
      this._analysisInfoPanel.Size = new System.Drawing.Size(248, 103);
      this._analysisInfoPanel.TabIndex = 16;
      this._analysisInfoPanel.Visible = false;
      // 
      // _editProtocolButton
      // 
      this._editProtocolButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._editProtocolButton.AutoSize = true;
      this._editProtocolButton.BackColor = System.Drawing.Color.White;
      this._editProtocolButton.Enabled = false;
      this._editProtocolButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._editProtocolButton.Location = new System.Drawing.Point(15, 489);
      this._editProtocolButton.Name = "_editProtocolButton";
      this._editProtocolButton.Size = new System.Drawing.Size(116, 17);
      this._editProtocolButton.TabIndex = 18;
      this._editProtocolButton.TabStop = true;
      this._editProtocolButton.Text = "Edit Selected Protocol";
      this._editProtocolButton.UseCompatibleTextRendering = true;
      this._editProtocolButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._editProtocolButton_LinkClicked);
      // 
      // _createNewProtocolButton
      // 
      this._createNewProtocolButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._createNewProtocolButton.AutoSize = true;
      this._createNewProtocolButton.BackColor = System.Drawing.Color.White;
      this._createNewProtocolButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._createNewProtocolButton.Location = new System.Drawing.Point(15, 455);
      this._createNewProtocolButton.Name = "_createNewProtocolButton";
      this._createNewProtocolButton.Size = new System.Drawing.Size(108, 17);
      this._createNewProtocolButton.TabIndex = 19;
      this._createNewProtocolButton.TabStop = true;
      this._createNewProtocolButton.Text = "Create New Protocol";
      this._createNewProtocolButton.UseCompatibleTextRendering = true;
      this._createNewProtocolButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._createNewProtocolButton_LinkClicked);
      // 
      // _removeProtocolButton
      // 
      this._removeProtocolButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._removeProtocolButton.AutoSize = true;
      this._removeProtocolButton.BackColor = System.Drawing.Color.White;
      this._removeProtocolButton.Enabled = false;
      this._removeProtocolButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._removeProtocolButton.Location = new System.Drawing.Point(15, 506);
      this._removeProtocolButton.Name = "_removeProtocolButton";
      this._removeProtocolButton.Size = new System.Drawing.Size(138, 17);
      this._removeProtocolButton.TabIndex = 20;
      this._removeProtocolButton.TabStop = true;
      this._removeProtocolButton.Text = "Remove Selected Protocol";
      this._removeProtocolButton.UseCompatibleTextRendering = true;
      this._removeProtocolButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._removeProtocolButton_LinkClicked);
      // 
      // _runProtocolButton
      // 
      this._runProtocolButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._runProtocolButton.AutoSize = true;
      this._runProtocolButton.BackColor = System.Drawing.Color.White;
      this._runProtocolButton.Enabled = false;
      this._runProtocolButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._runProtocolButton.Location = new System.Drawing.Point(15, 523);
      this._runProtocolButton.Name = "_runProtocolButton";
      this._runProtocolButton.Size = new System.Drawing.Size(117, 17);
      this._runProtocolButton.TabIndex = 21;
      this._runProtocolButton.TabStop = true;
      this._runProtocolButton.Text = "Run Selected Protocol";
      this._runProtocolButton.UseCompatibleTextRendering = true;
      this._runProtocolButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._runProtocolButton_LinkClicked);
      // 
      // _newProtocolBasedOnExistingButton
      // 
      this._newProtocolBasedOnExistingButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._newProtocolBasedOnExistingButton.AutoSize = true;
      this._newProtocolBasedOnExistingButton.BackColor = System.Drawing.Color.White;
      this._newProtocolBasedOnExistingButton.Enabled = false;
      this._newProtocolBasedOnExistingButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._newProtocolBasedOnExistingButton.Location = new System.Drawing.Point(15, 472);
      this._newProtocolBasedOnExistingButton.Name = "_newProtocolBasedOnExistingButton";
      this._newProtocolBasedOnExistingButton.Size = new System.Drawing.Size(206, 17);
      this._newProtocolBasedOnExistingButton.TabIndex = 22;
      this._newProtocolBasedOnExistingButton.TabStop = true;
      this._newProtocolBasedOnExistingButton.Text = "Create New Based on Selected Protocol";
      this._newProtocolBasedOnExistingButton.UseCompatibleTextRendering = true;
      this._newProtocolBasedOnExistingButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._newProtocolBasedOnExistingButton_LinkClicked);
      // 
      // _protocolpropertiesMoreButton
      // 
      this._protocolpropertiesMoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._protocolpropertiesMoreButton.BackColor = System.Drawing.Color.White;
      this._protocolpropertiesMoreButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._protocolpropertiesMoreButton.Location = new System.Drawing.Point(168, 393);
      this._protocolpropertiesMoreButton.Name = "_protocolpropertiesMoreButton";
      this._protocolpropertiesMoreButton.Size = new System.Drawing.Size(86, 13);
      this._protocolpropertiesMoreButton.TabIndex = 24;
      this._protocolpropertiesMoreButton.TabStop = true;
      this._protocolpropertiesMoreButton.Text = "More";
      this._protocolpropertiesMoreButton.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this._protocolpropertiesMoreButton.Visible = false;
      this._protocolpropertiesMoreButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._protocolpropertiesMoreButton_LinkClicked);
      // 
      // infoPanel1
      // 
      this.infoPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.infoPanel1.BackColor = System.Drawing.Color.Transparent;
      this.infoPanel1.Location = new System.Drawing.Point(0, 419);
      this.infoPanel1.Name = "infoPanel1";
      this.infoPanel1.Size = new System.Drawing.Size(266, 181);
      this.infoPanel1.TabIndex = 17;
      this.infoPanel1.Title = "Actions";
      // 
      // _signalProperties
      // 
      this._signalProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._signalProperties.BackColor = System.Drawing.Color.Transparent;
      this._signalProperties.Location = new System.Drawing.Point(0, 254);
      this._signalProperties.Name = "_signalProperties";
      this._signalProperties.Size = new System.Drawing.Size(266, 159);
      this._signalProperties.TabIndex = 14;
      this._signalProperties.Title = "Properties";
      // 
      // _availableProtocols
      // 
      this._availableProtocols.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                  | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._availableProtocols.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._availableProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labalColumnHeader});
      this._availableProtocols.ContextMenuStrip = this._analysisMenuStrip;
      this._availableProtocols.FullRowSelect = true;
      this._availableProtocols.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this._availableProtocols.HideSelection = false;
      this._availableProtocols.Location = new System.Drawing.Point(9, 59);
      this._availableProtocols.MultiSelect = false;
      this._availableProtocols.Name = "_availableProtocols";
      this._availableProtocols.Size = new System.Drawing.Size(248, 180);
      this._availableProtocols.TabIndex = 13;
      this._availableProtocols.UseCompatibleStateImageBehavior = false;
      this._availableProtocols.View = System.Windows.Forms.View.Details;
      this._availableProtocols.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._availableProtocols_PreviewKeyDown);
      this._availableProtocols.SelectedIndexChanged += new System.EventHandler(this._availableProtocols_SelectedIndexChanged);
      // 
      // _labalColumnHeader
      // 
      this._labalColumnHeader.Text = "Label";
      this._labalColumnHeader.Width = 200;
      // 
      // _analysisMenuStrip
      // 
      this._analysisMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem,
            this.toolStripSeparator1,
            this.editToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.deleteToolStripMenuItem});
      this._analysisMenuStrip.Name = "_analysisMenuStrip";
      this._analysisMenuStrip.Size = new System.Drawing.Size(128, 120);
      this._analysisMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._analysisMenuStrip_Opening);
      // 
      // runToolStripMenuItem
      // 
      this.runToolStripMenuItem.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Forward;
      this.runToolStripMenuItem.Name = "runToolStripMenuItem";
      this.runToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
      this.runToolStripMenuItem.Text = "Run";
      this.runToolStripMenuItem.Click += new System.EventHandler(this._runButton_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
      // 
      // editToolStripMenuItem
      // 
      this.editToolStripMenuItem.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Edit;
      this.editToolStripMenuItem.Name = "editToolStripMenuItem";
      this.editToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
      this.editToolStripMenuItem.Text = "Edit";
      this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
      // 
      // renameToolStripMenuItem
      // 
      this.renameToolStripMenuItem.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Redo_16_n_p;
      this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
      this.renameToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
      this.renameToolStripMenuItem.Text = "Rename";
      this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
      // 
      // propertiesToolStripMenuItem
      // 
      this.propertiesToolStripMenuItem.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Properties;
      this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
      this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
      this.propertiesToolStripMenuItem.Text = "Properties";
      this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
      // 
      // deleteToolStripMenuItem
      // 
      this.deleteToolStripMenuItem.Image = global::BraneRix.AnalysisProtocolSheet.Properties.Resources.Delete;
      this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      this.deleteToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
      this.deleteToolStripMenuItem.Text = "Delete";
      this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
      // 
      // infoPanel2
      // 
      this.infoPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                  | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.infoPanel2.BackColor = System.Drawing.Color.Transparent;
      this.infoPanel2.Location = new System.Drawing.Point(0, 28);
      this.infoPanel2.Name = "infoPanel2";
      this.infoPanel2.Size = new System.Drawing.Size(266, 218);
      this.infoPanel2.TabIndex = 23;
      this.infoPanel2.Title = "Protocols";
      // 
      // _renameProtocolLink
      // 
      this._renameProtocolLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._renameProtocolLink.AutoSize = true;
      this._renameProtocolLink.BackColor = System.Drawing.Color.White;
      this._renameProtocolLink.Enabled = false;
      this._renameProtocolLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._renameProtocolLink.Location = new System.Drawing.Point(15, 540);
      this._renameProtocolLink.Name = "_renameProtocolLink";
      this._renameProtocolLink.Size = new System.Drawing.Size(139, 17);
      this._renameProtocolLink.TabIndex = 25;
      this._renameProtocolLink.TabStop = true;
      this._renameProtocolLink.Text = "Rename Selected Protocol";
      this._renameProtocolLink.UseCompatibleTextRendering = true;
      this._renameProtocolLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._renameProtocolLink_LinkClicked);
      // 
      // AnalysisSelectionControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.Controls.Add(this._renameProtocolLink);
      this.Controls.Add(this._protocolpropertiesMoreButton);
      this.Controls.Add(this._newProtocolBasedOnExistingButton);
      this.Controls.Add(this._runProtocolButton);
      this.Controls.Add(this._removeProtocolButton);
      this.Controls.Add(this._createNewProtocolButton);
      this.Controls.Add(this._editProtocolButton);
      this.Controls.Add(this.infoPanel1);
      this.Controls.Add(this._analysisInfoPanel);
      this.Controls.Add(this._signalProperties);
      this.Controls.Add(this._availableProtocols);
      this.Controls.Add(this._toolstrip);
      this.Controls.Add(this.infoPanel2);
      this.Name = "AnalysisSelectionControl";
      this.Size = new System.Drawing.Size(266, 601);
      this._toolstrip.ResumeLayout(false);
      this._toolstrip.PerformLayout();
      this._analysisInfoPanel.ResumeLayout(false);
      this._analysisInfoPanel.PerformLayout();
      this._analysisMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

		#endregion

    /// <summary>
    /// Owns designer components such as the context menu, and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip _toolstrip;
    private System.Windows.Forms.ToolStripButton _runButton;
    /// <summary>
    /// Never created in InitializeComponent, so the PreviewKeyDown handler checks it for null.
    /// </summary>
    private System.Windows.Forms.ToolStripTextBox _findTextBox;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    /// <summary>
    /// Single-select details view. Each item's Tag is the protocol it shows, and its Name is the
    /// protocol label.
    /// </summary>
    private System.Windows.Forms.ListView _availableProtocols;
    private System.Windows.Forms.ColumnHeader _labalColumnHeader;
    private InfoPanel _signalProperties;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label _nameLabel;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label _keywordsLabel;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label _descriptionLabel;
    /// <summary>
    /// Summary panel, hidden until a protocol is selected.
    /// </summary>
    private System.Windows.Forms.TableLayoutPanel _analysisInfoPanel;
    private InfoPanel infoPanel1;
    private System.Windows.Forms.LinkLabel _editProtocolButton;
    private System.Windows.Forms.LinkLabel _createNewProtocolButton;
    private System.Windows.Forms.LinkLabel _removeProtocolButton;
    private System.Windows.Forms.LinkLabel _runProtocolButton;
    private System.Windows.Forms.LinkLabel _newProtocolBasedOnExistingButton;
    private System.Windows.Forms.ToolStripSeparator _uncheckAllButton;
    private InfoPanel infoPanel2;
    private System.Windows.Forms.LinkLabel _protocolpropertiesMoreButton;
    /// <summary>
    /// Attached as the list view's context menu. Its Opening handler cancels it when nothing is
    /// selected.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip _analysisMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton _editButton;
    private System.Windows.Forms.ToolStripButton _propertiesButton;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.ToolStripButton _deleteButton;
    private System.Windows.Forms.ToolStripLabel helpStripLabel;
    private System.Windows.Forms.LinkLabel _renameProtocolLink;
    /// <summary>
    /// Shares its handler with the rename link.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
  }
}
