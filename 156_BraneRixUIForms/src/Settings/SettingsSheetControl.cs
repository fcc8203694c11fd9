/*
 * Hosts settings pages in one sheet. A vertical tool strip holds one button per page, and each
 * button's Tag points at its page. The pages sit hidden in ContainerPanel until SelectItem shows
 * the chosen one, moves the checked state and calls OnKillActive and OnSetActive. Pages
 * implementing IValidatingControl gate the OK button through their validity events. OK runs Apply,
 * which validates every page, applies the initialized ones, raises PersistData and may offer a
 * restart before closing the sheet; Cancel calls OnCancel on each page and closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using Size = System.Drawing.Size;

namespace BraneRix.UI.Forms.Settings
{
    public class SettingsSheetControl : UserControl
    {
        public ISheet Sheet { get; set; }


        /// <summary>
        /// Pages whose validity decides CanApply; with none added, All returns true and OK stays
        /// enabled.
        /// </summary>
        private readonly List<IValidatingControl> _validatingControls;

        /// <summary>
        /// The page currently shown; null until the first selection.
        /// </summary>
        Control _activeControl;

        IContainer components;
        protected FlowLayoutPanel _actionsPanel;
        Panel _bottomPanel;
        Button _okButton;
        Button _cancelButton;
        protected ToolStrip _itemsToolStrip;
        Label _pageNameLabel;
        DividerLine dividerLine1;
        Panel ContainerPanel;

        public SettingsSheetControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates the controls touched here.
            _itemsToolStrip.Renderer = new ToolstripCoolColorRenderer(true);
            _validatingControls = new List<IValidatingControl>();
            _okButton.Text = Lorvitor.CommonStrings.Strings.OK;
            _cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;
        }

        /// <summary>
        /// Called on load, after each AddPage and on every validity change, so the OK button tracks
        /// CanApply.
        /// </summary>
        void UpdateButtons()
        {
            _okButton.Visible = true;
            _okButton.Enabled = CanApply;
            _cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;
            _cancelButton.Enabled = true;
        }
        /// <summary>
        /// Raised by Apply only after every initialized page applied without error, before any
        /// restart prompt.
        /// </summary>
        public event EventHandler PersistData;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_itemsToolStrip.Items.Count > 0)
            {
                // Skips the default selection when a page was already chosen, for example through
                // SetActiveTab before the control loaded.
                if (_activeControl == null)
                {
                    SelectItem(_itemsToolStrip.Items[0]);
                }
            }
            UpdateButtons();
        }

        #region public members

        public void AddPage(SettingsPage controlPage)
        {
            AddPage(controlPage, _itemsToolStrip.Items.Count);
        }

        /// <summary>
        /// idx is the button's position in the tool strip; the page is hidden and docked to fill
        /// ContainerPanel until selected.
        /// </summary>
        public void AddPage(SettingsPage control, int idx)
        {
            if (control is IValidatingControl validating)
            {
                validating.ValidateStatusChanged += OnValidateStatusChanged;
                _validatingControls.Add(validating);
            }

            control.Dock = DockStyle.Fill;
            control.Location = System.Drawing.Point.Empty;
            control.Visible = false;

            ContainerPanel.Controls.Add(control);

            _itemsToolStrip.Items.Insert(idx, CreateButton(control));
            UpdateButtons();
        }

        void OnValidateStatusChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }


        bool CanApply => _validatingControls.All(validating => validating.IsValid);

        public void SetActiveTab(int index)
        {
            SelectItem(_itemsToolStrip.Items[index]);
        }

        /// <summary>
        /// Matches the page's Name case-insensitively and selects the first hit; with no match
        /// nothing changes.
        /// </summary>
        public void SetActiveTabFromID(string id)
        {
            foreach (ToolStripItem tsb in _itemsToolStrip.Items)
            {
                var page = tsb.Tag as SettingsPage;
                if (page != null && string.Compare(page.Name, id, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    SelectItem(tsb);
                    return;
                }
            }
        }

        public void SetActiveTab(string tabName)
        {
            // Button names are the unwrapped page headings set in CreateButton; an unknown name
            // selects nothing.
            var items = _itemsToolStrip.Items.Find(tabName, false);

            if (items.Length > 0)
            {
                SelectItem(items[0]);
            }
        }

        /// <summary>
        /// Headings longer than 20 characters are split at their last space onto two lines, so
        /// "Display and Printing Options" becomes "Display and Printing" over "Options". Name keeps
        /// the original heading for lookups by name.
        /// </summary>
        ToolStripItem CreateButton(SettingsPage control)
        {
            var text = control.Heading;
            if (text.Length > 20)
            {
                var index = text.LastIndexOf(' ');
                if (index > 0)
                {
                    text = text.Substring(0, index) + "\r\n" + text.Substring(index + 1, text.Length - index - 1);
                }
            }

            return new ToolStripButton(text, control.Image)
            {
                Alignment = ToolStripItemAlignment.Left,
                ImageAlign = System.Drawing.ContentAlignment.MiddleLeft,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                TextImageRelation = TextImageRelation.ImageBeforeText,
                ImageScaling = ToolStripItemImageScaling.SizeToFit,
                Name = control.Heading,
                Tag = control
            };
        }

        void _alaisingToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SelectItem(e.ClickedItem);
        }

        void SelectItem(ToolStripItem toolStripItem)
        {
            // Items without a page in Tag are ignored.
            if (toolStripItem.Tag != null)
            {
                var control = (SettingsPage)toolStripItem.Tag;
                // Visibility only changes for a different page, but the checked state and
                // OnSetActive below run even when the same page is selected again.
                if (control != _activeControl)
                {
                    if (_activeControl != null)
                    {
                        _activeControl.Visible = false;
                    }

                    _activeControl = control;

                    if (_activeControl != null)
                    {
                        _activeControl.Visible = true;
                        _activeControl.BringToFront();
                        _pageNameLabel.Text = toolStripItem.Text.Replace("\r\n", " ");
                    }
                }

                // OnKillActive is called only on the page whose button was checked before, never
                // on the newly selected one.
                foreach (var item in _itemsToolStrip.Items)
                {
                    var button = item as ToolStripButton;
                    if (button != null && item != toolStripItem)
                    {
                        if (button.Checked)
                        {
                            var btnControl = (SettingsPage)button.Tag;
                            btnControl.OnKillActive();
                        }

                        button.Checked = false;
                    }
                }

                ((ToolStripButton)toolStripItem).Checked = true;
                control.OnSetActive();
                control.Focus();
            }
        }

        void _cancelButton_Click(object sender, EventArgs e)
        {
            // Every page gets OnCancel: exceptions, including a failed cast, are swallowed so one
            // failing page cannot stop the rest or keep the sheet open.
            foreach (var control in ContainerPanel.Controls)
            {
                try
                {
                    ((SettingsPage)control).OnCancel();
                }
                catch
                {
                }
            }

            // Sheet and its Workspace must be set here.
            Sheet.Workspace.Sheets.Close(Sheet);
        }

        /// <summary>
        /// Works in two passes. Validation runs over all pages first, so nothing is applied while
        /// any page is invalid, and the first invalid page is shown. Pages that were never
        /// initialized are not applied. An exception stops the pass with earlier pages already
        /// applied, shows the failing page and its message, and returns false so the sheet stays
        /// open. NeedsRestart is OR-ed over all applied pages.
        /// </summary>
        protected virtual bool Apply()
        {
            // Ask for validation first so that we can focus on the innvalid content
            foreach (ToolStripItem item in _itemsToolStrip.Items)
            {
                if (item.Tag is SettingsPage control && !control.ValidateSettings())
                {
                    SetActiveTab(item.Name);
                    return false;
                }
            }

            var needsRestart = false;
            foreach (ToolStripItem item in _itemsToolStrip.Items)
            {
                try
                {
                    if (item.Tag is SettingsPage control && control.IsInitialized)
                    {
                        control.OnApply();
                        needsRestart |= control.NeedsRestart;
                    }
                }
                catch (Exception e)
                {
                    SetActiveTab(item.Name);
                    MessageBoxEx.Show(this, Lorvitor.CommonStrings.Strings.CloseSettingsError
                                        + ": " + e.Message, Lorvitor.CommonStrings.Strings.CloseSettingsErrorCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            PersistData?.Invoke(this, EventArgs.Empty);

            if (!needsRestart)
            {
                return true;
            }

            var result = MessageBoxEx.Show(this, Lorvitor.CommonStrings.Strings.The_new_settings_will_take_effect_next_time_Dalbevik_is_started_ + Environment.NewLine +
                                           Lorvitor.CommonStrings.Strings.Do_you_want_to_restart_now_,
                                           Lorvitor.CommonStrings.Strings.Restart_Required, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            
            // Declining the restart still closes the sheet, since the settings are already applied
            // and persisted.
            if (result != DialogResult.Yes)
            {
                return true;
            }

            // With unsaved work, false keeps the sheet open without restarting, although the
            // settings were already applied.
            if (WorkspaceHasUnsavedChanges())
            {
                MessageBox.Show(this, Lorvitor.CommonStrings.Strings.PleaseSaveYourChangesBeforeRestarting, 
                                Lorvitor.CommonStrings.Strings.Restart_Required,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
            Application.Restart();
            return true;
        }


        private bool WorkspaceHasUnsavedChanges()
        {
            // True if any open sheet is savable and dirty.
            return Sheet.Workspace.Sheets.Any(sheet => sheet is ISavableSheet spreadsheet && spreadsheet.IsDirty);
        }

        void _okButton_Click(object sender, EventArgs e)
        {
            // The sheet closes only when Apply succeeds; a false result leaves it open on the page
            // that needs attention.
            if (Apply())
            {
                Sheet?.Workspace?.Sheets?.Close(Sheet);
            }
        }

        void OnBottomPanelPaint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel light gray line at y = 1 across the full control width, separating
            // the bottom panel from the content above.
            e.Graphics.DrawLine(System.Drawing.Pens.LightGray, 0, 1, this.Width, 1);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout: the tool strip's ItemClicked routes into SelectItem, and the OK and
        /// Cancel buttons are wired to their handlers.
        /// </summary>
        void InitializeComponent()
        {
            _actionsPanel = new FlowLayoutPanel();
            _bottomPanel = new Panel();
            _okButton = new Button();
            _cancelButton = new Button();
            _itemsToolStrip = new ToolStrip();
            ContainerPanel = new Panel();
            _pageNameLabel = new Label();
            dividerLine1 = new DividerLine();
            _bottomPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _actionsPanel
            // 
            _actionsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _actionsPanel.Location = new System.Drawing.Point(3, 12);
            _actionsPanel.Name = "_actionsPanel";
            _actionsPanel.Size = new Size(580, 27);
            _actionsPanel.TabIndex = 7;
            _actionsPanel.WrapContents = false;
            // 
            // _bottomPanel
            // 
            _bottomPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _bottomPanel.BackColor = System.Drawing.Color.FromArgb(251, 251, 251);
            _bottomPanel.CausesValidation = false;
            _bottomPanel.Controls.Add(_actionsPanel);
            _bottomPanel.Controls.Add(_okButton);
            _bottomPanel.Controls.Add(_cancelButton);
            _bottomPanel.Location = new System.Drawing.Point(4, 604);
            _bottomPanel.MinimumSize = new Size(600, 0);
            _bottomPanel.Name = "_bottomPanel";
            _bottomPanel.Size = new Size(955, 48);
            _bottomPanel.TabIndex = 4;
            _bottomPanel.Paint += OnBottomPanelPaint;
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.DialogResult = DialogResult.OK;
            _okButton.ImeMode = ImeMode.NoControl;
            _okButton.Location = new System.Drawing.Point(770, 12);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(87, 27);
            _okButton.TabIndex = 5;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += _okButton_Click;
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.CausesValidation = false;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.ImeMode = ImeMode.NoControl;
            _cancelButton.Location = new System.Drawing.Point(861, 12);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(87, 27);
            _cancelButton.TabIndex = 6;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += _cancelButton_Click;
            // 
            // _itemsToolStrip
            // 
            _itemsToolStrip.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            _itemsToolStrip.AutoSize = false;
            _itemsToolStrip.BackColor = System.Drawing.Color.White;
            _itemsToolStrip.Dock = DockStyle.None;
            _itemsToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _itemsToolStrip.ImageScalingSize = new Size(26, 26);
            _itemsToolStrip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            _itemsToolStrip.Location = new System.Drawing.Point(4, 0);
            _itemsToolStrip.Name = "_itemsToolStrip";
            _itemsToolStrip.Padding = new Padding(5, 3, 3, 3);
            _itemsToolStrip.Size = new Size(232, 606);
            _itemsToolStrip.TabIndex = 3;
            _itemsToolStrip.TabStop = true;
            _itemsToolStrip.Text = "_aliasingToolStrip";
            _itemsToolStrip.ItemClicked += _alaisingToolStrip_ItemClicked;
            // 
            // ContainerPanel
            // 
            ContainerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ContainerPanel.AutoScroll = true;
            ContainerPanel.BackColor = System.Drawing.Color.White;
            ContainerPanel.Location = new System.Drawing.Point(239, 47);
            ContainerPanel.Name = "ContainerPanel";
            ContainerPanel.Size = new Size(712, 551);
            ContainerPanel.TabIndex = 5;
            // 
            // _pageNameLabel
            // 
            _pageNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _pageNameLabel.BackColor = System.Drawing.Color.White;
            _pageNameLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _pageNameLabel.Location = new System.Drawing.Point(239, 1);
            _pageNameLabel.Name = "_pageNameLabel";
            _pageNameLabel.Size = new Size(720, 38);
            _pageNameLabel.TabIndex = 7;
            _pageNameLabel.Text = "-";
            _pageNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dividerLine1
            // 
            dividerLine1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dividerLine1.BackColor = System.Drawing.Color.Transparent;
            dividerLine1.LineColor = System.Drawing.Color.Silver;
            dividerLine1.Location = new System.Drawing.Point(231, 36);
            dividerLine1.Name = "dividerLine1";
            dividerLine1.PenWidth = 1;
            dividerLine1.Size = new Size(721, 10);
            dividerLine1.TabIndex = 8;
            dividerLine1.UseGradient = false;
            // 
            // SettingsSheetControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(_bottomPanel);
            Controls.Add(_itemsToolStrip);
            Controls.Add(dividerLine1);
            Controls.Add(_pageNameLabel);
            Controls.Add(ContainerPanel);
            Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Name = "SettingsSheetControl";
            Size = new Size(959, 652);
            _bottomPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
