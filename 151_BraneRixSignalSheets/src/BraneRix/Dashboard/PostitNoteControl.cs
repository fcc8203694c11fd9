/*
 * Shows a yellow sticky-note user control whose multiline text box grows the note as the user
 * types, and whose title and edges can be dragged to move or resize it. Each key press is replayed
 * into an off-screen copy of the text box so the new text can be measured before the real box
 * changes. UpdateTextSize turns that measurement into a target size, and UpdateSize clamps and
 * applies it. Mouse handling hit-tests against a StickyNote built over the client area. Hovering
 * only changes the cursor, while pressing on the title captures the mouse, and later moves adjust
 * Location or Size from the press point kept in screen coordinates.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;

namespace BraneRix.Dashboard
{
    public class PostitNoteControl : UserControl
    {
        /// <summary>
        /// Never added to Controls; it only holds the text as it will read after the pending
        /// keystroke, for measuring.
        /// </summary>
        private TxTextBox _shadowTextBox;
        /// <summary>
        /// Press point in screen coordinates, so deltas stay valid while the control itself moves
        /// under the mouse.
        /// </summary>
        private Point _dragStartPos;
        private Rectangle _dragStartBounds;
        /// <summary>
        /// Hit-test result at mouse press; only a title hit starts capture.
        /// </summary>
        private DragHitTest _dragHitTest;
        /// <summary>
        /// Last hover hit-test result; the captured branch of OnMouseMove also picks its action
        /// from this value.
        /// </summary>
        private DragHitTest _mouseHitTest;
        /// <summary>
        /// Stays Size.Empty until the user resizes by dragging; after that UpdateSize keeps that
        /// width and uses that height as a floor.
        /// </summary>
        private Size _userChangedSize;
        private ISignalSheet _sheet;
        private IContainer components;
        private TxTextBox _textBox;

        #region External_OS_Calls

        /// <summary>
        /// Win32 call that stops a window from redrawing while it is locked; passing IntPtr.Zero
        /// unlocks it, and only one window can be locked at a time.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        #endregion

        public PostitNoteControl(ISignalSheet sheet)
        {
            _sheet = sheet;

            InitializeComponent();

            // Opaque and AllPaintingInWmPaint skip the separate background erase, and ResizeRedraw
            // repaints the whole control on every size change instead of only the uncovered strip.
            this.SetStyle(ControlStyles.ResizeRedraw, true); //!!!!Imp
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.DoubleBuffered = true;

            _shadowTextBox = new TxTextBox();
            _shadowTextBox.AcceptsTab = true;

            // KeyPress fires before the character reaches the text box, which lets TextBoxKeyPress
            // measure the result ahead of the change.
            _textBox.KeyPress += new KeyPressEventHandler(TextBoxKeyPress);
            _textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);

            _textBox.LostFocus += new EventHandler(OnTextBoxLostFocus);
        }

        public void SetSignalSheet(ISignalSheet singalSheet)
        {
            _sheet = singalSheet;
        }

        private void OnTextBoxLostFocus(object sender, EventArgs e)
        {
            // Hides the editor when focus leaves it; a double-click on the note shows it again.
            _textBox.Visible = false;
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                _textBox.SelectAll();
                // SuppressKeyPress also stops the KeyPress event, so TextBoxKeyPress does not run
                // and the note is not re-measured for these shortcuts.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            if (e.Control && e.KeyCode == Keys.V)
            {
                _textBox.Paste();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            // Releasing capture ends a title drag, because OnMouseMove only moves the note while
            // Capture is set.
            if (e.KeyCode == Keys.Escape)
                Capture = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Forgets the hover hit so the next move sets the cursor again; Refresh repaints at
            // once.
            _mouseHitTest = DragHitTest.None;
            Refresh();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            _textBox.Visible = true;
            base.OnMouseDoubleClick(e);
        }

        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Copies the text and selection, then replaces the selection with the typed character,
            // giving the text as it will read after this key. For example, "ab" with "b" selected
            // and key 'c' gives "ac".
            _shadowTextBox.Text = _textBox.Text;
            _shadowTextBox.SelectionStart = _textBox.SelectionStart;
            _shadowTextBox.SelectionLength = _textBox.SelectionLength;
            string s = e.KeyChar.ToString();
            // Backspace (0x08) is applied as an empty replacement, which removes the selected
            // text; with nothing selected the copy is left unchanged.
            if (e.KeyChar == 0x08)
                s = String.Empty;
            _shadowTextBox.SelectedText = s;

            UpdateTextSize();
        }

        protected override void OnLoad(EventArgs e)
        {
            // At load the shadow box is still empty, so the note is sized from an empty
            // measurement and UpdateSize applies its 160-pixel floor.
            UpdateTextSize();
        }

        private void UpdateTextSize()
        {
            Size s = _textBox.Size;

            // The measuring width is the user's note width minus the margin between note and text
            // box. A note of 323 and a box of 296 give a margin of 27, so a user width of 500
            // measures at 473. Without a user size the text wraps at 400.
            if (_userChangedSize != Size.Empty)
            {
                s.Width = _userChangedSize.Width - Math.Abs(_textBox.Width - Width);
            }
            else
            {
                s.Width = 400;
            }

            Size ts = TextRenderer.MeasureText(_shadowTextBox.Text,
                _textBox.Font, s, TextFormatFlags.TextBoxControl);
            // The note changes by exactly the gap between the measured text and the current box,
            // because the anchored box keeps a fixed margin. With box height 284, measured 300 and
            // note 322, the new height is 338.
            int hDiff = ts.Height - _textBox.Height;
            int wDiff = ts.Width - _textBox.Width;
            int width = this.Width + wDiff;
            int height = Height + hDiff;
            UpdateSize(new Size(width, height), false);
        }

        private void UpdateSize(Size newSize, bool reasonUserDrag)
        {
            // A minimum of 160 in both directions applies to every resize, whether dragged or not.
            newSize.Height = Math.Max(160, newSize.Height);
            newSize.Width = Math.Max(160, newSize.Width);
            if (!reasonUserDrag)
            {
                // For automatic growth the width is capped at 400 unless the user dragged it wider
                // than that. An empty user size has width 0, so the cap applies.
                if (_userChangedSize.Width < 400)
                    newSize.Width = Math.Min(400, newSize.Width);
            }

            // Once the user has resized, automatic updates keep the user's width and only let the
            // height grow past the user's height.
            if (_userChangedSize != Size.Empty && !reasonUserDrag)
            {
                newSize.Width = _userChangedSize.Width;
                newSize.Height = Math.Max(newSize.Height, _userChangedSize.Height);
            }

            // Locks the text box window so it doesn't redraw at intermediate anchored sizes;
            // Invalidate followed by Update then repaints the note immediately.
            LockWindowUpdate(_textBox.Handle);
            Size = newSize;
            LockWindowUpdate(IntPtr.Zero);
            Invalidate();
            Update();
            // Stores the clamped size the drag produced, so a drag to 100 wide stores 160.
            if (reasonUserDrag)
                _userChangedSize = this.Size;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The hit-test works in client coordinates, so the start point is converted to screen
            // coordinates only afterwards.
            StickyNote nn = new StickyNote(ClientRectangle, true);
            _dragStartBounds = this.Bounds;
            _dragStartPos = new Point(e.X, e.Y);
            _dragHitTest = nn.HitTest(_dragStartPos);

            _dragStartPos = PointToScreen(_dragStartPos);
            if (_dragHitTest == DragHitTest.StickTitle)
            {
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            StickyNote nn = new StickyNote(ClientRectangle, true);
            Point pt = new Point(e.X, e.Y);
            // Without capture the move is a hover, and the cursor and repaint change only when the
            // hit region changes.
            if (!Capture)
            {
                DragHitTest ddd = nn.HitTest(pt);
                if (ddd != _mouseHitTest)
                {
                    _mouseHitTest = ddd;
                    Update();
                    Invalidate();

                    switch (_mouseHitTest)
                    {
                        case DragHitTest.None:
                        case DragHitTest.StickTitle:
                        case DragHitTest.StickBody:
                            Cursor = Cursors.Arrow;
                            break;
                        case DragHitTest.StickResizeDiag:
                            Cursor = Cursors.SizeNWSE;
                            break;
                        case DragHitTest.StickResizeBot:
                        case DragHitTest.StickResizeTop:
                            Cursor = Cursors.SizeNS;
                            break;

                        case DragHitTest.StickResizeLeft:
                        case DragHitTest.StickResizeRight:
                            Cursor = Cursors.SizeWE;
                            break;
                    }
                }
            }
            else
            {
                // Screen coordinates are used because moving or resizing the control shifts its
                // client origin under the mouse.
                pt = PointToScreen(pt);
                int xDiff = pt.X - _dragStartPos.X;
                int yDiff = pt.Y - _dragStartPos.Y;

                switch (_mouseHitTest)
                {
                    case DragHitTest.StickBody:
                    case DragHitTest.StickText:
                        break;
                    case DragHitTest.StickTitle:
                        // Moves by the total screen offset since the press, so the grab point
                        // stays under the cursor.
                        Location = new Point(_dragStartBounds.X + xDiff, _dragStartBounds.Y + yDiff);
                        break;
                    case DragHitTest.StickResizeDiag:
                        {
                            Size sz = new Size(_dragStartBounds.Width + xDiff,
                                _dragStartBounds.Height + yDiff);
                            UpdateSize(sz, true);
                        }
                        break;
                    case DragHitTest.StickResizeBot:
                        {
                            Size sz = new Size(_dragStartBounds.Width,
                                _dragStartBounds.Height + yDiff);
                            UpdateSize(sz, true);
                        }
                        break;
                    case DragHitTest.StickResizeTop:
                        {
                            // Dragging up (negative yDiff) grows the height. Top follows only when
                            // UpdateSize kept the requested height, so a clamped height leaves the
                            // note in place. With start Y 100, height 300 and a drag up of 20, the
                            // result is height 320 at Top 80.
                            Size sz = new Size(_dragStartBounds.Width, _dragStartBounds.Height - yDiff);
                            if (sz != this.Size)
                            {
                                UpdateSize(sz, true);
                                if (Height == sz.Height)
                                    Top = _dragStartBounds.Y + yDiff;
                            }
                            break;
                        }
                    case DragHitTest.StickResizeLeft:
                        {
                            // Mirrors the top edge: the width grows as the pointer moves left, and
                            // Left follows only when the width was not clamped.
                            Size sz = new Size(_dragStartBounds.Width - xDiff, _dragStartBounds.Height);
                            if (sz != this.Size)
                            {
                                UpdateSize(sz, true);
                                if (Width == sz.Width)
                                    Left = _dragStartBounds.X + xDiff;
                            }
                            break;
                        }
                    case DragHitTest.StickResizeRight:
                        {
                            Size sz = new Size(_dragStartBounds.Width + xDiff,
                                _dragStartBounds.Height);
                            UpdateSize(sz, true);
                        }
                        break;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            StickyNote nn = new StickyNote(ClientRectangle, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component_Designer_generated_code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _textBox = new TxTextBox();
            SuspendLayout();
            // 
            // _textBox
            // 
            _textBox.AcceptsTab = true;
            _textBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            _textBox.BackColor = Color.FromArgb(255, 255, 180);
            _textBox.BorderStyle = BorderStyle.None;
            _textBox.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            _textBox.Location = new Point(15, 20);
            _textBox.Multiline = true;
            _textBox.Name = "_textBox";
            _textBox.Size = new Size(296, 284);
            _textBox.TabIndex = 0;
            // 
            // PostitNoteControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(255, 255, 180);
            Controls.Add(_textBox);
            Name = "PostitNoteControl";
            Size = new Size(323, 322);
            ResumeLayout(false);
            PerformLayout();
        }

        public class TxTextBox : TextBox
        {
            public TxTextBox()
                : base()
            {
            }
        }

        #endregion
    }//end class

}//end namespace
