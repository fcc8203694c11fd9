/*
 * Builds a labelled value badge: InitializeComponent places a LorvitorCappedLabel and a plain
 * Label in a top-down, auto-sizing FlowLayoutPanel. Value, Color and TextColor pass straight
 * through to the capsule, and Label passes through to the plain label. The constructor assigns
 * content first and then overrides the designer's fonts and cap sizes, so its values win. The
 * tooltip text is held here and reapplied to both children whenever it changes.
 */
using System;
using Lorvitor.CommonStyles;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Stacks a LorvitorCappedLabel showing Value above a smaller caption label, and both share one
    /// tooltip.
    /// </summary>
    public class LorvitorParameterCapsule : UserControl
    {
        /// <summary>
        /// The only stored copy of the tooltip text; the ToolTip is never queried back.
        /// </summary>
        private string _toolTipText;
        private ToolTip _toolTip = new ToolTip();
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel _flowPanel;
        private LorvitorCappedLabel _capsule;
        private Label _labelLabel;

        /// <summary>
        /// Starts empty, with the default parameter colours from Lorvitor.CommonStyles.
        /// </summary>
        public LorvitorParameterCapsule()
            : this(string.Empty, Colors.DefaultParameter, Colors.DefaultParameterText, string.Empty, string.Empty)
        {
        }

        public LorvitorParameterCapsule(string param, Color color, Color textColor, string label, string toolTipText)
        {
            InitializeComponent();
            Label = label;
            Color = color;
			Value = param;
			TextColor = textColor;
			ToolTipText = toolTipText;

            // Replaces the fonts set in InitializeComponent.
            _labelLabel.Font = Fonts.Tahoma.Regular.Px9;
            _labelLabel.ForeColor = Colors.Black.Shade;
            _capsule.Font = Fonts.Tahoma.Bold.Px12;
            // Caps and radius of 4 replace the designer's zeros, so the 32 px capsule shows a 24
            // px band.
            _capsule.TopCapHeight = _capsule.BottomCapHeight = _capsule.CornerRadius = 4;
            // The ToolTipText setter skips UpdateToolTip when the value equals the stored one, as
            // happens with a null argument on the first set. This call ensures both children are
            // registered.
            UpdateToolTip();
        }

        public string Value
        {
            get { return _capsule.Text; }
            set
            {
                // A null current text always takes the new value; otherwise the comparison uses
                // the current culture.
                if (_capsule.Text == null || !_capsule.Text.Equals(value, StringComparison.CurrentCulture))
                {
                    _capsule.Text = value;
                    Invalidate();
                }
            }
        }

        public string Label
        {
            get { return _labelLabel.Text; }
            set
            {
                if (_labelLabel.Text == null || !_labelLabel.Text.Equals(value, StringComparison.CurrentCulture))
                {
                    _labelLabel.Text = value;
                    Invalidate();
                }
            }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                if (!string.Equals(_toolTipText, value, StringComparison.CurrentCulture))
                {
                    _toolTipText = value;
                    UpdateToolTip();
                }
            }
        }

        public Color Color
        {
            get { return _capsule.CapColor; }
            set
            {
                if (_capsule.CapColor != value)
                {
                    _capsule.CapColor = value;
                    Invalidate();
                }
            }
        }

        public Color TextColor
        {
            get { return _capsule.TextColor; }
            set
            {
                if (_capsule.TextColor != value)
                {
                    _capsule.TextColor = value;
                    Invalidate();
                }
            }
        }

        private void UpdateToolTip()
        {
            // Clears old associations before the two children are registered; this control and the
            // panel themselves get no tooltip.
            _toolTip.RemoveAll();
            _toolTip.SetToolTip(_capsule, ToolTipText);
            _toolTip.SetToolTip(_labelLabel, ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout places a 57×32 capsule at the top with 4 px margins on the left,
        /// right and bottom, and a 65×28 label below it at y 36. AutoSize with GrowAndShrink
        /// follows the panel's size but never goes below the 45×65 minimum.
        /// </summary>
        private void InitializeComponent()
        {
            this._flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._capsule = new BraneRix.UI.Forms.Controls.LorvitorCappedLabel();
            this._labelLabel = new System.Windows.Forms.Label();
            this._flowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _flowPanel
            // 
            this._flowPanel.AutoSize = true;
            this._flowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flowPanel.Controls.Add(this._capsule);
            this._flowPanel.Controls.Add(this._labelLabel);
            this._flowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flowPanel.Location = new System.Drawing.Point(0, 0);
            this._flowPanel.Name = "_flowPanel";
            this._flowPanel.Size = new System.Drawing.Size(65, 65);
            this._flowPanel.TabIndex = 0;
            // 
            // _capsule
            // 
            this._capsule.BackColor = System.Drawing.Color.White;
            this._capsule.BottomCapHeight = 0;
            this._capsule.CapColor = System.Drawing.Color.Empty;
            this._capsule.CausesValidation = false;
            this._capsule.CornerRadius = 0;
            this._capsule.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._capsule.Location = new System.Drawing.Point(4, 0);
            this._capsule.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this._capsule.Name = "_capsule";
            this._capsule.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._capsule.Size = new System.Drawing.Size(57, 32);
            this._capsule.TabIndex = 0;
            this._capsule.TextColor = System.Drawing.Color.Empty;
            this._capsule.TopCapHeight = 0;
            // 
            // _labelLabel
            // 
            this._labelLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this._labelLabel.Location = new System.Drawing.Point(0, 36);
            this._labelLabel.Margin = new System.Windows.Forms.Padding(0);
            this._labelLabel.Name = "_labelLabel";
            this._labelLabel.Size = new System.Drawing.Size(65, 28);
            this._labelLabel.TabIndex = 1;
            this._labelLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LorvitorParameterCapsule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._flowPanel);
            this.MinimumSize = new System.Drawing.Size(45, 65);
            this.Name = "LorvitorParameterCapsule";
            this.Size = new System.Drawing.Size(65, 65);
            this._flowPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
