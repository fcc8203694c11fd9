/*
 * Settings page for editing the list of powerbands. InitializeSettings adds one row per
 * PowerbandDescription from the workspace settings and stores each description in its row's Tag.
 * The add, edit, remove and restore-defaults buttons change only the rows. OnApply rebuilds an
 * array from the row Tags in display order and writes it back to the workspace settings. The list
 * view is owner-drawn: the color column is painted by hand as a centered swatch, and the other
 * cells use default drawing. With a null workspace nothing is loaded or saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Dialogs;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Settings
{
    public class PowerbandsPage : SettingsPage
    {
        private readonly IWorkspace _workspace;
        private System.ComponentModel.IContainer components;

        #region Constructor
        public PowerbandsPage(IWorkspace workspace)
        {
            _workspace = workspace;
            InitializeComponent();

            // Set after InitializeComponent, because the button fields are created there and are
            // null before it runs.
            _restoreDefaultsButton.AutoSize = true;
            _removeBandButton.AutoSize = true;
            _addBandButton.AutoSize = true;
            _editBandButton.AutoSize = true;
        }
        #endregion Constructor

        #region Overrides
        public override string Heading
        {
            get { return Strings.Powerbands; }
        }

        public override Image Image
        {
            get { return Images.Histogram_Vertical_32; }
        }

        public override Task OnApply()
        {
            if (_workspace != null)
            {
                // Replaces the whole stored powerband set with the current rows. Unchecked rows
                // are included, since Descriptions ignores each row's Checked state.
                _workspace.Application.Settings.Powerbands = Descriptions;
            }
            return Task.CompletedTask;
        }
        #endregion Overrides

        #region Private Methods
        /// <summary>
        /// Collects each row's Tag in list order. A Tag that is not a PowerbandDescription goes
        /// into the array as null.
        /// </summary>
        private PowerbandDescription[] Descriptions
        {
            get
            {
                List<PowerbandDescription> bands = new List<PowerbandDescription>();
                foreach (ListViewItem item in _powerbands.Items)
                {
                    PowerbandDescription listInfo = item.Tag as PowerbandDescription;
                    bands.Add(listInfo);
                }

                return bands.ToArray();
            }
        }

        /// <summary>
        /// Appends a row with the band name as both text and key, the formatted range in subitem 1,
        /// and an empty subitem 2 that DrawSubItem fills with the color swatch.
        /// </summary>
        private ListViewItem AddBand(PowerbandDescription description)
        {
            ListViewItem band = _powerbands.Items.Add(description.Name);
            band.Tag = description;
            band.Name = description.Name;
            band.SubItems.Add(GetFrequencyString(description));
            band.SubItems.Add(string.Empty);
            return band;
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected. Edit and remove are enabled only
        /// while a row is selected.
        /// </summary>
        private void _powerbands_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool selected = _powerbands.SelectedItems.Count > 0;
            _removeBandButton.Enabled = selected;
            _editBandButton.Enabled = selected;
        }

        /// <summary>
        /// With OwnerDraw on, the headers have to fall back to default drawing here or they would
        /// not be painted.
        /// </summary>
        private void _powerbands_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void _powerbands_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Column 2 is the color column. Its background gets the highlight color when the row
            // is selected, and a ForeColor square is then centered in it. Example: bounds 60 wide
            // and 20 high give a 16-pixel square, placed (60-16)/2 = 22 from the left edge and 2
            // from the top.
            if (e.ColumnIndex == 2)
            {
                if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected)
                {
                    using (Brush highlightBrush = new SolidBrush(SystemColors.Highlight))
                    {
                        e.Graphics.FillRectangle(highlightBrush, e.Bounds);
                    }
                }
                else
                {
                    e.DrawBackground();
                }

                PowerbandDescription description = e.Item.Tag as PowerbandDescription;
                if (description != null)
                {
                    int rectSize = e.Bounds.Height - 4;
                    int horizontalOffset = (e.Bounds.Width - rectSize) / 2;

                    Rectangle colorRect = new Rectangle(e.Bounds.X + horizontalOffset, e.Bounds.Y + 2, rectSize, rectSize);
                    using (SolidBrush colorBrush = new SolidBrush(description.ForeColor))
                    {
                        e.Graphics.FillRectangle(colorBrush, colorRect);
                    }
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        private void _addBandButton_Click(object sender, EventArgs e)
        {
            // The dialog receives the current bands along with the new description. A row is added
            // only on OK, and it stores the dialog's Description rather than the local object.
            PowerbandDescription description = new PowerbandDescription();
            using (PowerBandSettings settings = new PowerBandSettings(Descriptions, false))
            {
                settings.Description = description;

                if (settings.ShowDialog(this) == DialogResult.OK)
                {
                    ListViewItem band = AddBand(settings.Description);
                    // Newly added bands start checked, while rows from InitializeSettings and
                    // restore-defaults keep the default unchecked state.
                    band.Checked = true;
                }
            }
        }

        private void _editBandButton_Click(object sender, EventArgs e)
        {
            if (_powerbands.SelectedItems.Count > 0)
            {
                // The dialog edits the description taken from the selected row's Tag. On OK the
                // row's text, range subitem and Tag are refreshed, but the row's Name key keeps
                // the earlier band name.
                PowerbandDescription description = _powerbands.SelectedItems[0].Tag as PowerbandDescription;
                if (description != null)
                {
                    using (PowerBandSettings settings = new PowerBandSettings(Descriptions, false))
                    {
                        settings.Description = description;

                        if (settings.ShowDialog(this) == DialogResult.OK)
                        {
                            ListViewItem band = _powerbands.SelectedItems[0];
                            band.Text = settings.Description.Name;
                            band.SubItems[1].Text = GetFrequencyString(settings.Description);
                            band.Tag = settings.Description;
                        }
                    }
                }
            }
        }

        private string GetFrequencyString(PowerbandDescription powerbandDescription)
        {
            // g6 keeps at most six significant digits. For example, bounds 0.5 and 4 produce
            // "0.5-4 Hz".
            return string.Format("{0:g6}-{1:g6} Hz", powerbandDescription.LowerBounds, powerbandDescription.UpperBounds);
        }

        private void _removeBandButton_Click(object sender, EventArgs e)
        {
            if (_powerbands.SelectedItems.Count > 0)
            {
                // Removes only the single selected row. Settings change only when OnApply later
                // runs.
                _powerbands.SelectedItems[0].Remove();
            }
        }

        private void _restoreDefaultsButton_Click(object sender, EventArgs e)
        {
            // Asks the user first. On Yes, all rows are cleared and refilled from StandardBands;
            // an empty StandardBands leaves the current rows as they are.
            if (MessageBoxEx.Show(this,
                Strings.RestorePowerBands,
                Strings.RestorePowerBandsCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                PowerbandDescription[] standardBands = PowerbandDescription.StandardBands;
                if (standardBands.Length > 0)
                {
                    _powerbands.Items.Clear();
                    foreach (PowerbandDescription powerbandInfo in standardBands)
                    {
                        AddBand(powerbandInfo);
                    }
                }
            }
        }
        #endregion Private Methods

        #region Protected Overrides
        protected override Task InitializeSettings()
        {
            if (_workspace != null)
            {
                // Rows are appended, so any rows already in the list remain.
                foreach (PowerbandDescription info in _workspace.Application.Settings.Powerbands)
                {
                    AddBand(info);
                }
            }
            return Task.CompletedTask;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Protected Overrides

        #region Code - Windows Form Designer generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PowerbandsPage));
            this._editBandButton = new System.Windows.Forms.Button();
            this._powerbands = new System.Windows.Forms.ListView();
            this._nameHeader = new System.Windows.Forms.ColumnHeader();
            this._rangeHeader = new System.Windows.Forms.ColumnHeader();
            this._colorHeader = new System.Windows.Forms.ColumnHeader();
            this._addBandButton = new System.Windows.Forms.Button();
            this._removeBandButton = new System.Windows.Forms.Button();
            this._restoreDefaultsButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _editBandButton
            // 
            resources.ApplyResources(this._editBandButton, "_editBandButton");
            this._editBandButton.Image = Lorvitor.CommonImages.Images.Edit_T;
            this._editBandButton.Name = "_editBandButton";
            this._editBandButton.UseVisualStyleBackColor = true;
            this._editBandButton.Click += new System.EventHandler(this._editBandButton_Click);
            // 
            // _powerbands
            // 
            resources.ApplyResources(this._powerbands, "_powerbands");
            this._powerbands.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._rangeHeader,
            this._colorHeader});
            this._powerbands.FullRowSelect = true;
            this._powerbands.GridLines = true;
            this._powerbands.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._powerbands.MultiSelect = false;
            this._powerbands.Name = "_powerbands";
            this._powerbands.OwnerDraw = true;
            this._powerbands.UseCompatibleStateImageBehavior = false;
            this._powerbands.View = System.Windows.Forms.View.Details;
            this._powerbands.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this._powerbands_DrawColumnHeader);
            this._powerbands.SelectedIndexChanged += new System.EventHandler(this._powerbands_SelectedIndexChanged);
            this._powerbands.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this._powerbands_DrawSubItem);
            // 
            // _nameHeader
            // 
            resources.ApplyResources(this._nameHeader, "_nameHeader");
            // 
            // _rangeHeader
            // 
            resources.ApplyResources(this._rangeHeader, "_rangeHeader");
            // 
            // _colorHeader
            // 
            resources.ApplyResources(this._colorHeader, "_colorHeader");
            // 
            // _addBandButton
            // 
            resources.ApplyResources(this._addBandButton, "_addBandButton");
            this._addBandButton.Image = Lorvitor.CommonImages.Images.Green_Plus;
            this._addBandButton.Name = "_addBandButton";
            this._addBandButton.UseVisualStyleBackColor = true;
            this._addBandButton.Click += new System.EventHandler(this._addBandButton_Click);
            // 
            // _removeBandButton
            // 
            resources.ApplyResources(this._removeBandButton, "_removeBandButton");
            this._removeBandButton.Image = Lorvitor.CommonImages.Images.Red_Delete_16;
            this._removeBandButton.Name = "_removeBandButton";
            this._removeBandButton.UseVisualStyleBackColor = true;
            this._removeBandButton.Click += new System.EventHandler(this._removeBandButton_Click);
            // 
            // _restoreDefaultsButton
            // 
            resources.ApplyResources(this._restoreDefaultsButton, "_restoreDefaultsButton");
            this._restoreDefaultsButton.Name = "_restoreDefaultsButton";
            this._restoreDefaultsButton.UseVisualStyleBackColor = true;
            this._restoreDefaultsButton.Click += new System.EventHandler(this._restoreDefaultsButton_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._removeBandButton);
            this.flowLayoutPanel1.Controls.Add(this._editBandButton);
            this.flowLayoutPanel1.Controls.Add(this._addBandButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // PowerbandsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._restoreDefaultsButton);
            this.Controls.Add(this._powerbands);
            this.Name = "PowerbandsPage";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Code - Windows Form Designer generated code

        #region CodeWindows Form Designed properties

        private Button _addBandButton;
        private Button _editBandButton;
        private Button _removeBandButton;
        private ListView _powerbands;
        private ColumnHeader _nameHeader;
        private ColumnHeader _rangeHeader;
        private ColumnHeader _colorHeader;
        private Button _restoreDefaultsButton;
        private FlowLayoutPanel flowLayoutPanel1;
        #endregion
    }
}
