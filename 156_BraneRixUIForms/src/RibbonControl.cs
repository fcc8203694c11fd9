/*
 * A narrow vertical strip of toggle images, one item every 18 pixels, drawn on a light panel whose
 * bottom-left corner is rounded. Items are held in a shared list that paint, hit-testing and mouse
 * handling walk in the same order, so an item's index fixes its row. A left click may flip an
 * item's check state and raises click and check-change events. Hovering shows a tooltip, and an
 * event lets handlers supply its text. The control's width is forced to one item, and each item
 * owns its two images.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Forms
{
    public class RibbonControl : UserControl
    {
        /// <summary>
        /// Raised for every left click on an item, after any auto-check toggle and before the
        /// check-change event.
        /// </summary>
        public event EventHandler<RibbonItemEventArgs> ItemClicked;
        public event EventHandler<RibbonItemEventArgs> ItemCheckChanged;
        /// <summary>
        /// Raised on hover only when the item has no tooltip text, so a handler can fill in
        /// TooltipText just before it is shown.
        /// </summary>
        public event EventHandler<RibbonItemEventArgs> ItemHoover;
        List<RibbonItem> _items = new List<RibbonItem>();
        private Timer _tooltipTimer;
        private ToolTip _tooltip;
        /// <summary>
        /// Vertical pitch of one row and also the forced control width.
        /// </summary>
        const int ItemHeight = 18;
        /// <summary>
        /// Side of the square image and of its hit area inside each row.
        /// </summary>
        const int ImageHeight = 10;
        private System.ComponentModel.IContainer components;

        public RibbonControl()
        {
            // Must come before InitializeComponent, because WinForms rejects a Transparent
            // BackColor unless this style is already set.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, false);
            Disposed += new EventHandler(RibbonControl_Disposed);
        }
        /// <summary>
        /// Returns the live list, so adding or removing items is not repainted until the control
        /// next paints.
        /// </summary>
        public List<RibbonItem> Items
        {
            get { return _items; }
        }
        public ToolTip Tooltip
        {
            get { return _tooltip; }
        }
        public void SetCheck(string name, bool checkstate)
        {
            // The first item whose name matches, ignoring case, wins if names repeat.
            RibbonItem currItem = _items.Find(ribbonItem => String.Compare(name, ribbonItem.Name, StringComparison.CurrentCultureIgnoreCase) == 0);

            if (currItem != null)
            {
                bool changed = !(currItem.Checked == checkstate);
                currItem.Checked = checkstate;

                //Item might not have changed but still invalidate for image change
                if (changed && ItemCheckChanged != null)
                {
                    ItemCheckChanged(this, new RibbonItemEventArgs(currItem));
                }

                // Repaints even when the state is unchanged, so swapped images still show.
                this.Refresh();
            }
        }
        public bool GetCheck(string name)
        {
            RibbonItem currItem = _items.Find(ribbonItem => String.Compare(name, ribbonItem.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (currItem == null)
            {
                // Unlike SetCheck, an unknown name is an error here, not a silent no-op.
                throw new ArgumentException("name");
            }

            return currItem.Checked;
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            
            if (e.Button == MouseButtons.Left)
            {
                int elementIndex = HitTestLocation(e.Location);

                if (elementIndex >= 0)
                {
                    RibbonItem currItem = _items[elementIndex];
                    // Holds the state before the click; comparing it after ItemClicked means a
                    // handler that resets Checked cancels the toggle and no check-change event or
                    // repaint follows.
                    bool checkStateChanged = currItem.Checked;

                    //Set default behaviour to change check state of element
                    if (currItem.Autocheck)
                    {
                        currItem.Checked = !currItem.Checked;
                    }

                    //Any input requires click event
                    if (ItemClicked != null)
                    {
                        ItemClicked(this, new RibbonItemEventArgs(currItem));   
                    }

                    //Rendering update
                    if (checkStateChanged != currItem.Checked)
                    {
                        if (ItemCheckChanged != null)
                        {
                            ItemCheckChanged(this, new RibbonItemEventArgs(currItem));
                        }

                        this.Refresh();
                    }
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The panel's height follows the item count, so it is rebuilt on every paint.
            GraphicsPath fillBounds = GetFillBounds();

            using (SolidBrush fillBrush = new SolidBrush(Color.WhiteSmoke))
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.FillPath(fillBrush, fillBounds);

                e.Graphics.DrawPath(Pens.LightSteelBlue, fillBounds);
                e.Graphics.SmoothingMode = SmoothingMode.Default;
            }

            int elementOffset = 0;
            foreach (RibbonItem currItem in _items)
            {
                Rectangle elementBounds = CreateRectangle(elementOffset);

                //Simple workaround for text positioning
                elementBounds.X += 1;

                //Set image
                if (currItem.Checked && currItem.CheckedImage != null)
                {
                    e.Graphics.DrawImage(currItem.CheckedImage, elementBounds);
                }
                else if (!currItem.Checked && currItem.UncheckedImage != null)
                {
                    e.Graphics.DrawImage(currItem.UncheckedImage, elementBounds);
                }

                elementOffset += ItemHeight;
            }
        }
        private GraphicsPath GetFillBounds()
        {
            GraphicsPath bounds = new GraphicsPath();

            //Extra offset room to draw border around round corner
            int extraOffset = 3;

            // Integer division gives 9.
            float cornerOffset = ItemHeight / 2;

            PointF topLeft = new PointF(0, -2);
            // For 3 items: 3 * 18 - 9 + 3 = 48, so the straight left edge stops where the corner
            // arc begins.
            PointF bottomLeft = new PointF(0, _items.Count * ItemHeight - cornerOffset + extraOffset);
            // With the forced width of 18 this is (9, 57), the end point of the arc.
            PointF middleLeft = new PointF(Width / 2f, bottomLeft.Y + cornerOffset);
            PointF middleRight = new PointF(Width, middleLeft.Y);
            // Starting the top edge at -2 pushes its border line outside the visible area.
            PointF topRight = new PointF(Width, -2);

            bounds.AddLine(topLeft, bottomLeft);
            // A quarter circle in the 18x18 box at (0, 39) for 3 items, swept from the left side
            // (0, 48) clockwise-reversed to the bottom (9, 57).
            bounds.AddArc(bottomLeft.X, bottomLeft.Y - cornerOffset, ItemHeight, ItemHeight, 180, -90);
            bounds.AddLine(middleLeft, middleRight);
            bounds.AddLine(middleRight, topRight);
            bounds.AddLine(topRight, topLeft);

            return bounds;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            int elementIndex = HitTestLocation(e.Location);
            if (elementIndex >= 0)
            {
                //Render mouse cursor
                this.Cursor = Cursors.Hand;

                //Manage tooltip
                //Only manage where ShowAlways == false
                if (!_tooltip.ShowAlways)
                {
                    RibbonItem currItem = _items[elementIndex];
                    bool tooltipTextUsed = false;

                    //Resolve tooltip text
                    if (String.IsNullOrEmpty(currItem.TooltipText))
                    {
                        if (ItemHoover != null)
                        {
                            ItemHoover(this, new RibbonItemEventArgs(currItem));
                            tooltipTextUsed = true;
                        }
                    }

                    // Shows whatever text the hover handler left on the item, possibly empty.
                    _tooltip.SetToolTip(this, currItem.TooltipText);

                    _tooltip.ShowAlways = true;

                    if (tooltipTextUsed)
                    {
                        // Text supplied by the hover handler is cleared so the handler is asked
                        // again on the next entry.
                        currItem.TooltipText = String.Empty;
                    }
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;

                // Rows have an 8-pixel gap between hit areas, so moving from one item to the next
                // passes through here and resets the tooltip.
                if (_tooltip.ShowAlways)
                {
                    _tooltip.ShowAlways = false;
                    _tooltip.SetToolTip(this, String.Empty);
                }
            }
        }
        Rectangle CreateRectangle(int offset)
        {
            //Simple workaround for entire relative height
            return new Rectangle(3, offset + 3, ImageHeight, ImageHeight);
        }
        void RibbonControl_Disposed(object sender, EventArgs e)
        {
            foreach (RibbonItem currItem in _items)
            {
                // Items own their images, so they are released together with the control.
                currItem.Dispose();
            }
        }

        /// <summary>
        /// Returns the index of the item whose image square contains the point, or -1 for a gap,
        /// the margins or below the last item.
        /// </summary>
        private int HitTestLocation(Point point)
        {
            int elementOffset = 0;
            for (int i = 0; i < _items.Count; i++)
            {
                Rectangle itemBounds = CreateRectangle(elementOffset);
                if (itemBounds.Contains(point))
                {
                    return i;
                }
                elementOffset += ItemHeight;
            }

            return -1;
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Keeps the control one item wide, matching the 18-pixel layout used by GetFillBounds.
            this.Width = ItemHeight;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonControl));
            this._tooltipTimer = new System.Windows.Forms.Timer(this.components);
            this._tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "RibbonControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Releases the timer and tooltip created in InitializeComponent; item images are
                // released by the Disposed handler instead.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
    /// <summary>
    /// One toggle entry: a name used for lookup, tooltip text, whether a click flips it, and an
    /// image for each check state.
    /// </summary>
    public class RibbonItem : IDisposable
    {
        bool _checked = false;
        Image _checkedImage;
        Image _uncheckedImage;
        string _name = String.Empty;
        string _tooltipText = String.Empty;
        bool _autocheck;

        public RibbonItem(string name, string tooltipText, bool autocheck, Image uncheckedImage, Image checkedImage, bool checkState)
            : this(name, tooltipText, autocheck, uncheckedImage, checkedImage)
        {
            // Runs after the chained constructor, so the given state overrides the default false.
            _checked = checkState;
        }
        /// <summary>
        /// CheckedImage may be null, in which case a checked item draws nothing.
        /// </summary>
        public RibbonItem(string name, string tooltipText, bool autocheck, Image uncheckedImage, Image checkedImage = null)
        {
            _tooltipText = tooltipText;
            _name = name;
            _autocheck = autocheck;

            _uncheckedImage = uncheckedImage;
            _checkedImage = checkedImage;
        }
        public string Name
        {
            get { return _name; }
            set { this._name = value; }
        }
        public string TooltipText
        {
            get { return _tooltipText; }
            set { this._tooltipText = value; }
        }
        public bool Checked
        {
            get { return _checked; }
            set { this._checked = value; }
        }
        public Image CheckedImage
        {
            get { return _checkedImage; }
            set { this._checkedImage = value; }
        }
        public Image UncheckedImage
        {
            get { return _uncheckedImage; }
            set { this._uncheckedImage = value; }
        }
        public bool Autocheck
        {
            get { return _autocheck; }
            set { _autocheck = value; }
        }

        /// <summary>
        /// Disposes both images; the control calls this for each item when it is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_uncheckedImage != null)
            {
                _uncheckedImage.Dispose();
            }

            if (_checkedImage != null)
            {
                _checkedImage.Dispose();
            }
        }
    }
    /// <summary>
    /// Carries the affected item itself, so handlers can read or change its properties directly.
    /// </summary>
    public class RibbonItemEventArgs : EventArgs
    {
        RibbonItem _item;

        public RibbonItemEventArgs(RibbonItem item)
        {
            _item = item;
        }

        public RibbonItem Item
        {
            get
            {
                return _item;
            }
        }
    }
}
