/*
 * A properties editor built from SettingsPage panels stacked in a content panel, with one
 * toolstrip button per page; each button's Tag holds its page. The constructor adds pages
 * depending on whether a recording exists, the device status and the cloud mode, then adds tabs
 * for custom fields and selects a starting page. SelectItem shows the chosen page, hides the
 * previous one and calls OnKillActive and OnSetActive. Pages that validate themselves keep the OK
 * button's Enabled state in step with CanApply. OK and Cancel run Apply, then save and close the
 * owning sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Formatting;
using BraneRix.UI.Forms.Settings;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;

namespace BraneRix.TXReportingSheets
{
    internal class RecordingPropertiesControl : UserControl
    {
		#region Nested Types
		/// <summary>
		/// Double buffering reduces flicker while pages are shown and hidden on top of each other.
		/// </summary>
		public class DoubleBufferedPanel : Panel
		{
			public DoubleBufferedPanel()
			{
				DoubleBuffered = true;
			}
		}
		#endregion
        /// <summary>
        /// The owning sheet, which supplies the workspace and is saved and closed by the OK and
        /// Cancel handlers.
        /// </summary>
        private readonly TXNotesEditorSheet _sheet;
        /// <summary>
        /// Created only when a recording exists and the device status is Active; otherwise it stays
        /// null.
        /// </summary>
        private readonly WordReportEditorSettingsPage _intrepNotesContent;
        /// <summary>
        /// Created whenever the workspace is loaded, but added as a page only when there is also a
        /// recording and the app is in local mode.
        /// </summary>
        private readonly AttachmentsControl _attachmentsControl;
        /// <summary>
        /// The page that is currently visible; null until the first selection.
        /// </summary>
        private Control _activeControl;
		private static readonly ILog Logger = LogManager.GetLogger(typeof (RecordingPropertiesControl));
		/// <summary>
		/// The pages that implement IValidatingControl, registered by AddPage; CanApply requires
		/// every one of them to be valid.
		/// </summary>
		private readonly List<IValidatingControl> _validatingControls = new List<IValidatingControl>();
        public RecordingPropertiesControl(TXNotesEditorSheet sheet, Boolean activateNotes)
        {
            _sheet = sheet;
            InitializeComponent();

            BackColor = Color.White;

            if (_sheet.Workspace.IsLoaded)
            {
                _attachmentsControl = new AttachmentsControl();
                _attachmentsControl.SetWorkspace(sheet.Workspace);
                _attachmentsControl.Dock = DockStyle.Fill;
            }
            var tsRenderer = new ToolstripCoolColorRenderer(true);
            _itemsToolStrip.Renderer = tsRenderer;

            _contentPanel.AutoScroll = true;

			// The toolstrip is still empty here, so index 0 gives the same result as appending.
			AddPage(new SubjectInfoPage1(_sheet.Workspace, _sheet.Workspace.SubjectInfo), 0);

			if (Constants.Settings.CloudMode == Mode.CloudMode.LocalMode)
			{
				AddPage(new SubjectInfoAddressPage(_sheet.Workspace, _sheet.Workspace.SubjectInfo));
			}

            AddPage(new NotesInformationEditor(_sheet.Workspace));
            // The recording pages sit below a separator. Separators have no Tag, so SelectItem
            // ignores them.
            if (_sheet.Workspace.Recording != null)
            {
                _itemsToolStrip.Items.Add(new ToolStripSeparator());

                AddPage(new RecordingInformationEditor(_sheet.Workspace));
                AddPage(new RecordingDeviceInfoPage(_sheet.Workspace));
                AddPage(new TechnicianInfoPage(_sheet.Workspace));

				if ( _sheet.Workspace.DeviceStatus == DeviceStatus.Active )
				{
					_intrepNotesContent = new WordReportEditorSettingsPage(_sheet);
					_intrepNotesContent.Dock = DockStyle.Fill;
					AddPage(_intrepNotesContent);
				}

	            if (_sheet.Workspace.IsLoaded && Constants.Settings.CloudMode == Mode.CloudMode.LocalMode)
                {
                    AddPage(_attachmentsControl);
                }
            }

            // Custom tabs are added after the built-in pages because they are inserted at index 3
            // among the buttons that already exist.
            AddCustomTabPages();

            
            // default selection is always first tab page = patients name
            if (activateNotes)
            {
                // If there is no notes page, SetActiveTab(null) can only match a separator, which
                // SelectItem ignores, so no page is shown.
                SetActiveTab(_intrepNotesContent);
            }
            else
            {
                SetActiveTab(0);
            }

            // The initial selection calls SelectItem directly, so the click handler is only needed
            // for later clicks.
            _itemsToolStrip.ItemClicked += OnToolstripItemClick;
            // This replaces the vertical layout that the designer set.
            _itemsToolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;

            _okButton.Text = Strings.OK;
            _cancelButton.Text = Strings.Cancel;

            if( _sheet.Workspace.IsReadOnly )
            {
                _okButton.Enabled = false;
            }
        }

        private void OnToolstripItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            SelectItem(e.ClickedItem);
        }

        /// <summary>
        /// Only a button whose Tag is set, that is a page button, has any effect. The new page is
        /// shown and brought to front before the old one is hidden. Then every other checked
        /// button's page gets OnKillActive and is unchecked. Finally the chosen page gets
        /// OnSetActive and focus; this also happens when its button is clicked again.
        /// </summary>
        private void SelectItem(ToolStripItem toolStripItem)
        {
            if (toolStripItem.Tag != null)
            {
                var page = (SettingsPage)toolStripItem.Tag;

                if (page != _activeControl)
                {
                    var oldActiveControl = _activeControl;

                    _activeControl = page;
                    if (_activeControl != null)
                    {
                        _activeControl.SuspendLayout();

                        _activeControl.Visible = true;
                        _activeControl.BringToFront();
                        _activeControl.ResumeLayout();
                    }
                    if (oldActiveControl != null)
                    {
                        oldActiveControl.Visible = false;
                    }
                }

                foreach (ToolStripItem item in _itemsToolStrip.Items)
                {
                    var button = item as ToolStripButton;
                    if (button != null && item != toolStripItem)
                    {
                        if (button.Checked)
                            ((SettingsPage)button.Tag).OnKillActive();
                        button.Checked = false;
                    }
                }
                ((ToolStripButton)toolStripItem).Checked = true;
                page.OnSetActive();
                page.Focus();
            }

        }

        #region Control-buttons' event handlers

        private void OnValidateStatusChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Called whenever a validating page reports a change, so OK is enabled only while CanApply
        /// holds.
        /// </summary>
        private void UpdateButtons()
        {
                _okButton.Visible = true;
                _okButton.Enabled = CanApply;
                _cancelButton.Text = Strings.Cancel;
                _cancelButton.Enabled = true;
        }

        #endregion

        #region Dynamically add controls

        /// <summary>
        /// Appends the page, so its button goes after every existing item, separators included.
        /// </summary>
        public void AddPage(SettingsPage controlPage)
        {
            AddPage(controlPage, _itemsToolStrip.Items.Count);
        }

        /// <summary>
        /// idx counts every toolstrip item, separators included, and must lie within
        /// 0..Items.Count. Example: in local mode with a recording, the items are subject, address,
        /// notes, separator, so index 3 places a custom tab just after notes. Each later custom tab
        /// inserted at 3 goes before the ones added earlier.
        /// </summary>
        public void AddPage(SettingsPage control, int idx)
        {
            var validatingControl = control as IValidatingControl;
            if (validatingControl != null)
            {
                validatingControl.ValidateStatusChanged += OnValidateStatusChanged;
                _validatingControls.Add(validatingControl);
            }
			// Pages start hidden and become visible only through SelectItem.
			control.Location = new Point(10, 10);
			control.Visible = false;
			_contentPanel.Controls.Add(control);

			_itemsToolStrip.Items.Insert(idx, CreateButton(control));
		}

		/// <summary>
		/// Removes the panel and the first button tagged with it. The break ends the loop right
		/// after the removal, so the collection being enumerated is not touched again.
		/// </summary>
		public void RemovePage(SettingsPage control)
		{
			_contentPanel.Controls.Remove(control);

			foreach (ToolStripItem toolStripItem in _itemsToolStrip.Items)
			{
				if (toolStripItem.Tag == control)
				{
					_itemsToolStrip.Items.Remove(toolStripItem);
					break;
				}
			}
		}

		#endregion

		#region Create Custom Tabs
		/// <summary>
		/// Field templates come from the recording indexer and the subject info. Fields are
		/// de-duplicated by PropertyID, and a page is created for each tab group label that no
		/// existing page matches. The new page joins the content panel at once, so later fields
		/// with the same label find it.
		/// </summary>
		void AddCustomTabPages()
        {
            var fields = new List<IPatientFieldTemplate>();
            fields.AddRange(_sheet.Workspace.Application.RecordingIndexer.CustomFields.AllFieldTemplates());
            fields.AddRange(_sheet.Workspace.SubjectInfo.CustomFields.AllFieldTemplates());

            var processedGroupNames = new List<String>();

            foreach(IPatientFieldTemplate field in fields ) 
            {
                if( !processedGroupNames.Contains(field.PropertyID))
                {
                    processedGroupNames.Add(field.PropertyID);
                    if( GetSettingsPage(field.TabGroupLabel) == null )
                    {
                        AddPage(new CustomPropertiesTabPage(_sheet.Workspace, field.TabGroupLabel),3);
                    }
                }
            }

        }

        /// <summary>
        /// Pages are collected first and removed afterwards, because removing controls while
        /// enumerating _contentPanel.Controls would break that enumeration.
        /// </summary>
        void RemoveCustomTabPages()
        {
            var settingsToRemove = new List<SettingsPage>();

			foreach (Control control in _contentPanel.Controls)
			{
                if( control is CustomPropertiesTabPage )
                {
                    settingsToRemove.Add((SettingsPage)control);
                }
            }
            foreach( SettingsPage settingsPage in settingsToRemove )
            {
                RemovePage(settingsPage);
            }
        }

        /// <summary>
        /// Every control in the content panel is cast to SettingsPage. The first page whose
        /// MatchesTabGroup accepts the label is returned, or null if none does.
        /// </summary>
        SettingsPage GetSettingsPage( string tabGroupLabel )
        {
            foreach( Control control in _contentPanel.Controls )
            {
                SettingsPage settingsPage = (SettingsPage)control;
                if( settingsPage.MatchesTabGroup(tabGroupLabel))
                {
                    return settingsPage;
                }
            }
            return null;
        }

		#endregion

		#region Buttons
		/// <summary>
		/// The Tag links the button back to its page, and SelectItem, SetActiveTab and RemovePage
		/// all rely on that link.
		/// </summary>
		private ToolStripItem CreateButton(SettingsPage control)
		{
			return new ToolStripButton(control.Heading, control.Image)
			{
				Alignment = ToolStripItemAlignment.Left,
				ImageAlign = ContentAlignment.MiddleCenter,
				TextAlign = ContentAlignment.MiddleCenter,
				TextImageRelation = TextImageRelation.ImageAboveText,
				ImageScaling = ToolStripItemImageScaling.SizeToFit,
				Padding = new Padding(5, 5, 5, 5),
				Name = control.Text,
				Tag = control
			};
		}

		#endregion

        /// <summary>
        /// Forwards activation to the notes editor only while the notes page is the visible one.
        /// </summary>
        public void SheetActivated()
        {
            if (_activeControl == _intrepNotesContent && _intrepNotesContent != null )
            {
                _intrepNotesContent.Editor.SheetActivated();
            }
        }

        public void SheetDeactivated()
        {
            if (_activeControl == _intrepNotesContent && _intrepNotesContent != null)
            {
                _intrepNotesContent.Editor.SheetDeActivated();
            }
        }

        #region SetActiveTab

        /// <summary>
        /// Selects the first button whose Tag is the given control; if none matches, nothing
        /// changes.
        /// </summary>
        public void SetActiveTab(Control control)
        {
            foreach (ToolStripItem toolStripItem in _itemsToolStrip.Items)
            {
                if (toolStripItem.Tag == control)
                {
                    SelectItem(toolStripItem);
                    break;
                }
            }
        }

        /// <summary>
        /// Index 0 is always the subject info page, since that page was inserted first at index 0.
        /// </summary>
        public void SetActiveTab(Int32 index)
        {
            SelectItem(_itemsToolStrip.Items[index]);
        }

		#endregion

		#region Save & Cancel

		/// <summary>
		/// If Apply returns false, the sheet stays open. Exceptions from Apply, Save or Close are
		/// caught and discarded here, which also leaves the sheet open.
		/// </summary>
		private async void OkButtonClick(object sender, EventArgs e)
	    {
			try
			{
				if (await Apply())
				{
					_sheet.Save();
					_sheet.Workspace.Sheets.Close(_sheet);
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// The user is asked only when a page is dirty and the workspace is writable. Cancel keeps
        /// the sheet open. Yes applies and saves, and keeps the sheet open if Apply fails. No
        /// clears the sheet's dirty flag before closing.
        /// </summary>
        private async void CancelButtonClick(object sender, EventArgs e)
        {
            if (IsDirty && !_sheet.Workspace.IsReadOnly)
            {
                var result = MessageBoxEx.Show(
                    this,
                    Strings.SaveChangesQuestion,
                    "Lorvitor Medical", 
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                if (result == DialogResult.Yes)
                {
                    if (await Apply())
                    {
                        _sheet.Save();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    _sheet.ClearDirtyFlag();
                }
            }

            _sheet.Workspace.Sheets.Close(_sheet);
        }

        #endregion

        /// <summary>
        /// Draws a light gray line along the top edge as a divider above the buttons.
        /// </summary>
        private void OnCommandPanelPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.LightGray, 0, 0, Width, 0);
        }

        #region State
        private Boolean IsDirty
        {
            get
            {
                // True if any page in the content panel is dirty, whether or not it has been
                // initialized.
                return _contentPanel.Controls.OfType<SettingsPage>().Any(c => c.IsDirty);
            }
        }

        /// <summary>
        /// True when there are no validating pages; the loop stops at the first invalid one.
        /// </summary>
        private Boolean CanApply
        {
            get
            {
                var result = true;
                foreach (IValidatingControl control in _validatingControls)
                {
                    if (!control.IsValid)
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }
        }

        #endregion

        // save custom properties into the subject info
        protected void SaveCustomProperties()
        {
            // A read-only workspace returns before anything is written, SaveSubjectInfo included.
            if (_sheet.Workspace.IsReadOnly)
            {
                return;
            }

            // Only each page's direct child controls are checked. A field that throws is logged
            // and the rest are still applied, and SaveSubjectInfo runs once at the end.
            foreach (var settingsObject in _contentPanel.Controls)
            {
                var page = (SettingsPage)settingsObject;

                foreach (Control control in page.Controls)
                {
                    var customPatientFieldControl = control as CustomPatientFieldControl;
                    if (customPatientFieldControl != null)
                    {
                        try
                        {
                            customPatientFieldControl.Apply(_sheet.Workspace.SubjectInfo);
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Failed to update subject info",e);
                        }
                    }
                }
            }
            _sheet.Workspace.SaveSubjectInfo();
        }

        /// <summary>
        /// Steps run in order: custom properties, then OnApply for each initialized, dirty page in
        /// toolstrip order, each awaited in turn, then SaveAllRecordingProperties. The first page
        /// that throws makes the method return false, so later pages and the final save are
        /// skipped. The finally block re-indexes the recording on every path when both the indexer
        /// and the recording exist. Exceptions from the other steps propagate after that block
        /// runs.
        /// </summary>
        protected async System.Threading.Tasks.Task<Boolean> Apply()
        {
			try
			{
				SaveCustomProperties();

				foreach (ToolStripItem item in _itemsToolStrip.Items)
				{
					try
					{
						var controlPage = item.Tag as SettingsPage;
						if (controlPage != null && controlPage.IsInitialized && controlPage.IsDirty)
						{
							await controlPage.OnApply();
						}
					}
					catch (Exception)
					{
						return false; //if on error return
					}
				}

				_sheet.Workspace.SaveAllRecordingProperties();
			}
			finally
			{
				// Update index
				if (_sheet.Workspace.Application.RecordingIndexer != null && _sheet.Workspace.Recording != null)
					_sheet.Workspace.Application.RecordingIndexer.Index(_sheet.Workspace.Recording.Info, null);
			}

            return true;
        }



        #region Designer
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private FlowLayoutPanel _commandPanel;
        private Button _cancelButton;
        private Button _okButton;
        protected ToolStrip _itemsToolStrip;
        private DoubleBufferedPanel _contentPanel;
        private FlowLayoutPanel flowLayoutPanel1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingPropertiesControl));
            this._commandPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._itemsToolStrip = new System.Windows.Forms.ToolStrip();
            this._contentPanel = new BraneRix.TXReportingSheets.RecordingPropertiesControl.DoubleBufferedPanel();
            this._commandPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _commandPanel
            // 
            this._commandPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._commandPanel.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this._commandPanel, "_commandPanel");
            this._commandPanel.Name = "_commandPanel";
            this._commandPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnCommandPanelPaint);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // _okButton
            // 
            this._okButton.BackColor = System.Drawing.Color.LightCyan;
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = false;
            this._okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // _itemsToolStrip
            // 
            resources.ApplyResources(this._itemsToolStrip, "_itemsToolStrip");
            this._itemsToolStrip.BackColor = System.Drawing.Color.WhiteSmoke;
            this._itemsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._itemsToolStrip.ImageScalingSize = new System.Drawing.Size(26, 26);
            this._itemsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this._itemsToolStrip.Name = "_itemsToolStrip";
            this._itemsToolStrip.TabStop = true;
            // 
            // _contentPanel
            // 
            this._contentPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._contentPanel, "_contentPanel");
            this._contentPanel.Name = "_contentPanel";
            // 
            // RecordingPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._contentPanel);
            this.Controls.Add(this._commandPanel);
            this.Controls.Add(this._itemsToolStrip);
            this.Name = "RecordingPropertiesControl";
            this._commandPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
