/*
 * An owner-drawn ListView that draws its column headers with a gradient and leaves items to
 * default drawing. On its first paint message it makes item text backgrounds transparent, applies
 * the explorer theme and turns on native double buffering. When a column is resized, it stretches
 * the last column by display order to fill the remaining width. Dragging selected items shows a
 * floating DragForm under the cursor. OnItemDrag prepares the form and the DragItemData before
 * DoDragDrop starts, and OnQueryContinueDrag moves the form and hides it on drop or cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonImages;

namespace BraneRix.UI.Forms
{
    [ToolboxBitmap(typeof(ListView))]
    public class ListViewX : ListView
    {
        /// <summary>
        /// The drag payload handed to DoDragDrop: the source list plus the items being dragged.
        /// </summary>
        public class DragItemData
        {
            #region Private Fields
            private ListViewX m_listView;
            /// <summary>
            /// Filled by GetDataForDragDrop in the order of SelectedIndices.
            /// </summary>
            private List<ListViewItem> m_dragItems;
            #endregion
            #region Public Properties
            public ListViewX ListView
            {
                get { return this.m_listView; }
            }

            public List<ListViewItem> DragItems
            {
                get { return this.m_dragItems; }
            }
            #endregion
            #region Constructor

            public DragItemData(ListViewX listView)
            {
                this.m_listView = listView;
                // Selected items
                this.m_dragItems = new List<ListViewItem>();
            }
            #endregion
        }

        private const int LVM_FIRST = 0x1000;
        private const int LVM_SETTEXTBKCOLOR = LVM_FIRST + 38;
        /// <summary>
        /// Used as the text background colour so no fill is painted behind item text.
        /// </summary>
        private const uint CLR_NONE = 0xFFFFFFFF;
        /// <summary>
        /// Guards against re-entry, because setting last.Width raises OnColumnWidthChanged again.
        /// </summary>
        bool _inColumnAutoSize;
        Controls.DragForm _dragForm;
        DragItemData _dragItems;
        /// <summary>
        /// Set after the native setup in WndProc, so that setup runs only on the first paint
        /// message this control receives.
        /// </summary>
        bool elv;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr handle, int messg,
            int wparam, int lparam);

        [DllImport("user32.dll")]
        public static extern Int32 SendMessage(
          IntPtr hwnd,
          uint msg,
          uint wParam,
          uint lParam);

        [DllImport("uxtheme", CharSet = CharSet.Unicode)]
        public extern static Int32 SetWindowTheme(IntPtr hWnd,
          String textSubAppName, String textSubIdList);

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            if (!_inColumnAutoSize &&
                AutoSizeLastColumn &&
                View == View.Details && Columns.Count > 0)
            {
                try
                {
                    _inColumnAutoSize = true;
                    ColumnHeader last = null;
                    // Picks the column shown rightmost, not the last in Columns. With A, B and C
                    // at display indices 0, 2 and 1, B is chosen.
                    foreach (ColumnHeader col in Columns)
                    {
                        if (last == null) last = col;
                        else if (col.DisplayIndex > last.DisplayIndex)
                            last = col;
                    }
                    // When the user resized the last column itself, its new width is kept.
                    if (last != null && Columns[e.ColumnIndex] != last)
                    {
                        // Width -2 makes the list view size the column to fill the remaining
                        // client width. Right-aligned last columns are left unchanged.
                        if (last.TextAlign != HorizontalAlignment.Right)
                            last.Width = -2;
                    }
                }
                finally
                {
                    // Cleared in finally so a failed width change cannot leave auto-sizing
                    // disabled.
                    _inColumnAutoSize = false;
                }
            }
        }

        public bool AutoSizeLastColumn { get; set; } = true;

        public ListViewX()
        {
            // Owner drawing is needed for OnDrawColumnHeader to be called. Items and subitems
            // still use default drawing.
            OwnerDraw = true;
        }

        protected override void WndProc(ref Message m)
        {
            // 0xF is WM_PAINT, where the handle is known to exist.
            if (m.Msg == 0xF && !elv)
            {
                SendMessage(Handle, LVM_SETTEXTBKCOLOR, 0, CLR_NONE);
                try
                {
                    // Any failure applying the theme is ignored and the list keeps its default
                    // look.
                    SetWindowTheme(Handle, "explorer", null);
                }
                catch { }

                // Enable double buffering
                try
                {
                    const int LVM_FIRST = 0x1000;
                    const int LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54; //0x1036
                    const int LVS_EX_DOUBLEBUFFER = 0x00010000;
                    // LVS_EX_DOUBLEBUFFER is passed as both mask and value, so only that extended
                    // style bit is turned on.
                    SendMessage(Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, LVS_EX_DOUBLEBUFFER, 0x00010000);
                }
                catch { }
                elv = true;
            }
            base.WndProc(ref m);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Items keep the system look; only headers are custom drawn.
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }


        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            Rectangle r = e.Bounds;
            Rectangle r2 = e.Bounds;
            r.Inflate(-1, -1);

            if (e.ColumnIndex == 0)
            {
                // The first column's background is widened past the control width, so its fill
                // reaches into header space to the right of the columns.
                r2.Width = this.Width + 100;
            }
            TextFormatFlags flags;

            // Zero-width columns are skipped because LinearGradientBrush throws on an empty
            // rectangle.
            if (e.Bounds.Width > 0)
            {
                using (LinearGradientBrush gb = new LinearGradientBrush(e.Bounds, Color.Transparent, Color.LightGray, 90, false))
                {
                    // At an angle of 90 the gradient runs top to bottom, with LightGray peaking at
                    // the vertical middle of the header.
                    gb.SetSigmaBellShape(0.5f, 0.3f);
                    // White goes underneath because the gradient starts from Transparent.
                    e.Graphics.FillRectangle(Brushes.White, r2);
                    e.Graphics.FillRectangle(gb, r2);
                }
            }

            e.Graphics.DrawLine(Pens.LightGray, e.Bounds.Left, e.Bounds.Bottom - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
            flags = TextFormatFlags.NoClipping | TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
            e.DrawText(flags);
            e.Graphics.DrawLine(Pens.LightGray, e.Bounds.Left - 1, e.Bounds.Top, e.Bounds.Left - 1, e.Bounds.Bottom + 500);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The drag form is owned by this list and released only on explicit disposal.
            if (_dragForm != null & disposing)
            {
                _dragForm.Dispose();
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {

            // One DragForm is created lazily and reused for every later drag.
            if (_dragForm == null)
            {
                _dragForm = new Controls.DragForm();
            }
            // The form is centred on the cursor. At cursor (500,300) its location is (476,276) and
            // both stored offsets are 24.
            _dragForm.Size = new Size(48, 48);
            // Set start position of _dragForm to an approximate location under mouse cursor 
            _dragForm.Location = new Point(
                Cursor.Position.X - (_dragForm.Size.Width / 2),
                Cursor.Position.Y - (_dragForm.Size.Height / 2));

            // Calculate cursor X,Y difference used in OnQueryContinueDrag() method 
            _dragForm.CursorXDifference =
                 Cursor.Position.X - _dragForm.Location.X;
            _dragForm.CursorYDifference =
                Cursor.Position.Y - _dragForm.Location.Y;
            _dragForm.ShowForm();

            // Method call, used to get the source data and object 
            _dragItems = GetDataForDragDrop();

            // Two below parameter is passed
            // dragItems, a reference to a data object containing the data to be
            // dragged. This parameter cannot be a null reference (Nothing in Visual Basic).
            // allowedEffects, specifying the type of drag-and-drop operations allowed by the operation.
            this.DoDragDrop(_dragItems,
                 DragDropEffects.Copy |
                 DragDropEffects.Move |
                 DragDropEffects.Link);
        }

        ///
        /// <Overview>
        /// Populate DragItemData class and return back to caller. 
        /// </Overview>
        /// <Returns>
        /// DragItemData object
        /// </Returns>
        ///

        private DragItemData GetDataForDragDrop()
        {
            // Create container object
            DragItemData dragItem = new DragItemData(this);

            // Add selected item in container object

            //Get collection of selected items from Control object
            foreach (int iSelectedIndex in this.SelectedIndices)
            {
                // SelectedIndices index into Items, so the dragged list follows selection order.
                dragItem.DragItems.Add(this.Items[iSelectedIndex]);
            }
            return dragItem;
        }


        /// <summary>
        /// Raised repeatedly while DoDragDrop runs. It does nothing if no drag form was ever
        /// created.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            // Set the location of DragForm
            if (_dragForm == null)
            {
                return;
            }

            if (e.Action == DragAction.Cancel || e.Action == DragAction.Drop)
            {
                // Clearing _dragItems ends the drag, so a later query cannot reuse stale items.
                _dragForm.Hide();
                _dragItems = null;
            }
            else
            {
                // The stored offsets keep the form at the same position relative to the cursor as
                // when the drag began.
                _dragForm.Location = new Point(Cursor.Position.X - _dragForm.CursorXDifference,
                    Cursor.Position.Y - _dragForm.CursorYDifference);


                if (_dragItems != null)
                {
                    // One picture is used for a multi-item drag and another for a single item.
                    if (_dragItems.DragItems.Count > 1)
                    {
                        _dragForm.SetBitmap(new Bitmap(Images.ItemDragPicture), 160);
                    }
                    else
                    {
                        _dragForm.SetBitmap(new Bitmap(Images.DragImageSingle), 160);
                    }
                }
            }

            // Lets the base class raise QueryContinueDrag for any subscribers.
            base.OnQueryContinueDrag(e);

        }

    }

}
