/*
 * Owner-draws a tree of library sets and filters, in which each node's string Tag is resolved to a
 * BaseLibrarySet through a static IRecordingIndexer, and orders the nodes with NodeSorter. OnPaint
 * walks the nodes, and DrawTreeNode paints each node's selection fill, icon, text and any busy or
 * error marker. It then lays a translucent overlay on the node held in DragOverNode. Busy state is
 * not stored here; it is asked of IsGroupBusy subscribers on every paint. Because painting and
 * sorting both read _indexer.LibraryManager, Indexer has to be set before nodes with string tags
 * are drawn or inserted.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using Lorvitor.CommonImages;
using System.Drawing.Text;

namespace BraneRix.UI.Forms
{
    public class RecordingSetTreeView : TreeView
    {
        /// <summary>
        /// Node that gets the drag-over overlay; null when none has it.
        /// </summary>
        private TreeNode _dragOverNode;
        /// <summary>
        /// Static, so it is shared by every instance: setting Indexer on one tree changes the
        /// lookups of all of them, including the static GetGroupFromNode used by NodeSorter.
        /// </summary>
        private static IRecordingIndexer _indexer;

        /// <summary>
        /// Carries a group to IsGroupBusy handlers, which set IsBusy; the tree reads the flag back
        /// after raising the event.
        /// </summary>
        public class GroupEventArgs : EventArgs
        {
            public GroupEventArgs(BaseLibrarySet group)
            {
                Group = group;
            }

            public BaseLibrarySet Group { get; private set; }
            public bool IsBusy { get; set; }
        }

        /// <summary>
        /// Instantiates a new instance of the RecordingSetsTreeView
        /// </summary>
        public RecordingSetTreeView()
        {
            // With UserPaint, OnPaint below draws every node; the next two styles paint in one
            // double-buffered pass to reduce flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            _dragOverNode = null;
            // Nodes are ordered by NodeSorter instead of by plain text.
            TreeViewNodeSorter = new NodeSorter();
            Sorted = true;
        }


        /// <summary>
        /// Sets the RecordingIndexer to be used by this RecordingSetTreeView
        /// </summary>
        public IRecordingIndexer Indexer { set { _indexer = value; } }

        /// <summary>
        /// Raised on every paint, once for each non-root node whose tag maps to a group, so
        /// handlers run inside painting.
        /// </summary>
        public event EventHandler<GroupEventArgs> IsGroupBusy;

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Children of each root are drawn whether or not the root is expanded,
                // grandchildren only under an expanded child, and nothing deeper is drawn.
                foreach (TreeNode rootNode in this.Nodes)
                {
                    DrawTreeNode(e.Graphics, rootNode);
                    foreach (TreeNode childNode in rootNode.Nodes)
                    {
                        DrawTreeNode(e.Graphics, childNode);
                        if (childNode.IsExpanded)
                        {
                            foreach (TreeNode grandChildNode in childNode.Nodes)
                            {
                                DrawTreeNode(e.Graphics, grandChildNode);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public TreeNode DragOverNode
        {
            get
            {
                return _dragOverNode;
            }
            set
            {
                // Assigning the same node again does nothing, so repeated drag-over events cause
                // no repaint.
                if (!ReferenceEquals(_dragOverNode, value))
                {
                    if (_dragOverNode != null)
                    {
                        TreeNode temp = _dragOverNode;
                        _dragOverNode = null;
                        Rectangle r = temp.Bounds;
                        // The whole row width is invalidated, because the overlay spans the full
                        // row and not only the text.
                        r.X = 0;
                        r.Width = this.Width;
                        this.Invalidate(r);
                    }

                    _dragOverNode = value;

                    if (_dragOverNode != null)
                    {
                        Rectangle r = _dragOverNode.Bounds;
                        r.X = 0;
                        r.Width = this.Width;

                        this.Invalidate(r);
                        // Update repaints the new row at once instead of waiting for the next
                        // queued paint.
                        this.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Paints in layers: selection fill, icon, text, busy or warning marker, then the drag
        /// overlay on top of everything.
        /// </summary>
        private void DrawTreeNode(Graphics canvas, TreeNode node)
        {
            try
            {
                Rectangle bnd = node.Bounds;
                Rectangle txBnd = node.Bounds;

                Rectangle imageBounds = node.Bounds;

                bnd.X = 0;
                // The row starts at x 0 and reaches 30 pixels past the control width, so fills
                // cover the full visible row.
                bnd.Width = this.Width + 30;

                // The icon sits to the left of the text by image width plus 3; with a row height
                // of 20 its top is Y + 10 - 9 = Y + 1. Only X and Y are used, since DrawImage
                // draws at 16 by 16.
                imageBounds.X -= ImageList.ImageSize.Width + 3;
                imageBounds.Y += bnd.Height / 2 - 9;
                imageBounds.Height = 12;

                bool selected = node.IsSelected;
                // Only a tagged, unselected node gets the overlay; a selected node keeps its
                // selection fill.
                bool drawAsDragOver = (ReferenceEquals(node, this._dragOverNode) && !node.IsSelected && node.Tag != null);

                if (selected)
                {
                    Color c = SystemColors.Highlight;
                    using (Brush b = new SolidBrush(c))
                    {
                        Rectangle topRect = bnd;
                        // The row is split in halves: bottomRect keeps the upper half and is
                        // filled with Highlight, and topRect is moved down to fill the lower half
                        // with the 0.9-modified colour. At height 20 that gives 0-10 and 10-20; at
                        // height 21 the last pixel row stays unfilled.
                        topRect.Height = bnd.Height / 2;

                        Rectangle bottomRect = topRect;
                        topRect.Y += bottomRect.Height;

                        using (Brush gd = new SolidBrush(ColorHelper.ModifyBrightness(c, 0.9)))
                        {
                            canvas.FillRectangle(gd, topRect);
                        }

                        canvas.FillRectangle(b, bottomRect);
                    }
                }

                BaseLibrarySet group = GetGroupFromNode(node);
                if (group != null)
                {
                    Image icon = null;
                    // Non-root nodes prefer the group's own image; roots, or groups without an
                    // image, fall back to the ImageList entry at ImageIndex when it is in range.
                    // Nodes without a group get no icon.
                    if (node.Parent != null)
                    {
                        icon = group.Image;
                    }

                    if (icon == null)
                    {
                        if (ImageList != null)
                        {
                            if (node.ImageIndex >= 0 && node.ImageIndex < ImageList.Images.Count)
                                icon = ImageList.Images[node.ImageIndex];
                        }
                    }

                    if (icon != null)
                    {
                        canvas.DrawImage(icon, imageBounds.X, imageBounds.Y, 16, 16);
                    }
                }

                Font fnt = node.NodeFont ?? this.Font;

                // While the label is being edited, the edit box shows the text, so text and
                // markers are skipped.
                if (!node.IsEditing)
                {
                    Color fore = node.ForeColor;

                    // Colour precedence: selection white beats root grey, and an unset node colour
                    // becomes black.
                    if (node.Parent == null)
                    {
                        fore = SystemColors.GrayText;
                    }

                    if (fore.IsEmpty)
                    {
                        fore = Color.Black;
                    }

                    if (selected)
                    {
                        fore = Color.White;
                    }

                    txBnd.Y -= 1;
                    txBnd.X -= 1;

                    if (node.Parent == null)
                    {
                        // Root text is drawn 8 pixels further left and in bold.
                        txBnd.X -= 8;
                        using (Font bigFont = new Font(fnt, FontStyle.Bold))
                        {
                            var rect = txBnd;
                            // The text box runs to 2 pixels short of the right edge, and
                            // EndEllipsis cuts longer text with an ellipsis.
                            rect.Width = Width - rect.X - 2;
                            TextRenderer.DrawText(canvas, node.Text, bigFont, rect, fore, Color.Transparent, TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                        }
                    }
                    else
                    {
                        var rect = txBnd;
                        rect.Width = Width - rect.X - 2;
                        TextRenderer.DrawText(canvas, node.Text, fnt, rect, fore, Color.Transparent, TextFormatFlags.EndEllipsis | TextFormatFlags.NoClipping | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    }

                    if (node.Parent != null)
                    {
                        if (group != null)
                        {
                            bool isBusy = false;

                            // With no subscribers a group counts as not busy.
                            if (IsGroupBusy != null)
                            {
                                var args = new GroupEventArgs(group);
                                IsGroupBusy(this, args);

                                isBusy = args.IsBusy;
                            }

                            if (isBusy)
                            {
                                txBnd.X = 3;
                                // Anti-aliasing is switched on only for the asterisk and is reset
                                // to the default afterwards for the rest of the paint.
                                canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
                                canvas.DrawString("*", fnt, Brushes.Red, txBnd.X, txBnd.Y + 6);
                                canvas.TextRenderingHint = TextRenderingHint.SystemDefault;
                            }
                            else if (_indexer.LibraryManager.IsGroupInError(group, out string errorMessage))
                            {
                                node.ToolTipText = errorMessage;
                                canvas.DrawImageUnscaled(Images.Warning, new Point(6, txBnd.Y + 8));
                            }
                        }
                    }

                    if (node.Parent == null)
                    {
                        txBnd.X += 8;
                    }
                }

                if (drawAsDragOver)
                {
                    Rectangle topRect = bnd;
                    Rectangle bottomRect = topRect;
                    // Both halves get half the height; at a row height of 20, the upper 0-10 gets
                    // alpha 70 and the lower 10-20 gets alpha 90, blended over what is already
                    // drawn.
                    bottomRect.Height = topRect.Height / 2;
                    topRect.Height = bottomRect.Height;
                    bottomRect.Y += bottomRect.Height;

                    using (Brush gd = new SolidBrush(Color.FromArgb(90, SystemColors.Highlight)))
                    {
                        canvas.FillRectangle(gd, bottomRect);
                    }

                    using (Brush gd = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight)))
                    {
                        canvas.FillRectangle(gd, topRect);
                    }

                    // Drawing the outline one pixel shorter keeps its bottom edge inside the row,
                    // since DrawRectangle draws to Y + Height.
                    bnd.Height -= 1;
                    canvas.DrawRectangle(SystemPens.Highlight, bnd);
                }
            }
            catch { }
        }

        /// <summary>
        /// Empty and without a call to base, so this override raises no MouseUp event to
        /// subscribers.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
        }




        /// <summary>
        /// Only string tags are looked up, as library short names; null or other tags, such as
        /// LibrarySetFilter, give null. It is static so NodeSorter can use it.
        /// </summary>
        private static BaseLibrarySet GetGroupFromNode(TreeNode node)
        {
            if (!(node.Tag is string libShortName))
                return null;

            return _indexer.LibraryManager.GetRecordingGroup(libShortName);
        }

        public void SuspendDrawing()
        {
            SuspendControlDrawing(this);
        }

        public void ResumeDrawing()
        {
            ResumeControlDrawing(this);
        }


        /// <summary>
        /// Recurses through this control and all nested child controls; ResumeControlDrawing walks
        /// the same controls in the same order with the resume call.
        /// </summary>
        private void SuspendControlDrawing(Control control)
        {
            UI.SuspendControlPainting(control);

            foreach (Control child in control.Controls)
            {
                SuspendControlDrawing(child);
            }
        }

        private void ResumeControlDrawing(Control control)
        {
            UI.ResumeControlPainting(control);

            foreach (Control child in control.Controls)
            {
                ResumeControlDrawing(child);
            }

        }

        /// <summary>
        /// Precedence: two roots with groups compare by priority only; two other group nodes
        /// compare by priority, then by text with CompareTo; two filters compare by OrderPriority;
        /// all other pairs, including a group against a non-group, compare by case-insensitive
        /// text.
        /// </summary>
        public class NodeSorter : IComparer
        {
            public int Compare(object thisObj, object otherObj)
            {
                TreeNode treenodeX = thisObj as TreeNode;
                TreeNode treenodeY = otherObj as TreeNode;

                var groupX = GetGroupFromNode(treenodeX);
                var groupY = GetGroupFromNode(treenodeY);

                if (treenodeX != null && treenodeX.Parent == null && groupY != null && groupX != null) // these nodes are root nodes
                {
                    // Equal-priority roots compare as 0 here, and their text is not consulted.
                    return groupX.CategoryTreePriority.CompareTo(groupY.CategoryTreePriority);
                }

                if (groupX != null && groupY != null) // these nodes are recording sets
                {
                    var v = groupX.CategoryTreePriority.CompareTo(groupY.CategoryTreePriority);
                    // For example, priorities 1 and 2 give -1 whatever the text; at equal
                    // priority, "Alpha" and "beta" fall through to a case-sensitive string
                    // CompareTo.
                    if (v == 0)
                        return treenodeX.Text.CompareTo(treenodeY.Text);
                    return v;
                }

                // default sorting
                if (treenodeX.Tag is LibrarySetFilter filterX && treenodeY.Tag is LibrarySetFilter filterY)
                    return filterX.OrderPriority.CompareTo(filterY.OrderPriority);
                return string.Compare(treenodeX.Text, treenodeY.Text, true);
            }
        }
    }
}
