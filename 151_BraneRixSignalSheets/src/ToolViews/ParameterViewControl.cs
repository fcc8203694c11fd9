/*
 * Shows one or two SinglePeriodViewControl children in a three-column table (first period, 8-pixel
 * separator, second period), with a settings ribbon docked to the right. The ToolViewPlugin setter
 * copies index type, periods, in-sleep flag and layout from the plugin into the fields, the
 * children and the title. After the settings dialog returns OK, the same state goes back out to
 * the children and then to the plugin. ApplyLayout switches between one and two columns and widens
 * or narrows the parent by the width that changes. ShowSettingsDialog writes to the plugin without
 * a null check, so ToolViewPlugin must be set before a dialog is accepted.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Settings;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    public class ParameterViewControl : UserControl
    {
        const int DefaultWidth = 160;

        /// <summary>
        /// Null until the first ApplyLayout call, so the constructor's call to Single always runs
        /// past the no-change check.
        /// </summary>
        ControlLayout? _controlLayout;
        IndexType _indexType;
        SinglePeriodViewControl _firstPeriodControl;
        SinglePeriodViewControl _secondPeriodControl;
        ParameterToolViewPlugin _toolViewPlugin;
        NamedPeriodWithTitle _firstPeriod;
        NamedPeriodWithTitle _secondPeriod;
        /// <summary>
        /// Mirrored into both children and into the title; ApplyInSleep is the one place that
        /// changes it after the plugin setter.
        /// </summary>
        bool _inSleep;

        IContainer components;
        Panel _firstPeriodPanel;
        TableLayoutPanel _tableLayoutPanel;
        Panel _secondPeriodPanel;
        Separator _separator;

        public ParameterViewControl(IWorkspace workspace)
        {
            InitializeComponent();

            // Show settings button to the right, so that first and second periods can be centered
            var ribbon = new RibbonControl()
            {
                BackColor = System.Drawing.Color.Transparent,
                Dock = DockStyle.Right
            };

            // The item name Schema.Settings is what OnRibbonItemClicked matches to open the
            // dialog.
            ribbon.Items.Add(new RibbonItem(Schema.Settings, Strings.SettingsCaption + "...", false, Images.Properties));
            ribbon.ItemClicked += OnRibbonItemClicked;
            ribbon.BringToFront();

            Controls.Add(ribbon);

            // Construct the two single period controls
            _firstPeriodControl = new SinglePeriodViewControl(workspace)
            {
                Dock = DockStyle.Fill,
                IndexType = IndexType.AHI
            };

            // Both children show AHI until the ToolViewPlugin setter or the dialog gives them the
            // chosen index type.
            _secondPeriodControl = new SinglePeriodViewControl(workspace)
            {
                Dock = DockStyle.Fill,
                IndexType = IndexType.AHI
            };

            // Put them both single period controls in their respective panels
            _firstPeriodPanel.Controls.Add(_firstPeriodControl);
            _secondPeriodPanel.Controls.Add(_secondPeriodControl);

            // Initialize control state
            UpdateTitle();

            // Ensure good default size
            Width = DefaultWidth;
            // Parent is still null here, so this collapses the second column without changing any
            // parent width.
            ApplyLayout(ControlLayout.Single);
        }

        /// <summary>
        /// Runs inside SuspendDrawingWhile so no drawing happens while the column styles change; it
        /// does nothing when the layout is unchanged.
        /// </summary>
        void ApplyLayout(ControlLayout controlLayout)
        {
            // Avoid ugly drawing artifacts by disabling drawing until complete

            this.SuspendDrawingWhile(() =>
            {
                // If layout doesn't change, just return
                if (_controlLayout == controlLayout) return;

                if (controlLayout == ControlLayout.Single)
                {
                    // First period should take up entire control, so set second
                    // control and separator to zero width

                    _controlLayout = controlLayout;

                    // Reads column 0's current width (0 if no widths come back) before collapsing;
                    // e.g. 138 makes the parent 146 narrower.
                    var separatorWidth = _tableLayoutPanel.GetColumnWidths().FirstOrDefault();

                    _tableLayoutPanel.ColumnStyles[1].SizeType = SizeType.Absolute;
                    _tableLayoutPanel.ColumnStyles[1].Width = 0;

                    // With columns 1 and 2 fixed at zero width, column 0 is the only Percent
                    // column left and takes the whole width.
                    _tableLayoutPanel.ColumnStyles[2].SizeType = SizeType.Absolute;
                    _tableLayoutPanel.ColumnStyles[2].Width = 0;

                    if (Parent != null)
                        Parent.Width -= 8 + separatorWidth;
                }
                else if (controlLayout == ControlLayout.Double)
                {
                    // Both controls should take up half the width, with the
                    // separator in-between

                    _controlLayout = controlLayout;

                    // Adjust parent width to accomodate wider control
                    var firstPeriodCaptionWidth = _tableLayoutPanel.GetColumnWidths().FirstOrDefault();

                    // The parent grows by column 0's width plus the 8-pixel separator; e.g. 160
                    // makes it 168 wider, so each half keeps about the old single width.
                    if (Parent != null)
                        Parent.Width += 8 + firstPeriodCaptionWidth;

                    _tableLayoutPanel.ColumnStyles[0].SizeType = SizeType.Percent;
                    _tableLayoutPanel.ColumnStyles[0].Width = 50;

                    _tableLayoutPanel.ColumnStyles[1].SizeType = SizeType.Absolute;
                    // This 8 matches the 8 added to the parent width above.
                    _tableLayoutPanel.ColumnStyles[1].Width = 8;

                    _tableLayoutPanel.ColumnStyles[2].SizeType = SizeType.Percent;
                    _tableLayoutPanel.ColumnStyles[2].Width = 50;
                }
            });
        }

        /// <summary>
        /// The setter dereferences value at once, so null is not accepted; a period key with no
        /// match in NamedPeriodsWithTitle leaves that period null, and the null is passed to its
        /// child as is.
        /// </summary>
        public ParameterToolViewPlugin ToolViewPlugin
        {
            get { return _toolViewPlugin; }
            set
            {
                _toolViewPlugin = value;

                // Update state from tool view plugin window state
                _indexType = _toolViewPlugin.IndexType;
                _firstPeriod = ParameterViewUtilities.NamedPeriodsWithTitle.FirstOrDefault(np => np.NamedPeriod.Name == _toolViewPlugin.FirstNamedPeriodKey);
                _secondPeriod = ParameterViewUtilities.NamedPeriodsWithTitle.FirstOrDefault(np => np.NamedPeriod.Name == _toolViewPlugin.SecondNamedPeriodKey);
                _firstPeriodControl.IndexType = _secondPeriodControl.IndexType = _indexType;
                _firstPeriodControl.NamedPeriodWithTitle = _firstPeriod;
                _secondPeriodControl.NamedPeriodWithTitle = _secondPeriod;

                _inSleep = _toolViewPlugin.InSleep;
                // ApplyInSleep also writes the flag back to the plugin just assigned, which stores
                // the value it already holds.
                ApplyInSleep(_inSleep);

                UpdateTitle();
                // Called last so the parent width changes only after the children hold their new
                // state; it is a no-op if the plugin's layout equals the current one.
                ApplyLayout(_toolViewPlugin.ControlLayout);
            }
        }

        void OnRibbonItemClicked(object sender, RibbonItemEventArgs e)
        {
            if (e.Item.Name == Schema.Settings)
            {
                ShowSettingsDialog();
            }
        }

        void ShowSettingsDialog()
        {
            // ControlLayout comes first in the initializer, so in Double layout the second period
            // control exists before SecondPeriod is assigned; otherwise the dialog would drop that
            // value.
            var dialog = new ParameterViewSettingsDialog()
            {
                ControlLayout = _controlLayout.GetValueOrDefault(),
                IndexType = _indexType,
                FirstPeriod = _firstPeriod,
                SecondPeriod = _secondPeriod,
                InSleep = _inSleep,
                StartPosition = FormStartPosition.CenterParent
            };

            AppUtilities.CorrectWindowLocation(dialog);

            // On Cancel nothing is copied, and the control and plugin keep their state.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Update state from dialog values
                _indexType = dialog.IndexType;
                _firstPeriod = dialog.FirstPeriod;
                // In Single layout the dialog has no second period control, so this becomes null.
                _secondPeriod = dialog.SecondPeriod;
                _firstPeriodControl.IndexType = _secondPeriodControl.IndexType = _indexType;
                _firstPeriodControl.NamedPeriodWithTitle = _firstPeriod;
                _secondPeriodControl.NamedPeriodWithTitle = _secondPeriod;

                ApplyInSleep(dialog.InSleep);

                UpdateTitle();
                ApplyLayout(dialog.ControlLayout);

                // Update tool view plugin window state

                _toolViewPlugin.ControlLayout = _controlLayout.GetValueOrDefault();
                _toolViewPlugin.IndexType = _indexType;
                // FirstPeriod is dereferenced without a check, while a null second period is
                // stored as string.Empty.
                _toolViewPlugin.FirstNamedPeriodKey = _firstPeriod.NamedPeriod.Name;
                _toolViewPlugin.SecondNamedPeriodKey = _secondPeriod?.NamedPeriod.Name ?? string.Empty;
                // Holds the dialog's value, because ApplyInSleep above has already set _inSleep.
                _toolViewPlugin.InSleep = _inSleep;

                Refresh();
            }

            // Free up resources
            dialog.Dispose();
        }

        /// <summary>
        /// Keeps the field, both children, the title and the plugin (when one is set) in step for
        /// one in-sleep value.
        /// </summary>
        void ApplyInSleep(bool inSleep)
        {
            _inSleep = inSleep;

            _firstPeriodControl.InSleep = inSleep;
            _secondPeriodControl.InSleep = inSleep;

            UpdateTitle();

            // If we're in a tool view instance, set its state as well
            if (_toolViewPlugin != null)
                _toolViewPlugin.InSleep = inSleep;
        }

        void UpdateTitle()
        {
            // Builds the caption from the name mapped to the current index type and one of two
            // sleep phrases, so it must run after either value changes.
            Text = string.Format(Strings.ParameterViewControlCaption, ParameterViewUtilities.IndexType2Name[_indexType], _inSleep ? Strings.InSleep : Strings.IrrespectiveOfSleepStages);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ApplyLayout depends on the column indexes set here: 0 is the first period, 1 the
        /// separator, 2 the second period.
        /// </summary>
        void InitializeComponent()
        {
            _firstPeriodPanel = new Panel();
            _tableLayoutPanel = new TableLayoutPanel();
            _secondPeriodPanel = new Panel();
            _separator = new Separator();
            _tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _firstPeriodPanel
            // 
            _firstPeriodPanel.Dock = DockStyle.Fill;
            _firstPeriodPanel.Location = new Point(0, 0);
            _firstPeriodPanel.Margin = new Padding(0);
            _firstPeriodPanel.Name = "_firstPeriodPanel";
            _firstPeriodPanel.Size = new Size(138, 164);
            _firstPeriodPanel.TabIndex = 0;
            // 
            // _tableLayoutPanel
            // 
            _tableLayoutPanel.BackColor = System.Drawing.Color.White;
            _tableLayoutPanel.ColumnCount = 3;
            _tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            _tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _tableLayoutPanel.Controls.Add(_separator, 1, 0);
            _tableLayoutPanel.Controls.Add(_firstPeriodPanel, 0, 0);
            _tableLayoutPanel.Controls.Add(_secondPeriodPanel, 2, 0);
            _tableLayoutPanel.Dock = DockStyle.Fill;
            _tableLayoutPanel.Location = new Point(0, 0);
            _tableLayoutPanel.Name = "_tableLayoutPanel";
            _tableLayoutPanel.RowCount = 1;
            _tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _tableLayoutPanel.Size = new Size(284, 164);
            _tableLayoutPanel.TabIndex = 2;
            // 
            // _secondPeriodPanel
            // 
            _secondPeriodPanel.Dock = DockStyle.Fill;
            _secondPeriodPanel.Location = new Point(146, 0);
            _secondPeriodPanel.Margin = new Padding(0);
            _secondPeriodPanel.Name = "_secondPeriodPanel";
            _secondPeriodPanel.Size = new Size(138, 164);
            _secondPeriodPanel.TabIndex = 1;
            // 
            // _separator
            // 
            _separator.Dock = DockStyle.Fill;
            _separator.Location = new Point(138, 0);
            _separator.Margin = new Padding(0);
            _separator.Name = "_separator";
            _separator.Orientation = BraneRix.UI.Core.Orientation.Vertical;
            _separator.Padding = new Padding(0, 12, 0, 12);
            _separator.SeparatorColor = SystemColors.ControlDark;
            _separator.Size = new Size(8, 164);
            _separator.TabIndex = 2;
            // 
            // ParameterViewControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(_tableLayoutPanel);
            Name = "ParameterViewControl";
            Size = new Size(284, 164);
            _tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        static class Schema
        {
            public const string Settings = "settings";
        }
    }
}
