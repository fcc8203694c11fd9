/*
 * Dialog that hosts SettingsPage controls in one container panel, with a vertical tool strip
 * holding one button per page whose Tag points back to that page. Selecting a button hides the
 * previously active page, shows the new one and brings it forward, resizes the dialog to fit it,
 * and calls OnKillActive on the previously checked page and OnSetActive on the new one. Pages that
 * implement IValidatingControl are tracked so that OK is enabled only while all of them are valid.
 * The OK click only sets a flag; FormClosing then runs Apply, which applies each initialized page
 * and calls PersistData, and it cancels the close if a page throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;
using HorizontalAlignment = System.Drawing.ContentAlignment;

namespace BraneRix.UI.Forms.Settings
{
    public class SettingsDialogVertical : Form
    {
        #region Constructor
        public SettingsDialogVertical()
        {
            InitializeComponent();
            // The list must exist before any AddPage call, because AddPage adds validating pages
            // to it.
            _itemsToolStrip.Renderer = new ToolstripCoolColorRenderer(true);
            _validatingControls = new List<IValidatingControl>();
            _controlContainerPanel.AutoScroll = true;
        }
        #endregion Constructor

        #region Instance Fields
        /// <summary>
        /// Set by the OK click and read in FormClosing to decide whether to apply. It is cleared
        /// after each attempt.
        /// </summary>
        private bool _returnStateOK;
        private bool _closeOnly = false;
        private readonly List<IValidatingControl> _validatingControls;
        /// <summary>
        /// The page currently shown. It stays null until the first selection, which is what lets
        /// OnLoad pick the first page.
        /// </summary>
        private Control _activeControl;
        private readonly bool _closeEnabled = true;
        /// <summary>
        /// Recomputed by AddPage. SetSize keeps the dialog at least this tall, subject to its
        /// 600-pixel cap.
        /// </summary>
        private int _minimumHeight = 10;
        #endregion Instance Fields

        #region Properties
        protected Panel ContainerPanel => _controlContainerPanel;

        /// <summary>
        /// The setter calls UpdateButtons, so switching to close-only hides OK and relabels Cancel
        /// as Close immediately.
        /// </summary>
        public bool CloseOnly
        {
            get => _closeOnly;
            set
            {
                _closeOnly = value;
                UpdateButtons();
            }
        }
        #endregion Properties

        #region Private Methods

        private void UpdateButtons()
        {
            if (_closeOnly)
            {
                _okButton.Visible = false;
                _cancelButton.Text = Lorvitor.CommonStrings.Strings.Close;
                _cancelButton.Enabled = _closeEnabled;
            }
            else
            {
                _okButton.Visible = true;
                // OK follows CanApply, so it is disabled while any tracked page reports invalid.
                _okButton.Enabled = CanApply;
                _cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;
                _cancelButton.Enabled = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Selects the first page only if no page was made active before load, for example
            // through SetActiveTab.
            if (_itemsToolStrip.Items.Count > 0 && _activeControl == null)
            {
                SelectItem(_itemsToolStrip.Items[0]);
            }

            UpdateButtons();
        }


        /// <summary>
        /// Reverses AddPage: unhooks the size and validation events, then removes the page from the
        /// panel and removes the strip button whose Tag is this page. _minimumHeight is not
        /// recomputed.
        /// </summary>
        public void RemovePage(SettingsPage control)
        {
            control.SizeChanged -= control_SizeChanged;
            IValidatingControl validatingControl = control as IValidatingControl;
            if (validatingControl != null)
            {
                validatingControl.ValidateStatusChanged -= OnValidateStatusChanged;
                _validatingControls.Remove(validatingControl);
            }
            _controlContainerPanel.Controls.Remove(control);

            foreach (ToolStripItem item in _itemsToolStrip.Items)
            {
                if (item.Tag == control)
                {
                    _itemsToolStrip.Items.Remove(item);
                    break;
                }
            }
            UpdateButtons();
        }

        public void AddPage(SettingsPage controlPage)
        {
            // Appends the new page's button at the end of the strip.
            AddPage(controlPage, _itemsToolStrip.Items.Count);
        }

        public void AddPage(SettingsPage control, int idx)
        {
            IValidatingControl validatingControl = control as IValidatingControl;
            if (validatingControl != null)
            {
                validatingControl.ValidateStatusChanged += OnValidateStatusChanged;
                _validatingControls.Add(validatingControl);
            }

            // All pages sit at the panel origin and stay hidden until SelectItem shows one.
            control.Location = Point.Empty;
            control.Visible = false;
            _controlContainerPanel.Controls.Add(control);

            _itemsToolStrip.Items.Insert(idx, CreateButton(control));

            control.SizeChanged += control_SizeChanged;

            // Example: four strip buttons 40 pixels high give a minimum dialog height of 160.
            _minimumHeight = _itemsToolStrip.Items.Count * _itemsToolStrip.Items[0].Height;
            UpdateButtons();
        }

        private void control_SizeChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                SetSize(control);
            }
        }

        private void OnValidateStatusChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// True when no pages are tracked, and false as soon as one tracked page reports invalid.
        /// </summary>
        private bool CanApply
        {
            get
            {
                bool valid = true;
                foreach (var validatingControl in _validatingControls)
                {
                    if (!validatingControl.IsValid)
                    {
                        valid = false;
                        break;
                    }
                }

                return valid;
            }
        }
        /// <summary>
        /// Throws if index is outside the strip's items.
        /// </summary>
        public void SetActiveTab(int index)
        {
            this.SelectItem(_itemsToolStrip.Items[index]);
        }

        /// <summary>
        /// Matches on the item Name, which CreateButton sets from the page's Text, not its Heading.
        /// When there is no match, nothing happens.
        /// </summary>
        public void SetActiveTab(string tabName)
        {
            var found = _itemsToolStrip.Items.Find(tabName, false);
            if (found.Length > 0)
            {
                this.SelectItem(found[0]);
            }
        }

        private ToolStripItem CreateButton(SettingsPage control)
        {
            string labelText = control.Heading;
            // A heading longer than 20 characters is broken at its last space. For example,
            // "Patient Custom Settings" (23 characters) becomes "Patient Custom" and "Settings".
            // With no space after the first character, it stays on one line.
            if (labelText.Length > 20)
            {
                int idx = labelText.LastIndexOf(' ');
                if (idx > 0)
                {
                    labelText = labelText.Substring(0, idx) + "\r\n" + labelText.Substring(idx + 1, labelText.Length - idx - 1);
                }
            }

            ToolStripButton item = new ToolStripButton(labelText, control.Image)
            {
                Alignment = ToolStripItemAlignment.Left,
                ImageAlign = HorizontalAlignment.MiddleLeft,
                TextAlign = HorizontalAlignment.MiddleLeft,
                TextImageRelation = TextImageRelation.ImageBeforeText,
                ImageScaling = ToolStripItemImageScaling.SizeToFit,
                Name = control.Text,
                Tag = control
            };
            return item;
        }

        private void _alaisingToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SelectItem(e.ClickedItem);
        }

        private void SelectItem(ToolStripItem toolStripItem)
        {
            // Items without a Tag are ignored. Any other Tag must be a SettingsPage, or the cast
            // throws.
            if (toolStripItem.Tag != null)
            {
                SettingsPage control = (SettingsPage)toolStripItem.Tag;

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
                    }
                }

                // Resizes even when the page was already active.
                SetSize(control);


                // OnKillActive goes only to the page whose button was checked. The new button is
                // checked afterward, and then OnSetActive runs on the new page.
                foreach (ToolStripItem item in _itemsToolStrip.Items)
                {
                    ToolStripButton button = item as ToolStripButton;
                    if (button != null && item != toolStripItem)
                    {
                        if (button.Checked)
                        {
                            ((SettingsPage)button.Tag).OnKillActive();
                        }

                        button.Checked = false;
                    }
                }
                ((ToolStripButton)toolStripItem).Checked = true;
                control.OnSetActive();
                control.Focus();

            }
        }

        private void SetSize(Control control)
        {
            // Height is the page's bottom edge plus the bottom panel height plus 35, clamped
            // between _minimumHeight and 600. Width adds the strip width plus 40. Example: a page
            // ending at 400 with a 50-pixel bottom panel gives a height of 485.
            int newHeight = Math.Min(600, Math.Max(_minimumHeight, control.Bounds.Bottom + _bottomPanel.Height + 35));
            int newWidth = control.Width + _itemsToolStrip.Width + 40;
            this.Size = new Size(newWidth, newHeight);
        }

        /// <summary>
        /// Calls OnCancel on every child of the container panel. Exceptions are swallowed so that
        /// each remaining page still gets the call.
        /// </summary>
        private void _cancelButton_Click(object sender, EventArgs e)
        {
            _returnStateOK = false;
            foreach (Control item in this._controlContainerPanel.Controls)
            {
                try
                {
                    ((SettingsPage)item).OnCancel();
                }
                catch { }
            }
        }

        /// <summary>
        /// Only pages with IsInitialized set are applied, in strip order, and the returned tasks
        /// are not awaited. On the first exception, SetActiveTab is called with that button's text
        /// and a warning is shown. The remaining pages are skipped, PersistData is not called, and
        /// false is returned.
        /// </summary>
        protected virtual bool Apply()
        {
            foreach (ToolStripItem button in _itemsToolStrip.Items)
            {
                try
                {
                    SettingsPage page = button.Tag as SettingsPage;
                    if (page != null && page.IsInitialized)
                    {
                        page.OnApply();
                    }
                }
                catch (Exception exception)
                {
                    this.SetActiveTab(button.Text);
                    MessageBoxEx.Show(this, Lorvitor.CommonStrings.Strings.CloseSettingsError + ": " + exception.Message, Lorvitor.CommonStrings.Strings.CloseSettingsErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            this.PersistData();

            return true;
        }

        /// <summary>
        /// The flag is cleared either way, so after a cancelled close the user must press OK again
        /// to retry applying.
        /// </summary>
        private void SettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_returnStateOK)
            {
                if (!Apply())
                {
                    e.Cancel = true;
                }
                _returnStateOK = false;
            }
        }

        /// <summary>
        /// Called only after every initialized page applied without an exception. It does nothing
        /// in this class.
        /// </summary>
        protected virtual void PersistData()
        {

        }
        /// <summary>
        /// The button's DialogResult closes the form, and this flag makes the closing handler apply
        /// the pages first.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            _returnStateOK = true;
        }
        #endregion Private Methods

        #region Overrides

        /// <summary>
        /// KeyPreview is on, so F1 reaches this handler even when a control inside a page has
        /// focus.
        /// </summary>
        private void SettingsDialog_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                AppUtilities.ShowHelp(this);
            }
        }
        #endregion Overrides

        /// <summary>
        /// Draws a light-gray line at y=1 across the panel, as wide as the form, to mark the
        /// panel's top border.
        /// </summary>
        private void OnBottomPanelPaint(object sender, PaintEventArgs e)
        {
            // draw border
            e.Graphics.DrawLine(Pens.LightGray, 0, 1, this.Width, 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code - Windows Form Designer generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsDialogVertical));
            this._itemsToolStrip = new System.Windows.Forms.ToolStrip();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._controlContainerPanel = new System.Windows.Forms.Panel();
            this._actionsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this._bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _itemsToolStrip
            // 
            resources.ApplyResources(this._itemsToolStrip, "_itemsToolStrip");
            this._itemsToolStrip.BackColor = System.Drawing.SystemColors.Window;
            this._itemsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._itemsToolStrip.ImageScalingSize = new System.Drawing.Size(26, 26);
            this._itemsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this._itemsToolStrip.Name = "_itemsToolStrip";
            this._itemsToolStrip.TabStop = true;
            this._itemsToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._alaisingToolStrip_ItemClicked);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _controlContainerPanel
            // 
            resources.ApplyResources(this._controlContainerPanel, "_controlContainerPanel");
            this._controlContainerPanel.Name = "_controlContainerPanel";
            // 
            // _actionsPanel
            // 
            resources.ApplyResources(this._actionsPanel, "_actionsPanel");
            this._actionsPanel.Name = "_actionsPanel";
            // 
            // _bottomPanel
            // 
            this._bottomPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._bottomPanel.Controls.Add(this._actionsPanel);
            this._bottomPanel.Controls.Add(this._okButton);
            this._bottomPanel.Controls.Add(this._cancelButton);
            resources.ApplyResources(this._bottomPanel, "_bottomPanel");
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnBottomPanelPaint);
            // 
            // SettingsDialogVertical
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._bottomPanel);
            this.Controls.Add(this._itemsToolStrip);
            this.Controls.Add(this._controlContainerPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialogVertical";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsDialog_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SettingsDialog_KeyUp);
            this._bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Code - Windows Form Designer generated code

        #region Windows Form Designer fields
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Protected so that derived dialogs can reach the strip and the actions panel.
        /// </summary>
        protected ToolStrip _itemsToolStrip;
        private Button _cancelButton;
        private Button _okButton;
        private Panel _controlContainerPanel;
        protected FlowLayoutPanel _actionsPanel;
        private Panel _bottomPanel;
        #endregion Windows Form Designer fields
    }
}
