/*
 * Draws a clickable task tile: an icon beside a table of title, description and status labels.
 * While the pointer is inside the inset ContentBounds, the tile shows a hover state with an
 * underlined title, a hand cursor and a gradient fill. OnMouseMove tracks hover, and while hovered
 * a 100 ms timer also polls the cursor, since moving onto a child label stops mouse messages
 * reaching this control. Clicks on any child are routed to the control's own Click event. The
 * Text, Description and StatusLabel setters replace a few exact captions with shorter ones, and
 * UpdateLabels shortens a device name inside every label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.CommonStyles;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Controls
{
    public class CommandLink : UserControl
    {
        /// <summary>
        /// Current hover state; change it only through MouseOver, which also updates the cursor,
        /// font, timer and painting.
        /// </summary>
        private bool _mouseOver = false;
        /// <summary>
        /// When set, the tile paints a glow image and a blue-tinted border.
        /// </summary>
        private bool _isDefault = false;
        private IContainer components;
        internal Label _actionLabel;
        internal Label _descriptionLabel;
        internal PictureBox _commandIcon;
        internal Label _taskStatusLabel;
        private TableLayoutPanel _layoutPanel;
        /// <summary>
        /// Hover poll timer; it runs only while MouseOver is true.
        /// </summary>
        private Timer _timer = new Timer();

        public CommandLink()
        {
            // Created here because InitializeComponent does not create it, so the timer can be
            // added to it and disposed along with the control.
            this.components = new System.ComponentModel.Container();
            InitializeComponent();

            this.components.Add(_timer);
            _timer.Enabled = false;
            _timer.Interval = 100;
            _timer.Tick += OnTimerTick;

            // Runs once before the handler below is attached, so the width caps are in place for
            // the first layout.
            UpdateMinimumSizes();
            _actionLabel.SizeChanged += OnActionLabelSizeChanged;
            _taskStatusLabel.TextChanged += OnStatusLabelTextChanged;

            // Reduces flicker when the gradient and border are repainted on each hover change.
            DoubleBuffered = true;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            UpdateMouseOverStatus();
        }

        private void OnStatusLabelTextChanged(object sender, EventArgs e)
        {
            UpdateLabels();
        }

        private void OnActionLabelSizeChanged(object sender, EventArgs e)
        {
            UpdateMinimumSizes();
        }

        /// <summary>
        /// Despite its name, this sets maximum widths; a height of 0 means no height limit. The
        /// title wraps at 320 px. Description and status may be as wide as the larger of 320 and
        /// the title width plus 25, so a title 310 px wide gives them 335 px.
        /// </summary>
        private void UpdateMinimumSizes()
        {
            _actionLabel.MaximumSize = new Size(320, 0);
            _descriptionLabel.MaximumSize = new Size(Math.Max(320, _actionLabel.Width + 25), 0);
            _taskStatusLabel.MaximumSize = new Size(Math.Max(320, _actionLabel.Width + 25), 0);

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var listSelectionColor = Color.FromArgb(200, 200, 200);
            var listSelectionColorNoFocus = Color.FromArgb(220, 220, 220);

            // Only default tiles change the border colour: semi-transparent blue with alpha 150
            // when hovered and 105 otherwise. Other tiles keep grey 200 when hovered and 220
            // otherwise.
            if (_isDefault)
            {
                if (MouseOver)
                {
                    listSelectionColor = Color.FromArgb(150, Color.CornflowerBlue);
                }
                else
                {
                    listSelectionColorNoFocus = Color.FromArgb(105, Color.CornflowerBlue);
                }
            }
            if (_isDefault)
            {
                // The glow is stretched over the whole client area, outside the inset border.
                e.Graphics.DrawImage(Images.ButtonGlow, ClientRectangle);
            }

            Pen borderPen = null;
            Brush bgdBrush = null;

            Rectangle rect = this.ContentBounds;
            if (MouseOver)
            {
                borderPen = new Pen(listSelectionColor, 2);
                // Only the hover state fills the content area, with a vertical gradient from
                // BackColor at the top to a near-white grey at the bottom.
                bgdBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, BackColor, Color.FromArgb(246, 246, 246), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            }
            else
            {
                borderPen = new Pen(listSelectionColorNoFocus, 2);
            }
            if (bgdBrush != null)
            {
                e.Graphics.FillRectangle(bgdBrush, rect);
                bgdBrush.Dispose();
            }
            if (borderPen != null)
            {
                // Inset keeps the 2 px border within rect instead of centring it on the
                // rectangle's edge.
                borderPen.Alignment = PenAlignment.Inset;
                e.Graphics.DrawRectangle(borderPen, rect);
                borderPen.Dispose();
            }

        }
        /// <summary>
        /// Each child's click is forwarded to this control's Click event, so a click anywhere on
        /// the tile counts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.BackColor = Color.Transparent;
            this.Click += CommandLink_Click;
            _descriptionLabel.Click += lblDescription_Click;
            _actionLabel.Click += lblDescription_Click;
            _commandIcon.Click += lblDescription_Click;
            _taskStatusLabel.Click += lblDescription_Click;
            _layoutPanel.Click += lblDescription_Click;
            MouseOver = false;
            UpdateLabels();
            // Major version 6 and above (Windows Vista onward) uses Segoe UI, and older systems
            // use Tahoma. These sizes replace the designer fonts; for example, the title goes from
            // 14 to 12 points.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                _taskStatusLabel.Font = new System.Drawing.Font("Segoe UI", 7F, _taskStatusLabel.Font.Style);
                _descriptionLabel.Font = new System.Drawing.Font("Segoe UI", 8F, _descriptionLabel.Font.Style);
                _actionLabel.Font = new System.Drawing.Font("Segoe UI", 12F, _actionLabel.Font.Style);
            }
            else
            {
                _taskStatusLabel.Font = new System.Drawing.Font("Tahoma", 7F, _taskStatusLabel.Font.Style);
                _descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8F, _descriptionLabel.Font.Style);
                _actionLabel.Font = new System.Drawing.Font("Tahoma", 12F, _actionLabel.Font.Style);
            }
        }

        /// <summary>
        /// Workaround for including T3 label as abbreviation
        /// </summary>
        private void UpdateLabels()
        {
            // Runs only at load and on each status text change, so a title or description set
            // later keeps the long device name until the status text next changes.
            foreach (Control ctrl in _layoutPanel.Controls)
            {
                if (ctrl is Label)
                {
                    ((Label)ctrl).Text = ((Label)ctrl).Text.Replace("T3-Aufzeichnungsgerät", "T3");
                    ((Label)ctrl).Text = ((Label)ctrl).Text.Replace("T3-Gerät", "T3");
                }
            }
        }

        private void lblDescription_Click(object sender, EventArgs e)
        {
            // Calls base.OnClick directly, so the control raises Click as if it had been clicked
            // itself.
            base.OnClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Raises Click from code without any mouse input.
        /// </summary>
        public void PerformClick()
        {
            base.OnClick(new EventArgs());
        }

        private void UpdateMouseOverStatus()
        {
            // Converts the screen cursor position to client coordinates, so polling works while
            // the pointer is over a child label or outside the control.
            if (ContentBounds.Contains(PointToClient(System.Windows.Forms.Control.MousePosition)))
            {
                MouseOver = true;
            }
            else
            {
                MouseOver = false;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Checks the real cursor position instead of clearing hover outright, because leave
            // also fires when the pointer moves onto a child label inside ContentBounds.
            UpdateMouseOverStatus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Points in the 10 px and 8 px margins outside ContentBounds count as not hovered.
            if (ContentBounds.Contains(new Point(e.X, e.Y)))
            {
                MouseOver = true;
            }
            else
            {
                MouseOver = false;
            }
        }


        /// <summary>
        /// Goes through the Text setter, so the caption mapping applies.
        /// </summary>
        public CommandLink(string text)
            : this()
        {
            this.Text = text;
        }

        public CommandLink(string text, string description)
            : this(text)
        {
            this.Description = description;
        }

        [
        Localizable(true),
        Browsable(true),
        Bindable(true),
        DefaultValue("Lorem Ipsum"),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible),
        EditorBrowsable(EditorBrowsableState.Always)
        ]
        public override string Text
        {
            // Returns the displayed caption, which can differ from the last value set when a
            // mapping applied.
            get
            {
                return _actionLabel.Text;
            }
            set
            {
                // Only these three exact values are shortened. Any other value, including one that
                // differs only in case, is shown unchanged.
                if (value == "Bestehende Aufzeichnung ansehen")
                {
                    _actionLabel.Text = "Aufzeichnungsbibliothek";
                }
                else if (value == "Neue Aufzeichnung beginnen")
                {
                    _actionLabel.Text = "Neue Aufzeichnung";
                }
                else if (value == "Aufzeichnung herunterladen und ansehen")
                {
                    _actionLabel.Text = "Aufzeichnung herunterladen";
                }
                else
                {
                    _actionLabel.Text = value;
                }
            }
        }
        [
        Localizable(true),
        Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(true),
        Bindable(true),
        DefaultValue("Lorem Ipsum"),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible),
        EditorBrowsable(EditorBrowsableState.Always)
        ]
        public string Description
        {
            get
            {
                return _descriptionLabel.Text;
            }
            set
            {
                // The first mapped text contains a line break, so that description wraps at a
                // fixed point.
                if (value == "Bestehende Aufnahmen suchen und öffnen, die zuvor auf dem Computer gespeichert wurden.")
                {
                    _descriptionLabel.Text = "Auf dem Computer gespeicherte Aufnahmen\r\nsuchen und öffnen.";
                }
                else if (value == "Ein T3 für eine neue Aufzeichnung vorbereiten.")
                {
                    _descriptionLabel.Text = "AS-T3 für neue Aufzeichnung vorbereiten.";
                }
                else if (value == "Eine Aufnahme von einem T3-Rekorder herunterladen und starten.")
                {
                    _descriptionLabel.Text = "Aufzeichnung vom AS-T3 herunterladen und ansehen.";
                }
                else
                {
                    _descriptionLabel.Text = value;
                }
            }
        }

        [Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowStatus
        {
            // The label's Visible getter returns false while the control is not shown, so this can
            // read false after being set to true.
            get
            {
                return _taskStatusLabel.Visible;
            }
            set
            {
                _taskStatusLabel.Visible = value;
            }
        }

        public Image Image
        {
            get
            {
                return _commandIcon.Image;
            }
            set
            {
                _commandIcon.Image = value;
            }
        }

        private bool MouseOver
        {
            get
            {
                return _mouseOver;
            }
            set
            {
                // Acts only on a real change, so repeated mouse moves and timer ticks do not
                // recreate the title font or repaint.
                if (value != _mouseOver)
                {
                    _mouseOver = value;
                    if (_mouseOver)
                    {
                        this.Cursor = Cursors.Hand;
                        _timer.Enabled = true;
                        _actionLabel.Font = new Font(_actionLabel.Font, FontStyle.Underline);
                    }
                    else
                    {
                        // Null lets the cursor come from the parent again.
                        this.Cursor = null;
                        _timer.Enabled = false;
                        _actionLabel.Font = new Font(_actionLabel.Font, FontStyle.Regular);
                    }
                    // Repaints so that OnPaintBackground draws the new border and fill.
                    this.Invalidate();
                }
            }
        }
        private void CommandLink_Click(object sender, EventArgs e)
        {
        }


        [
        Localizable(true)
        ]
        public string StatusLabel
        {
            get
            {
                return _taskStatusLabel.Text;
            }
            set
            {
                // Two inputs that differ in one word map to two different captions, so the
                // comparison must stay exact.
                if (value == "Verbinden Sie ein T3, um eine neue Aufzeichnung zu starten")
                {
                    _taskStatusLabel.Text = "AS-T3 zum Programmieren verbinden.";
                }
                else if (value == "Verbinden Sie einen T3, um eine neue Aufzeichnung zu starten")
                {
                    _taskStatusLabel.Text = "AS-T3 zum Herunterladen verbinden.";
                }
                else
                {
                    _taskStatusLabel.Text = value;
                }
            }
        }


        public bool IsDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                _isDefault = value;
                // Repaints so the glow and border colours follow the new value.
                this.Invalidate();
            }
        }

        private Rectangle ContentBounds
        {
            get
            {
                // The client area shrunk by 10 px left and right and 8 px top and bottom. For
                // example, the designer size 138 x 99 gives a 118 x 83 rectangle at (10, 8).
                Rectangle rect = ClientRectangle;
                rect.Inflate(-10, -8);
                return rect;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components holds the hover timer, so disposing it also disposes the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the icon on the left, and to its right a one-column table with the
        /// title in row 0, the description in row 1 and the status in row 2. The label fonts set
        /// here are replaced in OnLoad.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this._actionLabel = new Label();
            this._descriptionLabel = new Label();
            this._commandIcon = new PictureBox();
            this._taskStatusLabel = new Label();
            this._layoutPanel = new TableLayoutPanel();
            ((ISupportInitialize)this._commandIcon).BeginInit();
            this._layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _actionLabel
            // 
            this._actionLabel.AutoSize = true;
            this._actionLabel.BackColor = Color.Transparent;
            this._actionLabel.Font = new Font("Tahoma", 14F);
            this._actionLabel.ForeColor = Color.FromArgb(0, 110, 18);
            this._actionLabel.Location = new Point(3, 0);
            this._actionLabel.Margin = new Padding(3, 0, 0, 0);
            this._actionLabel.Name = "_actionLabel";
            this._actionLabel.Size = new Size(37, 23);
            this._actionLabel.TabIndex = 0;
            this._actionLabel.Text = "xxx";
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.AutoSize = true;
            this._descriptionLabel.BackColor = Color.Transparent;
            this._descriptionLabel.Font = new Font("Tahoma", 8F);
            this._descriptionLabel.ForeColor = Color.FromArgb(21, 28, 85);
            this._descriptionLabel.Location = new Point(6, 31);
            this._descriptionLabel.Margin = new Padding(6, 8, 0, 0);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new Size(25, 13);
            this._descriptionLabel.TabIndex = 1;
            this._descriptionLabel.Text = "xxx";
            // 
            // _commandIcon
            // 
            this._commandIcon.BackColor = Color.Transparent;
            this._commandIcon.Location = new Point(16, 14);
            this._commandIcon.Name = "_commandIcon";
            this._commandIcon.Size = new Size(40, 40);
            this._commandIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            this._commandIcon.TabIndex = 2;
            this._commandIcon.TabStop = false;
            // 
            // _taskStatusLabel
            // 
            this._taskStatusLabel.AutoSize = true;
            this._taskStatusLabel.BackColor = Color.Transparent;
            this._taskStatusLabel.Font = new Font("Tahoma", 8F);
            this._taskStatusLabel.ForeColor = SystemColors.InactiveCaption;
            this._taskStatusLabel.Location = new Point(6, 52);
            this._taskStatusLabel.Margin = new Padding(6, 8, 0, 0);
            this._taskStatusLabel.Name = "_taskStatusLabel";
            this._taskStatusLabel.Size = new Size(25, 13);
            this._taskStatusLabel.TabIndex = 1;
            this._taskStatusLabel.Text = "xxx";
            this._taskStatusLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // _layoutPanel
            // 
            this._layoutPanel.AutoSize = true;
            this._layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._layoutPanel.BackColor = Color.Transparent;
            this._layoutPanel.ColumnCount = 1;
            this._layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._layoutPanel.Controls.Add(this._taskStatusLabel, 0, 2);
            this._layoutPanel.Controls.Add(this._descriptionLabel, 0, 1);
            this._layoutPanel.Controls.Add(this._actionLabel, 0, 0);
            this._layoutPanel.Location = new Point(78, 14);
            this._layoutPanel.Margin = new Padding(3, 3, 20, 20);
            this._layoutPanel.Name = "_layoutPanel";
            this._layoutPanel.RowCount = 3;
            this._layoutPanel.RowStyles.Add(new RowStyle());
            this._layoutPanel.RowStyles.Add(new RowStyle());
            this._layoutPanel.RowStyles.Add(new RowStyle());
            this._layoutPanel.Size = new Size(40, 65);
            this._layoutPanel.TabIndex = 3;
            // 
            // CommandLink
            // 
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.White;
            this.Controls.Add(this._layoutPanel);
            this.Controls.Add(this._commandIcon);
            this.Cursor = Cursors.Hand;
            this.Font = new Font("Tahoma", 8.25F);
            this.Margin = new Padding(8, 6, 3, 3);
            this.Name = "CommandLink";
            this.Size = new Size(138, 99);
            ((ISupportInitialize)this._commandIcon).EndInit();
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
