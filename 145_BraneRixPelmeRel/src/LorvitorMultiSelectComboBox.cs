// Written from its callers: StudyOverviewPanel's settings menus. A
// LorvitorComboBox whose list items are toggled on and off: a pick flips the item's check and raises
// ComboBoxItemClickedChanged with the item and its new state; the closed box shows Icon (ClickIcon while
// open) in its HeaderWidth.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class LorvitorMultiSelectComboBox : LorvitorComboBox
    {
        /// <summary>An item of the list that only divides groups; it can't be picked.</summary>
        private sealed class DividerLine { public override string ToString() { return string.Empty; } }

        /// <summary>
        /// Checked state is kept by label text. Items with the same ToString share one state, and a
        /// label can be activated before any matching item exists.
        /// </summary>
        private readonly HashSet<string> _active = new HashSet<string>();
        /// <summary>
        /// True between OnDropDown and OnDropDownClosed. OnPaint uses it to pick ClickIcon over
        /// Icon.
        /// </summary>
        private bool _open;

        public event EventHandler<ComboBoxItemClickedArgs> ComboBoxItemClickedChanged;

        public LorvitorMultiSelectComboBox() { BackColor = Color.White; }

        public int HeaderWidth { get; set; }
        public Image Icon { get; set; }
        public Image ClickIcon { get; set; }

        /// <summary>
        /// Adding a label twice or removing an absent one does nothing beyond a repaint.
        /// </summary>
        public void ActivateItem(string label) { _active.Add(label); Invalidate(); }
        public void DeactivateItem(string label) { _active.Remove(label); Invalidate(); }
        public bool IsActive(object item) { return item != null && _active.Contains(item.ToString()); }
        public void AddDividerLine() { Items.Add(new DividerLine()); }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            var item = SelectedItem;
            // The selection is cleared at once, so the box holds no selected item between picks.
            SelectedIndex = -1;
            // A divider or an empty commit changes no state and raises no event.
            if (item == null || item is DividerLine) return;
            // Example: picking unchecked "A" adds "A" and raises Checked = true. Picking it again
            // removes it and raises false.
            var check = !IsActive(item);
            if (check) ActivateItem(item.ToString()); else DeactivateItem(item.ToString());
            ComboBoxItemClickedChanged?.Invoke(this, new ComboBoxItemClickedArgs { Item = item, Checked = check });
        }

        protected override void OnDropDown(EventArgs e) { _open = true; base.OnDropDown(e); }
        protected override void OnDropDownClosed(EventArgs e) { _open = false; base.OnDropDownClosed(e); }

        protected override void OnPaint(PaintEventArgs p)
        {
            DrawBorder(p.Graphics);
            DrawBackground(p.Graphics);
            // ClickIcon is used only while the list is open and it is set. Otherwise Icon is used,
            // and nothing is drawn if Icon is null.
            var icon = _open && ClickIcon != null ? ClickIcon : Icon;
            // Drawn 4 pixels from the left at its own size, centred vertically.
            if (icon != null) p.Graphics.DrawImage(icon, 4, (Height - icon.Height) / 2, icon.Width, icon.Height);
            // DrawChevron gets HeaderWidth when it is positive, otherwise the full Width.
            DrawChevron(p.Graphics, HeaderWidth > 0 ? HeaderWidth : Width);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 has no item to draw.
            if (e.Index < 0) return;
            var item = Items[e.Index];
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            if (item is DividerLine)
            {
                // A divider is a light grey line through the middle of its row, inset 2 pixels on
                // each side.
                e.Graphics.DrawLine(Pens.LightGray, e.Bounds.Left + 2, e.Bounds.Top + e.Bounds.Height / 2, e.Bounds.Right - 2, e.Bounds.Top + e.Bounds.Height / 2);
                return;
            }
            // Active items get a check mark and a space. Inactive ones get four spaces, so their
            // texts start at roughly the same place.
            var text = (IsActive(item) ? "\u2713 " : "    ") + item;
            TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }
}
