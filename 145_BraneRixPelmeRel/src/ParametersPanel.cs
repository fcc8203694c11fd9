/*
 * Shows parameter view models as WinForms controls, grouped into fixed per-category flow panels
 * that are stacked in a single main layout panel. AddOrUpdate and Remove run their work on the UI
 * thread through InvokeIfRequired and keep _controls and the panels' child lists in step. SetUp
 * has to run after InitializeComponent, because it maps categories to panels created there.
 * Indicator parameters become icons and all others become capsules. RequiredHeight reports the
 * height the visible panels need.
 */
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.PelmeRel
{
    public class ParametersPanel : UserControl
    {
        /// <summary>
        /// Keyed by parameter identifier, so a repeated AddOrUpdate updates the existing control
        /// instead of adding a second one.
        /// </summary>
        private Dictionary<string, UserControl> _controls;
        /// <summary>
        /// Filled by SetUp; a category with no entry here is ignored by AddOrUpdate.
        /// </summary>
        private Dictionary<ParameterCategory, FlowLayoutPanel> _categoryPanels;

        private IContainer components;
        private FlowLayoutPanel _mainLayoutPanel;
        private FlowLayoutPanel _iconPanel;
        private FlowLayoutPanel _sleepPanel;
        private FlowLayoutPanel _apneaPanel;
        private FlowLayoutPanel _oximeterPanel;
        private FlowLayoutPanel _snorePanel;
        private FlowLayoutPanel _co2Panel;
        private FlowLayoutPanel _otherPanel;
        private LorvitorToolTip _toolTip;
        private FlowLayoutPanel _pulsePanel;


        public ParametersPanel()
        {
            InitializeComponent();

            Cursor = Cursors.Default;

            _controls = new Dictionary<string, UserControl>();
            _categoryPanels = new Dictionary<ParameterCategory, FlowLayoutPanel>();

            SetUp();
        }


        /// <summary>
        /// A view model whose category has no panel is dropped without error. The first call for an
        /// identifier creates and adds a control; later calls update it in place, and it stays in
        /// the panel it was first added to even if the category changes.
        /// </summary>
        public void AddOrUpdate(ParameterViewModel vm)
        {
            this.InvokeIfRequired(() =>
            {
                if (_categoryPanels.TryGetValue(vm.Category, out var categoryPanel))
                {
                    if (_controls.ContainsKey(vm.Identifier))
                    {
                        UpdateControl(_controls[vm.Identifier], vm);
                    }
                    else
                    {
                        var control = CreateControl(vm);
                        _controls.Add(vm.Identifier, control);
                        categoryPanel.Controls.Add(control);
                    }
                }
            });
        }


        /// <summary>
        /// Indicators get an icon holding the numeric value from ValueAsDouble; every other
        /// category gets a capsule with the text value, colours and tooltip.
        /// </summary>
        private static UserControl CreateControl(ParameterViewModel vm)
        {
            if (vm.Category == ParameterCategory.Indicator)
            {
                return new LorvitorParameterIcon
                {
                    Label = vm.Label,
                    Value = vm.ValueAsDouble()
                };
            }
            else
            {
                var capsula = new LorvitorParameterCapsule
                {
                    ToolTipText = vm.ToolTipText,
                    TextColor = vm.TextColor,
                    Color = vm.Color,
                    Label = vm.Label,
                    Value = vm.Value
                };

                return capsula;
            }
        }


        /// <summary>
        /// The type test mirrors CreateControl; a control of neither type is left unchanged.
        /// </summary>
        private static void UpdateControl(UserControl control, ParameterViewModel vm)
        {
            if (control is LorvitorParameterCapsule capsula)
            {
                capsula.ToolTipText = vm.ToolTipText;
                capsula.Color = vm.Color;
                capsula.TextColor = vm.TextColor;
                capsula.Label = vm.Label;
                capsula.Value = vm.Value;
            }
            else if (control is LorvitorParameterIcon icon)
            {
                icon.Label = vm.Label;
                icon.Value = vm.ValueAsDouble();
            }
        }


        /// <summary>
        /// The owning panel is not recorded, so the control is removed from every category panel
        /// before it is disposed. An unknown identifier does nothing.
        /// </summary>
        public void Remove(string identifier)
        {
            this.InvokeIfRequired(() =>
            {
                if (_controls.TryGetValue(identifier, out var control))
                {
                    foreach (var panel in _categoryPanels.Values)
                    {
                        panel.Controls.Remove(control);
                    }

                    _controls.Remove(identifier);
                    control.Dispose();
                }
            });
        }


        /// <summary>
        /// Hidden panels add 0, but the icon panel's padding and margin (bottom margin 3) and the
        /// main panel's top padding of 3 are always counted. Example: sleep and apnea visible at 75
        /// each and the rest hidden gives 150 plus those extras.
        /// </summary>
        public int RequiredHeight 
        {
            get
            {
                return new[] {
                        _sleepPanel        .Visible ? _sleepPanel.Height         : 0,
                        _apneaPanel        .Visible ? _apneaPanel.Height         : 0,
                        _oximeterPanel     .Visible ? _oximeterPanel.Height      : 0,
                        _pulsePanel        .Visible ? _pulsePanel.Height         : 0,
                        _snorePanel        .Visible ? _snorePanel.Height         : 0,
                        _co2Panel        .Visible ? _co2Panel.Height         : 0,
                        _otherPanel        .Visible ? _otherPanel.Height         : 0,
                        _iconPanel         .Visible ? _iconPanel.Height          : 0,
                        _iconPanel         .Padding.Vertical + _iconPanel.Margin.Vertical,
                        _mainLayoutPanel   .Padding.Vertical + _mainLayoutPanel.Margin.Vertical
                    }.Sum();
            }
        }


        #region Helper methods

        /// <summary>
        /// The panels are null until InitializeComponent has run. Some names differ from their
        /// category: Respiratory uses _apneaPanel and Audio uses _snorePanel.
        /// </summary>
        private void SetUp()
        {
            // Map categories to panels
            _categoryPanels[ParameterCategory.Sleep]       = _sleepPanel;
            _categoryPanels[ParameterCategory.Respiratory] = _apneaPanel;
            _categoryPanels[ParameterCategory.Oximetry]    = _oximeterPanel;
            _categoryPanels[ParameterCategory.Audio]       = _snorePanel;
            _categoryPanels[ParameterCategory.CO2]         = _co2Panel;
            _categoryPanels[ParameterCategory.Other]       = _otherPanel;
            _categoryPanels[ParameterCategory.Indicator]   = _iconPanel;
        }

        #endregion


        #region Component Designer generated code

        /// <summary>
        /// components owns the tooltip; the child panels are disposed through base.Dispose.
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
        /// The order of Controls.Add on _mainLayoutPanel sets the top-to-bottom order of the
        /// category panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._mainLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._sleepPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._apneaPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._oximeterPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._pulsePanel = new System.Windows.Forms.FlowLayoutPanel();
            this._snorePanel = new System.Windows.Forms.FlowLayoutPanel();
            this._co2Panel = new System.Windows.Forms.FlowLayoutPanel();
            this._otherPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._iconPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._toolTip = new BraneRix.UI.Forms.Controls.LorvitorToolTip(this.components);
            this._mainLayoutPanel.SuspendLayout();
            this._sleepPanel.SuspendLayout();
            this._apneaPanel.SuspendLayout();
            this._oximeterPanel.SuspendLayout();
            this._pulsePanel.SuspendLayout();
            this._snorePanel.SuspendLayout();
            this._co2Panel.SuspendLayout();
            this._iconPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainLayoutPanel
            // 
            this._mainLayoutPanel.AutoSize = true;
            this._mainLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainLayoutPanel.BackColor = System.Drawing.Color.White;
            this._mainLayoutPanel.Controls.Add(this._sleepPanel);
            this._mainLayoutPanel.Controls.Add(this._apneaPanel);
            this._mainLayoutPanel.Controls.Add(this._oximeterPanel);
            this._mainLayoutPanel.Controls.Add(this._pulsePanel);
            this._mainLayoutPanel.Controls.Add(this._snorePanel);
            this._mainLayoutPanel.Controls.Add(this._co2Panel);
            this._mainLayoutPanel.Controls.Add(this._otherPanel);
            this._mainLayoutPanel.Controls.Add(this._iconPanel);
            this._mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._mainLayoutPanel.MinimumSize = new System.Drawing.Size(230, 0);
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this._mainLayoutPanel.Size = new System.Drawing.Size(230, 555);
            this._mainLayoutPanel.TabIndex = 0;
            // 
            // _sleepPanel
            // 
            this._sleepPanel.AutoSize = true;
            this._sleepPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._sleepPanel.BackColor = System.Drawing.Color.Transparent;
            this._sleepPanel.Location = new System.Drawing.Point(0, 3);
            this._sleepPanel.Margin = new System.Windows.Forms.Padding(0);
            this._sleepPanel.Name = "_sleepPanel";
            this._sleepPanel.Size = new System.Drawing.Size(213, 75);
            this._sleepPanel.TabIndex = 2;
            this._sleepPanel.WrapContents = false;
            // 
            // _apneaPanel
            // 
            this._apneaPanel.AutoSize = true;
            this._apneaPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._apneaPanel.BackColor = System.Drawing.Color.Transparent;
            this._apneaPanel.Location = new System.Drawing.Point(0, 78);
            this._apneaPanel.Margin = new System.Windows.Forms.Padding(0);
            this._apneaPanel.Name = "_apneaPanel";
            this._apneaPanel.Size = new System.Drawing.Size(213, 75);
            this._apneaPanel.TabIndex = 3;
            this._apneaPanel.WrapContents = true;
            // 
            // _oximeterPanel
            // 
            this._oximeterPanel.AutoSize = true;
            this._oximeterPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._oximeterPanel.BackColor = System.Drawing.Color.Transparent;
            this._oximeterPanel.Location = new System.Drawing.Point(0, 153);
            this._oximeterPanel.Margin = new System.Windows.Forms.Padding(0);
            this._oximeterPanel.MinimumSize = new System.Drawing.Size(213, 0);
            this._oximeterPanel.Name = "_oximeterPanel";
            this._oximeterPanel.Size = new System.Drawing.Size(213, 75);
            this._oximeterPanel.TabIndex = 4;
            // 
            // _pulsePanel
            // 
            this._pulsePanel.AutoSize = true;
            this._pulsePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pulsePanel.Location = new System.Drawing.Point(0, 228);
            this._pulsePanel.Margin = new System.Windows.Forms.Padding(0);
            this._pulsePanel.Name = "_pulsePanel";
            this._pulsePanel.Size = new System.Drawing.Size(213, 75);
            this._pulsePanel.TabIndex = 9;
            // 
            // _snorePanel
            // 
            this._snorePanel.AutoSize = true;
            this._snorePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._snorePanel.Location = new System.Drawing.Point(0, 303);
            this._snorePanel.Margin = new System.Windows.Forms.Padding(0);
            this._snorePanel.Name = "_snorePanel";
            this._snorePanel.Size = new System.Drawing.Size(142, 75);
            this._snorePanel.TabIndex = 5;
            // 
            // _co2Panel
            // 
            this._co2Panel.AutoSize = true;
            this._co2Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._co2Panel.Location = new System.Drawing.Point(71, 378);
            this._co2Panel.Margin = new System.Windows.Forms.Padding(0);
            this._co2Panel.Name = "_co2Panel";
            this._co2Panel.Size = new System.Drawing.Size(142, 75);
            this._co2Panel.TabIndex = 10;
            // 
            // _otherPanel
            // 
            this._otherPanel.AutoSize = true;
            this._otherPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._otherPanel.Location = new System.Drawing.Point(71, 378);
            this._otherPanel.Margin = new System.Windows.Forms.Padding(0);
            this._otherPanel.Name = "_otherPanel";
            this._otherPanel.Size = new System.Drawing.Size(142, 75);
            this._otherPanel.TabIndex = 8;
            // 
            // _iconPanel
            // 
            this._iconPanel.AutoSize = true;
            this._iconPanel.BackColor = System.Drawing.Color.Transparent;
            this._iconPanel.Location = new System.Drawing.Point(1, 453);
            this._iconPanel.Margin = new System.Windows.Forms.Padding(1, 0, 3, 3);
            this._iconPanel.MaximumSize = new System.Drawing.Size(220, 0);
            this._iconPanel.MinimumSize = new System.Drawing.Size(220, 0);
            this._iconPanel.Name = "_iconPanel";
            this._iconPanel.Size = new System.Drawing.Size(220, 0);
            this._iconPanel.TabIndex = 1;
            // 
            // _toolTip
            // 
            this._toolTip.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this._toolTip.ForeColor = System.Drawing.Color.White;
            this._toolTip.IsBalloon = true;
            // 
            // ParametersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(230, 0);
            this.MinimumSize = new System.Drawing.Size(230, 555);
            this.Name = "ParametersPanel";
            this.Size = new System.Drawing.Size(230, 555);
            this._mainLayoutPanel.ResumeLayout(false);
            this._mainLayoutPanel.PerformLayout();
            this._sleepPanel.ResumeLayout(false);
            this._sleepPanel.PerformLayout();
            this._apneaPanel.ResumeLayout(false);
            this._apneaPanel.PerformLayout();
            this._oximeterPanel.ResumeLayout(false);
            this._oximeterPanel.PerformLayout();
            this._pulsePanel.ResumeLayout(false);
            this._pulsePanel.PerformLayout();
            this._snorePanel.ResumeLayout(false);
            this._snorePanel.PerformLayout();
            this._co2Panel.ResumeLayout(false);
            this._co2Panel.PerformLayout();
            this._otherPanel.ResumeLayout(false);
            this._otherPanel.PerformLayout();
            this._iconPanel.ResumeLayout(false);
            this._iconPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
