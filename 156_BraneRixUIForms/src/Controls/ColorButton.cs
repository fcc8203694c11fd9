/*
 * A button-like control that paints an optional image, a swatch of the current color and a border,
 * and opens a color picker in a drop-down when pressed. The constructor wraps the picker in a
 * UserControl inside a ToolStripControlHost so the drop-down can hold it. When the picker reports
 * a new color, the drop-down closes, the control repaints and ColorChanged is raised. The picker
 * is the only store of the color: SelectedColor and DefaultColor both read and write it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    public class ColorButton : Control
    {
        #region Events

        /// <summary>
        /// Raised after the drop-down closes and the control repaints, so handlers see the new
        /// color already drawn.
        /// </summary>
        public event EventHandler ColorChanged;

        #endregion

        #region FIELDS
        /// <summary>
        /// Holds the color; everything that reads or shows the color goes through this picker.
        /// </summary>
        private readonly OfficeColorPicker1 _pickerControl;
        private readonly ToolStripDropDown _dropdown;
        private IContainer components;

        #endregion


        public ColorButton()
        {
            Text = "Button";
            InitializeComponent();
            _pickerControl = new OfficeColorPicker1(Color.Black);
            _pickerControl.SelectedColorChanged += NewColorSelectedChanged;

            // The picker sits inside a plain UserControl because ToolStripControlHost hosts a
            // single control.
            var pickerHost = new ToolStripControlHost(new UserControl{Controls = {_pickerControl}});
            _dropdown = new ToolStripDropDown();
            _dropdown.Items.Add(pickerHost);

            Image = Lorvitor.CommonImages.Images.PenDraw1;
        }

        private void NewColorSelectedChanged(object sender, EventArgs e)
        {
            // The drop-down is hidden first, so it closes as soon as a color is picked.
            _dropdown.Hide();
            Refresh();

            if (ColorChanged != null)
                ColorChanged(this, EventArgs.Empty);
        }

        public Color DefaultColor
        {
            get
            {
                return _pickerControl.SelectedColor;
            }
            // Unlike SelectedColor, this setter does not call Refresh, so the swatch keeps its old
            // color until the next repaint.
            set
            {
                _pickerControl.SelectedColor = value;
            }
        }

        #region OVERRIDE PROTOTYPES

        public Image Image { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Refresh();
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // The point (0, Height) is the control's bottom-left corner, so the drop-down opens
            // just below it.
            var loc = new Point(0, Height);
            _dropdown.Show(PointToScreen(loc));
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            var rect = ClientRectangle;
            var imageSize = Image != null ? Image.Size : Size.Empty;
            // The image sits 2 px from the left, centered vertically: with Height 52 and a 16x16
            // image, the top is 26 - 8 = 18.
            var imgPoint = new Rectangle(2,Height/2 - imageSize.Height/2,imageSize.Width,imageSize.Height);

            if (Image != null)
            {
                pevent.Graphics.DrawImage(Image, imgPoint);
            }

            // The swatch begins 2 px right of the image, is 10 px wide and loses 4 px top and
            // bottom: with the 16x16 image above, that gives (20, 22, 10, 8).
            var selectBox = imgPoint;
            selectBox.X = imgPoint.Right + 2;
            selectBox.Width = 10;
            selectBox.Inflate(0, -4);

            using (Brush brush = new SolidBrush(_pickerControl.SelectedColor))
            {
                pevent.Graphics.FillRectangle(brush, selectBox);
            }
            pevent.Graphics.DrawRectangle(Pens.LightGray,selectBox);

            // DrawRectangle draws one pixel past the width and height, so shrinking by one keeps
            // the right and bottom edges in view.
            rect.Height -= 1;
            rect.Width -= 1;
            pevent.Graphics.DrawRectangle(Pens.CornflowerBlue, rect);
        }

        public Color SelectedColor
        {
            get { return _pickerControl.SelectedColor; }
            set
            {
                _pickerControl.SelectedColor = value;
                Refresh();
            }
        }


        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Size = new Size(157, 52);
            ResumeLayout(false);
        }

        #endregion

    }
}
