/*
 * A movable, resizable note that grows with its text, built around a borderless multiline TextBox.
 * Painting and hit testing are done by StickyNoteVm instances built fresh from the current size.
 * On each keystroke, a hidden shadow TextBox predicts the text after the key, that text is
 * measured, and UpdateSize grows the control. Dragging the body moves the note inside its parent,
 * and dragging an edge resizes it; a drag resize is kept in UserChangedSize so later typing keeps
 * that width. When the text box loses focus, the control raises GoingAway and then disposes
 * itself, so GoingAway handlers can still read Content.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
	public class PostitNoteControl : UserControl
	{
		/// <summary>
		/// Floors applied by UpdateSize to both text growth and drag resizing.
		/// </summary>
		private const int _minimumHeight = 160;
		private const int _minimumWidth = 160;

		private int _minWidth;
		/// <summary>
		/// Never added to Controls; it models the edit, because KeyPress fires before the real
		/// TextBox has applied the character.
		/// </summary>
		private TextBox _shadowTextBox;
		private Point _dragStartPos;
		private Rectangle _dragStartBounds;
		private DragHitTest _dragHitTest;
		/// <summary>
		/// Set while hovering; the drag branch of OnMouseMove switches on this value, not on
		/// _dragHitTest.
		/// </summary>
		private DragHitTest _mouseHitTest;
		/// <summary>
		/// Size.Empty until a drag resize or the setter assigns it; once set, text growth keeps
		/// this width and never goes below this height.
		/// </summary>
		private Size _userChangedSize;
		private TextBox _textBox;
		private Color _backColor;
		private Color _borderColor;

		/// <summary>
		/// Stops the text box from redrawing while the size changes; UpdateSize unlocks it by
		/// passing zero.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool LockWindowUpdate(IntPtr hWndLock);

		public event EventHandler GoingAway;

		public PostitNoteControl(string text, Color backColor, Color borderColor)
		{
			InitializeComponent();

			_backColor = backColor;
			_borderColor = borderColor;
			_textBox.BackColor = backColor;
			
			_minWidth = Width;
			
			SetStyle(ControlStyles.ResizeRedraw, true);
            // With Opaque set, no background is painted, so OnPaint through StickyNoteVm.Render
            // must cover the whole client area.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			DoubleBuffered = true;

			_shadowTextBox = new TextBox();
			_shadowTextBox.AcceptsTab = true;
			_textBox.KeyPress += TextBoxKeyPress;
			_textBox.KeyDown += OnTextBoxKeyDown;
			_textBox.Text = text;
			_textBox.LostFocus += OnTextBoxLostFocus;
			
			// Gives the text box its own copy of the shared note font.
			_textBox.Font = (Font)StickyNoteVm.NoteFont.Clone();

			var vm = new StickyNoteVm(new Rectangle(0, 0, Width, Height), false);
			// Places the text box at the content area StickyNoteVm computes for the starting size.
			_textBox.Bounds = vm.ContentBounds;
			_textBox.Width -= 2;
		}

		public string Content
		{
			get
			{
				return _textBox.Text;
			}
		}
		protected override void OnGotFocus(EventArgs e)
		{
			_textBox.Focus();
		}

        private void OnTextBoxLostFocus(object sender, EventArgs e)
		{
			if (GoingAway != null)
			{
				GoingAway(this, EventArgs.Empty);
			}

			Dispose();
		}

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			// The single & evaluates both operands, which gives the same result as && here;
			// suppressing the key stops the TextBox from handling it again.
			if (e.Control & e.KeyCode == Keys.A)
			{
				_textBox.SelectAll();
				e.SuppressKeyPress = true;
				e.Handled = true;
			}

			if (e.Control & e.KeyCode == Keys.V)
			{
				_textBox.Paste();
				e.SuppressKeyPress = true;
				e.Handled = true;
			}

			if (e.KeyCode == Keys.Escape)
			{
				// Releasing capture ends a drag, because OnMouseMove then takes the hover path.
				Capture = false;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Resetting this makes the next OnMouseMove set the cursor again, even over the same
			// region.
			_mouseHitTest = DragHitTest.None;
			Refresh();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			_textBox.Visible = true;
			base.OnMouseDoubleClick(e);
		}

		void TextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			_shadowTextBox.Text = _textBox.Text;
			_shadowTextBox.SelectionStart = _textBox.SelectionStart;
			_shadowTextBox.SelectionLength = _textBox.SelectionLength;

			string key = e.KeyChar.ToString();
			// Backspace (char 8) becomes an empty replacement of the current selection.
			if (e.KeyChar == (char)8)
			{
				key = "";
			}
			// Example: text "ab" with the caret at 2 and key 'c' gives the shadow text "abc".
			_shadowTextBox.SelectedText = key;
			UpdateTextSize();
		}

		public Size UserChangedSize
		{
			get
			{
				return _userChangedSize;
			}

			set
			{
				_userChangedSize = value;
			}
		}

		private void UpdateTextSize()
		{
			Size sz = _textBox.Size;
			if (_userChangedSize != Size.Empty)
			{
				// Subtracts the gap between the control and the text box; for example, user width
				// 300, control width 300 and text box width 298 give 298.
				sz.Width = _userChangedSize.Width - Math.Abs(_textBox.Width - Width);
			}
			else
			{
				sz.Width = 400;
			}

		    // Leaves the height unbounded so WordBreak wraps at the chosen width and the measured
		    // height covers every line.
		    sz.Height = int.MaxValue;
			Size newSz = TextRenderer.MeasureText(_shadowTextBox.Text + " ",
				_textBox.Font,
				sz,
				TextFormatFlags.ExpandTabs | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);

			// The control changes by the same amounts the text box needs, which keeps the margins
			// around it. Example: text box height 280, measured height 310 and control height 322
			// give 352.
			int heightDiff = newSz.Height - _textBox.Height;
			int widthDiff = newSz.Width - _textBox.Width;
			int width = Width + widthDiff;
			int height = Height + heightDiff;
			UpdateSize(new Size(width, height), false);
		}

		private void UpdateSize(Size newSize, bool reasonUserDrag)
		{
			newSize.Height = Math.Max(_minimumHeight, newSize.Height);
			newSize.Width = Math.Max(_minimumWidth, newSize.Width);

			if (!reasonUserDrag)
			{
				// When text grows, the width is capped at 400 while the height is still at the
				// minimum and no user width of 400 or more is set; an empty size has width 0.
				if ((_userChangedSize.Width < 400) && (newSize.Height <= _minimumHeight))
				{
					newSize.Width = Math.Min(400, newSize.Width);
				}
			}

			if ((_userChangedSize != Size.Empty) && !reasonUserDrag)
			{
				// A size set by the user wins over text growth: the width is fixed, and the height
				// never falls below the user's height.
				newSize.Width = _userChangedSize.Width;
				newSize.Height = Math.Max(newSize.Height, _userChangedSize.Height);
			}

            LockWindowUpdate(_textBox.Handle);

			var vm = new StickyNoteVm(new Rectangle(0, 0, newSize.Width, newSize.Height), false);
			vm.UpdateSize(_textBox.Text);

			// The TextBox calculated size should match the size of the entire control
			var textBoxSize = new Size(vm.Width, vm.Height);
			// These checks can only enlarge newSize to the size StickyNoteVm needs for the text.
			if (textBoxSize.Width > newSize.Width)
			{
				newSize.Width = textBoxSize.Width;
			}

			if (textBoxSize.Height > newSize.Height)
			{
				newSize.Height = textBoxSize.Height;
			}

			// The text box is anchored on all four sides, so it resizes with the control.
			Size = newSize;

            LockWindowUpdate((IntPtr)0);

			Invalidate();
			Update();

			if (reasonUserDrag)
			{
				// Only drag resizes are remembered, so that typing afterwards respects them.
				_userChangedSize = Size;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			var vm = new StickyNoteVm(ClientRectangle, false);
			_dragStartBounds = Bounds;
			_dragStartPos = new Point(e.X, e.Y);
			_dragHitTest = vm.HitTest(_dragStartPos);

			// The start point is stored in screen coordinates so the deltas stay correct while the
			// control itself moves.
			_dragStartPos = PointToScreen(_dragStartPos);
			if (_dragHitTest == DragHitTest.InContent)
			{
				Capture = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			var currentPt = new Point(e.X, e.Y);
			DragHitTest newHitTest;

			var vm = new StickyNoteVm(ClientRectangle, false);
			// Hover path: it acts only when the region under the pointer changes.
			if (!Capture)
			{
				newHitTest = vm.HitTest(currentPt);
				if (newHitTest == _mouseHitTest)
				{
					return;
				}

				_mouseHitTest = newHitTest;
				Update();
				Invalidate();

				switch (_mouseHitTest)
				{
					case DragHitTest.InTitleBar:
						return;

					case DragHitTest.InContent:
					case DragHitTest.InText:
					case DragHitTest.None:
						Cursor = Cursors.Arrow;
						return;

					case DragHitTest.InResizeSE:
						Cursor = Cursors.SizeNWSE;
						break;

					case DragHitTest.InResizeN:
					case DragHitTest.InResizeS:
						Cursor = Cursors.SizeNS;
						break;

					case DragHitTest.InResizeW:
					case DragHitTest.InResizeE:
						Cursor = Cursors.SizeWE;
						break;
				}

				return;
			}

			currentPt = PointToScreen(currentPt);
			int deltaX = currentPt.X - _dragStartPos.X;
			int deltaY = currentPt.Y - _dragStartPos.Y;

			switch (_mouseHitTest)
			{
				case DragHitTest.InContent:
				{
					// Keeps X at 3 or more and Y at 20 or more, then pulls the note back inside
					// the parent. Example: parent width 500, width 323 and proposed X 250 give
					// 177.
					var newPt = new Point(Math.Max(3, _dragStartBounds.X + deltaX), Math.Max(20, _dragStartBounds.Y + deltaY));
					if (newPt.X + Width > Parent.Width)
					{
						newPt.X = Parent.Width - Width;
					}
					if (newPt.Y + Height > Parent.Height)
					{
						newPt.Y = Parent.Height - Height;
					}
					Location = newPt;
				break;
				}
				case DragHitTest.InResizeSE:
				{
					var newSz = new Size(_dragStartBounds.Width + deltaX, _dragStartBounds.Height + deltaY);
					UpdateSize(newSz, true);
				break;
				}
				case DragHitTest.InResizeS:
				{
					var newSz = new Size(_dragStartBounds.Width, _dragStartBounds.Height + deltaY);
					UpdateSize(newSz, true);
				break;
				}
				case DragHitTest.InResizeN:
				{
					// Dragging up (negative deltaY) makes the note taller. Top moves only if
					// UpdateSize kept exactly the requested height, so the bottom edge stays put.
					// Example: top 100, height 300 and deltaY -20 give height 320 and top 80.
					var newSz = new Size(_dragStartBounds.Width, _dragStartBounds.Height - deltaY);
					if (newSz != Size)
					{
						UpdateSize(newSz, true);
						if (Height == newSz.Height)
						{
							Top = _dragStartBounds.Y + deltaY;
						}
					}
				break;
				}
				case DragHitTest.InResizeW:
				{
					// Same as the north case, applied to the width and the left edge.
					var newSz = new Size(_dragStartBounds.Width - deltaX, _dragStartBounds.Height);
					if (newSz != Size)
					{
						UpdateSize(newSz, true);
						if (Width == newSz.Width)
						{
							Left = _dragStartBounds.X + deltaX;
						}
					}
					break;
				}
				case DragHitTest.InResizeE:
				{
					var newSz = new Size(_dragStartBounds.Width + deltaX, _dragStartBounds.Height);
					UpdateSize(newSz, true);
				break;
				}
				case DragHitTest.InText:
				case DragHitTest.InTitleBar:
				case DragHitTest.None:
					break;
			}

			// Repaints the parent area that the move or resize uncovered.
			Parent.Update();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var vm = new StickyNoteVm(ClientRectangle, _textBox.Focused);
			vm.Render(e.Graphics,
				_textBox.Text,
				_textBox.Bounds,
				false,
				false,
				false,
				_backColor,
				_borderColor,
                true);
		}

		private void InitializeComponent()
		{
			_textBox = new TextBox();
			SuspendLayout();
			// 
			// _textBox
			// 
			_textBox.AcceptsTab = true;
			_textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_textBox.BackColor = Color.FromArgb(255, 255, 180);
			_textBox.BorderStyle = BorderStyle.None;
			_textBox.Multiline = true;
			_textBox.TabIndex = 0;
			// 
			// PostitNoteControl
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			BackColor = Color.FromArgb(255, 255, 180);
			Size = new Size(323, 322);
			Controls.Add(_textBox);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
