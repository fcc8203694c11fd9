/*
 * Shows an "add views" label beside a 16-pixel icon at the right edge. Clicking the icon opens a
 * context menu of the application's enabled tool views, sorted by name, and picking one adds a new
 * clone of that view to the given signal sheet through the workspace. Pointer tracking decides
 * whether the pointer is over the icon area. That drives the highlighted image, the label colour
 * and whether a click opens the menu at all. The label's size and visibility set the control's
 * width.
 */
namespace BraneRix.SignalSheets.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.Windows.Forms;

    using Lorvitor.CommonImages;
    using Lorvitor.CommonStrings;
    using Lorvitor.ApplicationModel;
    using Lorvitor.ComponentModel;

    public sealed class AddViewsControl : Control
    {
        private readonly Label m_label;
        /// <summary>
        /// True while the pointer is inside the 16-by-26 icon rectangle at the right edge. It is
        /// changed only through MouseOver.
        /// </summary>
        private bool m_mouseOver;
        private readonly IWorkspace m_workspace;
        private readonly ISignalSheet m_signalSheet;

        public AddViewsControl(ISignalSheet signalSheet, IWorkspace workspace)
        {
            m_workspace = workspace;
            m_signalSheet = signalSheet;

            DoubleBuffered = true;

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Width = 16;
            Height = 26;
            Cursor = Cursors.Arrow;

            m_label = new Label();
            // Subscribed before the text, font and AutoSize are set, so the resizes they cause
            // widen this control through UpdateWidth.
            m_label.SizeChanged += OnLabelSizeChanged;
            m_label.Visible = true;
            m_label.Text = Strings.AddViews;
            m_label.Font = new Font("Tahoma", 8f);
            m_label.AutoSize = true;
            m_label.ForeColor = SystemColors.GrayText;
            m_label.Parent = this;
            // Placed 6 pixels down inside the 26-pixel-high control, with the icon drawn to its
            // right.
            m_label.Location = new Point(0, 6);

            // The menu starts empty and OnMouseDown fills it each time it opens.
            var menu = new ContextMenuStrip();
            ContextMenuStrip = menu;
            ContextMenuStrip.ItemClicked += OnMenuItemClicked;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Presses outside the icon area, including on the label, are ignored.
            if (!m_mouseOver)
            {
                return;
            }

            // SortedList keeps the items ordered by view name. Its Add throws on a duplicate key,
            // so the names of enabled views are expected to be distinct.
            var items = new SortedList<string, ToolStripMenuItem>();

            foreach (IToolViewPlugin view in m_workspace.Application.ToolViews.Where(v => v.Licensing != LicensingStatus.Disabled))
            {
                var item = new ToolStripMenuItem(view.Name) { Tag = view };
                items.Add(view.Name, item);
            }

            // The menu is rebuilt on every press, so it reflects the views' current licensing
            // state.
            ContextMenuStrip.Items.Clear();

            foreach (var kvp in items)
            {
                ContextMenuStrip.Items.Add(kvp.Value);
            }

            // Opens at the icon's top-left corner, converted to screen coordinates.
            ContextMenuStrip.Show(PointToScreen(new Point(Width - 16, 0)));
        }

        private void OnMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is IToolViewPlugin view)
            {
                IToolViewPlugin[] modules = m_workspace.ToolViews.GetViews(m_signalSheet);
                // A single-instance view that is already on this sheet, matched by ID, is not
                // added again.
                if (view.SingleInstance && modules.Any(vv => vv.ID == view.ID))
                {
                    return;
                }

                // The registered plugin acts as a template and only its clone is added, so
                // repeated picks can add separate instances.
                view = view.Clone() as IToolViewPlugin;

                if (e.ClickedItem is ToolStripMenuItem menuItem)
                {
                    menuItem.Checked = !menuItem.Checked;
                }
                view.DisableStartFloating();
                // Docks the clone using the parent control's Dock value and the view's own
                // StartMaximized setting.
                m_workspace.ToolViews.AddView(m_signalSheet, view, Parent.Dock, Rectangle.Empty, view.StartMaximized, false, true, true);
            }
        }

        private void OnLabelSizeChanged(object sender, System.EventArgs e)
        {
            UpdateWidth();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Example: with Width 100, only points with X from 84 to 99 and Y from 0 to 25 count
            // as over the icon.
            MouseOver = new Rectangle(Width - 16, 0, 16, 26).Contains(new Point(e.X, e.Y));
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            MouseOver = false;
        }

        public bool MouseOver
        {
            get { return m_mouseOver; }
            set
            {
                // OnMouseMove sets this on every move, so repainting is skipped when the value has
                // not changed.
                if (m_mouseOver == value)
                {
                    return;
                }
                m_mouseOver = value;
                m_label.ForeColor = m_mouseOver ? Color.Black : SystemColors.GrayText;
                Invalidate();
                // Update paints at once rather than waiting for the next paint message, so the
                // icon swap follows the pointer.
                Update();
            }
        }

        public bool ShowLabels
        {
            get { return m_label.Visible; }
            set
            {
                if (m_label.Visible != value)
                {
                    m_label.Visible = value;
                }
                UpdateWidth();
            }
        }

        private void UpdateWidth()
        {
            // Example: a 60-pixel label gives 16 + 60 + 2 = 78. With the label hidden, only the
            // 16-pixel icon width remains.
            Width = m_label.Visible ? (16 + m_label.Width + 2) : 16;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image img = m_mouseOver ? Images.AddViews_Highlight : Images.AddViews;

            e.Graphics.DrawImage(img, new Point(Width - 16, 0));
            base.OnPaint(e);
        }
    }
}
