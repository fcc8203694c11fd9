/*
 * One editable entry in SheetTemplatesListBox, showing a template's thumbnail and name. Every edit
 * of the name text is written back into the template and the thumbnail caption, and
 * TemplateNameChanged is raised. While focus is inside the item, its background is the parent
 * colour blended with a faint highlight, and a dotted highlight line marks its bottom edge. The
 * Delete link asks the parent list to remove this item, so the item must be hosted directly in a
 * SheetTemplatesListBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using System.Drawing.Imaging;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms
{
    [DesignTimeVisible(false)]
    public class SheetTemplateControlItem : UserControl
    {
        public event EventHandler TemplateNameChanged;
        private ISheetTemplate _template;
        private bool _isFocused;
        public SheetTemplateControlItem()
        {
            InitializeComponent();
            _deleteTemplateLink.Text = Strings.Delete;
            _nameLabel.Text = Strings.Name;
        }

        /// <summary>
        /// A null or empty error clears every error the provider shows. Otherwise the message is
        /// placed at the top right of the name box.
        /// </summary>
        public void SetNameError(string error)
        {
            if (string.IsNullOrEmpty(error))
            {
                _errorProvider.Clear();
                return;
            }

            _errorProvider.SetIconAlignment(_nameTextBox, ErrorIconAlignment.TopRight);
            _errorProvider.SetError(_nameTextBox, error);
        }
        public string CurrentName
        {
            get { return _nameTextBox.Text; }
        }
        public ISheetTemplate Template
        {
            get { return _template; }
            set
            {
                // Assigning the name box raises TextChanged, which writes the same name back into
                // the template and raises TemplateNameChanged. System templates get a read-only
                // name box, and this setter never clears ReadOnly. A null template leaves the
                // controls unchanged.
                _template = value;
                if (_template != null)
                {
                    _nameTextBox.Text = _template.Name;
                    if (_template.IsSystem)
                    {
                        _nameTextBox.ReadOnly = true;
                    }
                    if (_template.Thumbnail != null)
                    {
                        _templateThumb.ThumbNail = _template.Thumbnail;
                    }
                }
            }
        }
        /// <summary>
        /// True between OnEnter and OnLeave, that is, while focus is inside the item.
        /// </summary>
        public bool IsSelected
        {
            get { return _isFocused; }

        }
        public void HideActions()
        {
            _deleteTemplateLink.Visible = false;
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            _isFocused = true;
            // Alpha 14 gives an opacity of 14/255, about 0.055, so the tint stays very close to
            // the parent colour. Parent must be set when focus enters.
            this.BackColor = ColorCombine(this.Parent.BackColor, Color.FromArgb(14, SystemColors.Highlight));
        }
        protected override void OnLeave(EventArgs e)
        {
            // Without a parent, the focus flag and colour are left as they are and the base Leave
            // handling does not run.
            if (Parent != null)
            {
                _isFocused = false;
                this.BackColor = this.Parent.BackColor;
                base.OnLeave(e);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Clearing with BackColor before the base paint keeps the focus tint visible. The
            // dotted line then runs along the last pixel row from x = 0 to Right.
            e.Graphics.Clear(BackColor);

            base.OnPaint(e);
            Pen p = new Pen(SystemColors.Highlight, 1);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            e.Graphics.DrawLine(p, 0, Height - 1, Right, Height - 1);

        }
        /// <summary>
        /// Opacity is clamped to the range 0 to 1 before blending. The public overload below takes
        /// it from c2's alpha instead.
        /// </summary>
        private static Color ColorCombine(Color c1, Color c2, double opacity)
        {
            if (opacity < 0) opacity = 0;
            else if (opacity > 1) opacity = 1;
            return Color.FromArgb(
                GammaCombine(c1.R, c2.R, opacity),
                GammaCombine(c1.G, c2.G, opacity),
                GammaCombine(c1.B, c2.B, opacity));
        }
        public static Color ColorCombine(Color c1, Color c2)
        {
            // c2.A / 255 is the weight of c2: alpha 0 returns c1 and alpha 255 returns c2. The
            // result is always opaque.
            double opacity = (double)c2.A / 255;
            return Color.FromArgb(
                GammaCombine(c1.R, c2.R, opacity),
                GammaCombine(c1.G, c2.G, opacity),
                GammaCombine(c1.B, c2.B, opacity));
        }
        /// <summary>
        /// Blends in linear light: each channel is raised to gamma 2.2, mixed by weight a, raised
        /// back to 1/2.2 and rounded. Mixing 0 and 255 at a = 0.5 gives 0.5^(1/2.2) * 255 + 0.5,
        /// about 186, which is brighter than the plain average of 128.
        /// </summary>
        private static int GammaCombine(int v1, int v2, double a)
        {
            double linear1 = v1 / 255.0;
            double linear2 = v2 / 255.0;
            double gamma = 2.2;
            int v = (int)(
                Math.Pow(
                    Math.Pow(linear1, gamma) * (1 - a) +
                    Math.Pow(linear2, gamma) * (a),
                    1 / gamma) * 255 + 0.5);
            return v > 255 ? 255 : v;
        }
        /// <summary>
        /// Requires Template to be set, because the name is written into it on every keystroke.
        /// </summary>
        private void _nameTextBox_TextChanged(object sender, EventArgs e)
        {
            _template.Name = _nameTextBox.Text;
            _templateThumb.Text = _nameTextBox.Text;
            if (TemplateNameChanged != null)
            {
                TemplateNameChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Casts Parent directly, so the item must sit inside a SheetTemplatesListBox when Delete
        /// is clicked.
        /// </summary>
        private SheetTemplatesListBox TemplateItemsBox
        {
            get { return (SheetTemplatesListBox)Parent; }
        }
        private void _deleteTemplateLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TemplateItemsBox.RemoveItem(this);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel _deleteTemplateLink;
        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.TextBox _nameTextBox;
        private TemplateThumbItem _templateThumb;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.ToolTip _tooltip;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._deleteTemplateLink = new System.Windows.Forms.LinkLabel();
            this._nameLabel = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._tooltip = new System.Windows.Forms.ToolTip(this.components);
            this._templateThumb = new TemplateThumbItem();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _deleteTemplateLink
            // 
            this._deleteTemplateLink.AutoSize = true;
            this._deleteTemplateLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._deleteTemplateLink.Location = new System.Drawing.Point(145, 120);
            this._deleteTemplateLink.Name = "_deleteTemplateLink";
            this._deleteTemplateLink.Size = new System.Drawing.Size(37, 17);
            this._deleteTemplateLink.TabIndex = 4;
            this._deleteTemplateLink.TabStop = true;
            this._deleteTemplateLink.Text = "Delete";
            this._deleteTemplateLink.UseCompatibleTextRendering = true;
            this._deleteTemplateLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._deleteTemplateLink_LinkClicked);
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.ForeColor = System.Drawing.SystemColors.Desktop;
            this._nameLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._nameLabel.Location = new System.Drawing.Point(142, 11);
            this._nameLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(38, 13);
            this._nameLabel.TabIndex = 2;
            this._nameLabel.Text = "Name:";
            // 
            // _nameTextBox
            // 
            this._nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._nameTextBox.Location = new System.Drawing.Point(145, 27);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Size = new System.Drawing.Size(207, 20);
            this._nameTextBox.TabIndex = 0;
            this._nameTextBox.TextChanged += new System.EventHandler(this._nameTextBox_TextChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _templateThumb
            // 
            this._templateThumb.Location = new System.Drawing.Point(11, 11);
            this._templateThumb.Margin = new System.Windows.Forms.Padding(4);
            this._templateThumb.Name = "_templateThumb";
            this._templateThumb.Size = new System.Drawing.Size(124, 147);
            this._templateThumb.TabIndex = 5;
            this._templateThumb.ThumbNail = null;
            // 
            // SheetTemplateControlItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._nameTextBox);
            this.Controls.Add(this._nameLabel);
            this.Controls.Add(this._templateThumb);
            this.Controls.Add(this._deleteTemplateLink);
            this.Name = "SheetTemplateControlItem";
            this.Size = new System.Drawing.Size(412, 173);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
