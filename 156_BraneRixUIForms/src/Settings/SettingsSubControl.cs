/*
 * Hosts several SettingsPage controls in one panel, with one toolstrip button per page whose Tag
 * points back to that page. AddPage shows only the first page; clicking a button deactivates and
 * hides the currently checked page, then activates, docks and shows the chosen one. OnApply
 * applies this page and each sub-page whose IsInitialized is true, all together through
 * Task.WhenAll.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.SystemUI;
using System.Drawing.Imaging;
using System.Threading.Tasks;

namespace BraneRix.UI.Forms.Settings
{
    public class SettingsSubControl : SettingsPage
    {
        private System.ComponentModel.IContainer components = null;

        private Panel _controlContainerPanel;
        private ToolStrip _aliasingToolStrip;

        /// <summary>
        /// Cleared by the first AddPage call, so only that first page starts docked and visible.
        /// </summary>
        private bool _isFirstPage = true;

        public SettingsSubControl()
        {
            InitializeComponent();

            _aliasingToolStrip.Renderer = new ToolstripCoolColorRenderer();
        }

        protected override Task InitializeSettings()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Save all the settings.
        /// </summary>
        public override Task OnApply()
        {
            // Not async, so an exception a page throws still reaches the host's catch at once.
            var applies = new List<Task> { base.OnApply() };

            foreach (ToolStripItem button in _aliasingToolStrip.Items)
            {
                var settingsPage = button.Tag as SettingsPage;
                if (settingsPage != null
                    && settingsPage.IsInitialized)
                {
                    applies.Add(settingsPage.OnApply());
                }
            }

            return Task.WhenAll(applies);
        }

        private void SettingsSubControl_Load(object sender, EventArgs e)
        {
            if (_aliasingToolStrip.Items.Count > 0)
            {
                (_aliasingToolStrip.Items[0] as ToolStripButton).Checked = true;
            }
        }

        public void AddPage(SettingsPage control)
        {
            // The control grows to fit the widest page added so far, and never shrinks.
            Width = Math.Max(Width, control.Width);

            _controlContainerPanel.Controls.Add(control);
            if (_isFirstPage)
            {
                control.Dock = DockStyle.Fill;
                control.Visible = true;

                _isFirstPage = false;
            }
            else
            {
                control.Dock = DockStyle.None;
                control.Visible = false;
            }

            _aliasingToolStrip.Items.Add(CreateButton(control));
        }

        private ToolStripItem CreateButton(SettingsPage control)
        {
            var heading = control.Heading;

            // For example, "Display and Color Options" (25 characters) becomes "Display and Color"
            // and "Options" on two lines; a long heading with no space stays on one line.
            if (heading.Length > 20)
            {
                //Split the heading over two lines
                var splitIndex = heading.LastIndexOf(' ');
                if (splitIndex > 0)
                {
                    heading = heading.Substring(0, splitIndex) + "\r\n" + heading.Substring(splitIndex + 1, heading.Length - splitIndex - 1);
                }
            }

            // Name keeps the unsplit heading, and Tag is how OnApply and SelectItem get from a
            // button back to its page.
            return new ToolStripButton(heading, control.Image)
            {
                TextAlign = ContentAlignment.BottomCenter,
                TextImageRelation = TextImageRelation.ImageAboveText,
                ImageScaling = ToolStripItemImageScaling.SizeToFit,
                Padding = new Padding(5, 0, 5, 0),
                Name = control.Heading,
                Tag = control
            };
        }

        private void _alaisingToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SelectItem(e.ClickedItem);
        }

        private void SelectItem(ToolStripItem clickedItem)
        {
            var activateControl = (SettingsPage)clickedItem.Tag;

            activateControl.BringToFront();

            foreach (ToolStripButton item in _aliasingToolStrip.Items)
            {
                // Clicking the button that is already checked skips this branch, and that page
                // gets OnSetActive again.
                if ((item != clickedItem) && item.Checked)
                {
                    var inactiveLabel = (SettingsPage)item.Tag;
                    inactiveLabel.OnKillActive();
                    inactiveLabel.Hide();
                    inactiveLabel.Dock = DockStyle.None;
                    item.Checked = false;
                }
            }

            ((ToolStripButton)clickedItem).Checked = true;
            activateControl.OnSetActive();
            // Pages are undocked while hidden and docked to Fill only while active.
            activateControl.Dock = DockStyle.Fill;
            activateControl.Show();
            activateControl.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._controlContainerPanel = new System.Windows.Forms.Panel();
            this._aliasingToolStrip = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // 
            // _controlContainerPanel
            // 
            this._controlContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._controlContainerPanel.Location = new System.Drawing.Point(0, 63);
            this._controlContainerPanel.Name = "_controlContainerPanel";
            this._controlContainerPanel.Size = new System.Drawing.Size(699, 646);
            this._controlContainerPanel.TabIndex = 7;
            // 
            // _aliasingToolStrip
            // 
            this._aliasingToolStrip.AutoSize = false;
            this._aliasingToolStrip.BackColor = System.Drawing.SystemColors.Window;
            this._aliasingToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._aliasingToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._aliasingToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._aliasingToolStrip.Location = new System.Drawing.Point(0, 0);
            this._aliasingToolStrip.Name = "_aliasingToolStrip";
            this._aliasingToolStrip.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._aliasingToolStrip.Size = new System.Drawing.Size(699, 63);
            this._aliasingToolStrip.TabIndex = 6;
            this._aliasingToolStrip.Text = "_aliasingToolStrip";
            this._aliasingToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._alaisingToolStrip_ItemClicked);
            // 
            // SettingsSubControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._controlContainerPanel);
            this.Controls.Add(this._aliasingToolStrip);
            this.Name = "SettingsSubControl";
            this.Size = new System.Drawing.Size(699, 709);
            this.Load += new System.EventHandler(this.SettingsSubControl_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
