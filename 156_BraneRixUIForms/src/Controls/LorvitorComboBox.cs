/*
 * Owner-draws a ComboBox. The closed box is a rounded, bordered field showing an optional Caption
 * before the selected string, with a filled downward chevron at the right. List rows are drawn one
 * by one in OnDrawItem, with a separate colour pair for the highlighted row. Resting, hover and
 * click colour sets are copied into _current* fields that the paint methods read. Hover applies on
 * mouse enter, click while the list is open, and resting on leave and on close. Each time the
 * control gains focus, the drop-down is widened to fit its widest item.
 */
using BraneRix.UI.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class LorvitorComboBox : ComboBox
    {
        /// <summary>
        /// Defaults: 1 px border, radius 4 and an 8×5 chevron.
        /// </summary>
        private float _borderWidth = 1f;
        private int _cornerRadius = 4;
        private int _chevronWidth = 8;
        private int _chevronHeight = 5;
        private Color _borderColor;
        /// <summary>
        /// The colours the paint methods draw with; the mouse, drop-down and resting-colour setters
        /// write them.
        /// </summary>
        private Color _currentBorderColor;
        private Color _currentBackColor;
        private Color _currentForeColor;
        private string _caption;
        private Color _backColor;
        private Color _foreColor;

        private System.ComponentModel.IContainer components = null;

        public LorvitorComboBox() : base()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The list calls OnDrawItem for each row instead of drawing rows itself.
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                if (_borderColor != value)
                {
                    _currentBorderColor = _borderColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Backed by a private field and never passed to the base property. OnDrawItem also reads
        /// it for unselected rows.
        /// </summary>
        public override Color BackColor
        {
            get { return _backColor; }
            set
            {
                if (_backColor != value)
                {
                    _currentBackColor = _backColor = value;
                    Invalidate();
                }
            }
        }
        public override Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                if (_foreColor != value)
                {
                    _currentForeColor = _foreColor = value;
                    Invalidate();
                }
            }
        }

        public float BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    Invalidate();
                }
            }
        }

        public int CornerRadius
        {
            get { return _cornerRadius; }
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    Invalidate();
                }
            }
        }

        public int ChevronWidth
        {
            get { return _chevronWidth; }
            set
            {
                if (_chevronWidth != value)
                {
                    _chevronWidth = value;
                    Invalidate();
                }
            }
        }

        public int ChevronHeight
        {
            get { return _chevronHeight; }
            set
            {
                if (_chevronHeight != value)
                {
                    _chevronHeight = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Shown before the selected item, followed by ": ".
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set
            {
                if (_caption != value)
                {
                    _caption = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Plain properties with no Invalidate; a change appears only after the next event copies
        /// them into the current fields.
        /// </summary>
        public Color HoverBorderColor { get; set; }
        public Color HoverBackColor { get; set; }
        public Color HoverForeColor { get; set; }

        public Color ClickBorderColor { get; set; }
        public Color ClickBackColor { get; set; }
        public Color ClickForeColor { get; set; }

        /// <summary>
        /// Used only for the highlighted row in the open list, never for the closed box.
        /// </summary>
        public Color SelectedItemBackColor { get; set; }
        public Color SelectedItemForeColor { get; set; }

        protected override void OnPaint(PaintEventArgs p)
        {
            p.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The text and chevron are drawn last so they sit on top of the fill. Reordering the
            // border and fill changes which one covers the other.
            DrawBorder(p.Graphics);
            DrawBackground(p.Graphics);
            DrawText(p.Graphics);
            DrawChevron(p.Graphics, Size.Width);
        }

        protected void DrawBorder(Graphics graphics)
        {
            Rectangle bounds = GetBackgroundRectangle();
            using (Pen penBorder = new Pen(_currentBorderColor, BorderWidth))
            {
                graphics.DrawRoundedRectangle(penBorder, bounds.X, bounds.Y, bounds.Width, bounds.Height, CornerRadius);
            }
        }

        protected void DrawBackground(Graphics graphics)
        {
            Rectangle bounds = GetBackgroundRectangle();
            using (Brush back = new SolidBrush(_currentBackColor))
            {
                graphics.FillRoundedRectangle(back, bounds.X, bounds.Y, bounds.Width, bounds.Height, CornerRadius);
            }
        }

        /// <summary>
        /// The inset is half the border width, rounded up, so a pen centred on the edge stays
        /// inside the control. Width 1 gives offset 1, width 3 gives offset 2, and a 120×24 control
        /// with width 1 gives (1,1,118,22). The method is virtual so a subclass can move the area
        /// used by both DrawBorder and DrawBackground.
        /// </summary>
        protected virtual Rectangle GetBackgroundRectangle()
        {
            int BorderOffset = (int)Math.Ceiling(BorderWidth / 2d);
            int borderX = BorderOffset;
            int borderY = BorderOffset;
            int borderSizeX = Math.Max(1, Size.Width - BorderOffset * 2);
            int borderSizeY = Math.Max(1, Size.Height - BorderOffset * 2);
            return new Rectangle(borderX, borderY, borderSizeX, borderSizeY);
        }

        private void DrawText(Graphics graphics)
        {
            int BorderOffset = (int)Math.Ceiling(BorderWidth / 2d);
            using (Brush foreBrush = new SolidBrush(_currentForeColor))
            {
                string text = DisplayText;
                // Nothing is drawn or measured when no string item is selected.
                if (string.IsNullOrEmpty(text)) { return; }
                // The text starts after the border offset plus CornerRadius so it clears the
                // rounded corner. Y centres it vertically but never above the border offset:
                // height 24, text 14 high and border 1 give max(1, 5) = 5.
                int X = BorderOffset + CornerRadius;
                float textHeight = graphics.MeasureString(text, Font).Height;
                int Y = Math.Max(BorderOffset, (Size.Height - (int)textHeight) / 2);

                graphics.DrawString(DisplayText, Font, foreBrush, X, Y);
            }
        }

        public string DisplayText
        {
            get
            {
                // Only a selected item that is a string is shown; any other object or no selection
                // gives an empty string. With Caption "Size" and "Large" selected, the result is
                // "Size: Large".
                string txtValue = SelectedItem as string;
                if (string.IsNullOrEmpty(txtValue)) return string.Empty;

                StringBuilder capturedValue = new StringBuilder();
                if (!string.IsNullOrEmpty(Caption)) { capturedValue.Append(Caption).Append(": "); }
                capturedValue.Append(txtValue);
                return capturedValue.ToString();
            }
        }

        protected void DrawChevron(Graphics graphics, int headerWidth)
        {
            using (Brush foreBrush = new SolidBrush(_currentForeColor))
            {
                // The chevron sits 12 px plus half its width in from headerWidth, but never left
                // of BorderWidth. With width 120 and an 8 px chevron, it spans 104 to 112 with its
                // tip at 108, and Y centres it vertically.
                int chevronX = (int)Math.Max(headerWidth - 12 - ChevronWidth / 2, BorderWidth);
                int chevronY = (Size.Height - ChevronHeight) / 2;
                graphics.FillPolygon(foreBrush, new Point[]
                    {
                        new Point(chevronX, chevronY),
                        new Point(chevronX + ChevronWidth, chevronY),
                        new Point(chevronX + ChevronWidth / 2, chevronY + ChevronHeight)
                    });
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of −1 returns before Items is indexed.
            if (e.Index < 0) { return; }
            // Unselected rows use the resting colours, not the current ones, so the list is not
            // tinted by the hover or click colours.
            Color backColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SelectedItemBackColor : BackColor;
            Color foreColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SelectedItemForeColor : ForeColor;
            using (Brush back = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            using (Brush foreBrush = new SolidBrush(foreColor))
            {
                string text = Items[e.Index] as string;
                float textHeight = e.Graphics.MeasureString(text, Font).Height;
                // Text is centred in ItemHeight and indented by Margin.Left plus CornerRadius.
                float yOffset = (ItemHeight - textHeight) / 2f;
                e.Graphics.DrawString(text, Font, foreBrush, e.Bounds.X + Margin.Left + CornerRadius, e.Bounds.Y + yOffset);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _currentBackColor = HoverBackColor;
            _currentBorderColor = HoverBorderColor;
            _currentForeColor = HoverForeColor;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _currentBackColor = BackColor;
            _currentBorderColor = BorderColor;
            _currentForeColor = ForeColor;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Click colours are applied while the list is open; base then raises DropDown.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            _currentBackColor = ClickBackColor;
            _currentBorderColor = ClickBorderColor;
            _currentForeColor = ClickForeColor;
            Invalidate();

            base.OnDropDown(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            // Resting colours are restored on close even if the pointer is still over the control.
            _currentBackColor = BackColor;
            _currentBorderColor = BorderColor;
            _currentForeColor = ForeColor;
            Invalidate();

            base.OnDropDownClosed(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // Every item's ToString is measured with the control font. DropDownWidth becomes the
            // widest plus twice CornerRadius plus both horizontal margins: widest 80.3, radius 4
            // and margins of 3 give 81 + 8 + 6 = 95.
            using (var graphics = this.CreateGraphics())
            {
                float maxWidth = 0f;
                foreach (object item in Items)
                {
#pragma warning disable CA1416 // Validate platform compatibility
                    maxWidth = Math.Max(graphics.MeasureString(item.ToString(), Font).Width, maxWidth);
#pragma warning restore CA1416 // Validate platform compatibility
                }
                DropDownWidth = (int)Math.Ceiling(maxWidth) + CornerRadius * 2 + this.Margin.Left + this.Margin.Right;
            }
            base.OnEnter(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
