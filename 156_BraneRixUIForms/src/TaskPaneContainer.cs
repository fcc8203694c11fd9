/*
 * Hosts a single task pane inside a painted card with a rounded border and a caption bar that
 * holds the title and optional number, collapse, info and close buttons, and lets the user
 * reorder, collapse or remove the card. The constructor parents the pane, reads the button options
 * from ITaskPaneActions when the pane implements it, and sizes the card to the pane height plus
 * the caption chrome. Later pane size changes resize the card again. All geometry is recomputed on
 * demand from ClientRectangle and the title font through a chain of bounds properties, and
 * painting and hit testing share those properties. Mouse moves record the region under the pointer
 * and presses record the pressed region; a release acts on the pressed region, while presses off
 * every button start a drag that carries this card under the "Task" format, and a drop on another
 * card shifts the dragged one a step at a time through the parent TaskListBox.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms
{
    public class TaskPaneContainer : Panel
    {
		private string _title;
		private string _id;
		private int _helpID;
		private bool _collapsed;
        private Font _titleFont;
        /// <summary>
        /// The button flags default to shown and are replaced in the constructor when the pane
        /// implements ITaskPaneActions; painting and HitTest both consult them.
        /// </summary>
        private bool _hasClose = true;
		private bool _hasNumber = true;
		private bool _hasCollapse = true;
        private bool _showSelection = true;

		/// <summary>
		/// Regions of the caption bar that HitTest can report; None means the point lies on no
		/// enabled button.
		/// </summary>
		private enum HitState
		{
			None,
			CloseBox,
			PropertiesBox,
			CollapseBox,
			NumberBox
		}

        /// <summary>
        /// The hover state comes from mouse moves and drives button highlighting; the down state is
        /// taken at press and decides the action on release.
        /// </summary>
        private HitState _mouseHoverHitState;
        private HitState _mouseDownHitState;

		/// <summary>
		/// Raised each time the card receives focus.
		/// </summary>
		public event EventHandler ControlSelected;

        private Control _taskControl;
        private Color _captionBarColor = Color.LightSteelBlue;
        private bool _hasInfo;

		/// <summary>
		/// Hook for wrapping the pane; the base returns it unchanged. It is called from this
		/// constructor, so an override runs before a derived class's constructor body has executed.
		/// </summary>
		protected virtual UserControl CreateTaskContainer(UserControl taskPane)
		{
			return taskPane;
		}

		public TaskPaneContainer(UserControl taskPane, string title, string id, Color backColor, Color captionColor, bool showSelection)
		{
			// Opaque together with AllPaintingInWmPaint skips the separate background erase, which
			// OnPaint replaces by filling BackColor itself; Selectable lets the card take focus so
			// OnKeyDown receives keys.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Opaque, true);

			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, true);
			DoubleBuffered = true;

			AllowDrop = true;

			// InitializeComponent applies resources and sets a white back color, so the color
			// arguments are assigned after it to take effect.
			InitializeComponent();
			
			BackColor = backColor;
            _captionBarColor = captionColor;
            _showSelection = showSelection;
			
			_taskControl = CreateTaskContainer(taskPane);
			_taskControl.BackColor = Color.White;

			_collapsed = false;
			_title = title;
			_id = id;

			_titleFont = new Font("Tahoma", 12);

			// Making the pane a child shows it inside the card, and the SizeChanged subscription
			// keeps the card height following the pane while expanded.
			_taskControl.Parent = this;
			_taskControl.SizeChanged += OnTaskPaneSizeChanged;

			_mouseHoverHitState = HitState.None;
            _mouseDownHitState = HitState.None;

			// Without ITaskPaneActions every flag keeps its default, so number, collapse and close
			// are shown and info stays hidden.
			ITaskPaneActions actions = _taskControl as ITaskPaneActions;
			if (actions != null)
			{
				_hasClose = actions.CanClose;
                _hasInfo = actions.HasInfo;
                _helpID = actions.HelpID;
				_hasCollapse = actions.CanCollapse;
				_hasNumber = actions.ShowNumber;
			}

			Selected = false;

			UpdateSize();
		}

        public bool Selected { get; set; }

        public Control TaskControl
		{
			get { return _taskControl; }
		}

        /// <summary>
        /// Up, Down and Delete would otherwise be handled as navigation keys and never reach
        /// OnKeyDown.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Delete:
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Delete disposes the card when its pane allows closing, or unconditionally when the pane
        /// does not implement ITaskPaneActions. Ctrl+Up and Ctrl+Down reorder the card; a Delete
        /// press still falls through to those checks, but its KeyCode cannot match Up or Down.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (_taskControl != null && _taskControl is ITaskPaneActions)
                {
                    if(((ITaskPaneActions)_taskControl).CanClose)
                        Dispose();
                }
                else
                {
                    Dispose();
                }
            }

            if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
				MoveTaskUp();
            if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
				MoveTaskDown();
        }

		/// <summary>
		/// Raises the card's child index by one, which lowers its displayed number by one, then
		/// notifies the parent, which must be a TaskListBox or the cast throws. E.g. with 5 cards,
		/// index 2 shows 3 and after the move index 3 shows 2.
		/// </summary>
		private void MoveTaskUp()
		{
			int index = Parent.Controls.IndexOf(this);
			Parent.Controls.SetChildIndex(this, index + 1);
			((TaskListBox)Parent).RaiseTaskMovesUp(this);
		}

		/// <summary>
		/// Lowers the child index by one, clamped at 0, so the card at index 0 stays in place; the
		/// parent is notified even then.
		/// </summary>
		private void MoveTaskDown()
		{
			int index = Parent.Controls.IndexOf(this);
            Parent.Controls.SetChildIndex(this, Math.Max(index - 1, 0));
			((TaskListBox)Parent).RaiseTaskMovesDown(this);
		}

        /// <summary>
        /// Listeners are notified first, then the card repaints at once.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
			if (ControlSelected != null)
	            ControlSelected(this, EventArgs.Empty);

			this.Refresh();
        }

        protected override void OnLostFocus(EventArgs e)
        {
			this.Refresh();
        }

		public Color CaptionBarColor
		{
			get { return _captionBarColor; }
			set
			{
				_captionBarColor = value;
			}
		}

        /// <summary>
        /// The title font is created by this card and is released only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _titleFont.Dispose();
            }
        }

        public string Title
        {
			get { return _title; }
			set { _title = value; }
        }

		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}

		private void OnTaskPaneSizeChanged(object sender, EventArgs e)
		{
			UpdateSize();
		}

		/// <summary>
		/// While collapsed the height is left alone; expanding reads the pane height again, so a
		/// resize made in the meantime takes effect then.
		/// </summary>
		private void UpdateSize()
		{
			if (!_collapsed)
	            Height = _taskControl.Height + BorderHeight;
		}

        /// <summary>
        /// Places the pane below the caption at a fixed offset of (10, 35) and sets its width to
        /// the inset content width minus 10; the pane keeps its own height, and the card height
        /// follows it through UpdateSize.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            Rectangle bounds = ClientRectangle;
            RectangleF contentBounds = ContentBounds;

			if (_taskControl != null)
			{
				_taskControl.Location = new Point(10, 35);
				_taskControl.Width = (int)contentBounds.Width - 10;
			}
        }

		public Control TaskPane
		{
			get { return _taskControl; }
		}

        /// <summary>
        /// Paints the background first, then the card and title, then the optional widgets so they
        /// sit over the caption fill.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
			e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

            DrawContainer(e.Graphics);
			
			if (_hasNumber)
				DrawTitleNumber(e.Graphics);

			if (_hasCollapse)
				DrawCollapseButton(e.Graphics);

			if (_hasClose)
				DrawCloseButton(e.Graphics);

            if (_hasInfo)
                DrawPropertiesButton(e.Graphics);

            e.Graphics.ResetClip();
        }

		/// <summary>
		/// Fills the rounded card white, fills the caption strip clipped to the rounded path so its
		/// top corners follow the curve, then strokes the border. The caption turns orange while an
		/// accepted drag hovers, and the border turns red when selection display is on and Selected
		/// is set.
		/// </summary>
		private void DrawContainer(Graphics graphics)
		{
			RectangleF contentBounds = ContentBounds;
			GraphicsPath path = CreateRoundRect(contentBounds);
			graphics.FillPath(Brushes.White, path);

			graphics.SmoothingMode = SmoothingMode.AntiAlias;

			RectangleF titleRect = TitleBounds;

			graphics.SetClip(path);

			Color captionBarColor = _captionBarColor;
			if (_dragOver)
				captionBarColor = Color.Orange;

			using (SolidBrush titleBackBrush = new SolidBrush(captionBarColor))
				graphics.FillRectangle(titleBackBrush, titleRect);

			graphics.ResetClip();

			Color borderColor = _captionBarColor;
            if (_showSelection && Selected)
			{
				borderColor = Color.Red;
			}

			using (Pen borderPen = new Pen(new SolidBrush(borderColor), 2))
			{
				// Inset alignment keeps the 2-pixel stroke on the inner side of the path outline.
				borderPen.Alignment = PenAlignment.Inset;
				graphics.DrawPath(borderPen, path);
			}

			graphics.SmoothingMode = SmoothingMode.None;

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;

			// The separator under the caption is drawn only while expanded.
			if (!Collapsed)
				graphics.DrawLine(Pens.WhiteSmoke, titleRect.X + 2, titleRect.Bottom + 1, titleRect.Right - 2, titleRect.Bottom+1);

			// The title starts right of the collapse triangle when either the number or the
			// collapse button is shown, because CollapseButtonBounds always sits after
			// NumberBounds whether or not the badge is drawn; otherwise it starts 4 pixels in.
			if (_hasCollapse || _hasNumber)
				titleRect.X = titleRect.X + CollapseButtonBounds.Right;
			else
				titleRect.X += 4;

			graphics.DrawString(_title, _titleFont, Brushes.Black, titleRect, format);
			graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
			
			format.Dispose();
			path.Dispose();
		}

        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPaneContainer));
			this.SuspendLayout();
			this.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
        }

		/// <summary>
		/// The displayed number is Count minus the child index, so the highest index shows 1 and
		/// index 0 shows Count; e.g. with 4 cards, the card at index 1 reads 3.
		/// </summary>
		private void DrawTitleNumber(Graphics canvas)
		{
			RectangleF numberBounds = NumberBounds;
			
			canvas.FillEllipse(Brushes.CornflowerBlue, numberBounds);

			canvas.SmoothingMode = SmoothingMode.AntiAlias;
			canvas.DrawEllipse(Pens.WhiteSmoke, numberBounds);
			canvas.SmoothingMode = SmoothingMode.None;

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
            using (Font titleNumberFont = new Font("Tahoma", 8, FontStyle.Bold))
            {
                canvas.DrawString((Parent.Controls.Count - Parent.Controls.IndexOf(this)).ToString(), titleNumberFont, Brushes.White, numberBounds, format);
            }
		}

		/// <summary>
		/// Only data offered under the "Task" format is accepted, and a card never accepts itself;
		/// acceptance sets the orange caption highlight until a drop or leave clears it.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent("Task"))
			{
				TaskPaneContainer data = drgevent.Data.GetData("Task") as TaskPaneContainer;
				if (data != this)
				{
					drgevent.Effect = DragDropEffects.Move;
					_dragOver = true;
					Refresh();
				}
			}
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
		}

		/// <summary>
		/// Steps the dragged card one position at a time until it passes this card, re-reading both
		/// indices after each step because SetChildIndex shifts the cards in between. E.g. target
		/// at 1 and dragged at 3: MoveTaskDown takes the dragged card to 2, then to 1, which pushes
		/// the target to 2 and ends the loop, so the dragged card takes the target's place. Each
		/// step raises a TaskListBox notification. A drop without a card only clears the highlight.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			TaskPaneContainer data = drgevent.Data.GetData("Task") as TaskPaneContainer;

			_dragOver = false;
			Refresh();
						
			if (data != null)
			{
				int sourceIndex = Parent.Controls.IndexOf(this);
				int targetIndex = Parent.Controls.IndexOf(data);

                if (targetIndex > sourceIndex)
                {
                    while (targetIndex > sourceIndex)
                    {
                        data.MoveTaskDown();
                        sourceIndex = Parent.Controls.IndexOf(this);
                        targetIndex = Parent.Controls.IndexOf(data);
                    }
                }
                else if(targetIndex < sourceIndex)
                {
                    while (targetIndex < sourceIndex)
                    {
                        data.MoveTaskUp();
                        sourceIndex = Parent.Controls.IndexOf(this);
                        targetIndex = Parent.Controls.IndexOf(data);
                    }
                }
            }
		}

		/// <summary>
		/// Clears the highlight when the drag leaves without dropping.
		/// </summary>
		protected override void OnDragLeave(EventArgs e)
		{
			_dragOver = false;
			Refresh();
		}

        /// <summary>
        /// MouseHoverHitState, set by the preceding mouse move, decides whether the press is on a
        /// button. Only presses off all buttons toggle collapse on a double-click or otherwise
        /// begin a drag, and DoDragDrop runs a modal drag loop that returns when the drag ends.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
			Point ptMouse = new Point(e.X, e.Y);
			MouseDownHitState = HitTest(ptMouse);

			if (MouseHoverHitState == HitState.None)
			{
				if (e.Clicks == 2)
				{
					Collapsed = !Collapsed;
					return;
				}

				Focus();
				DoDragDrop(new DataObject("Task", this), DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Acts on the region recorded at press, wherever the button is released. Close detaches
		/// the card by clearing Parent, but only after ITaskControl.Closing returns true when the
		/// pane implements that interface; the card is not disposed here.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
			switch (MouseDownHitState)
			{
				case HitState.CollapseBox:
					Collapsed = !Collapsed;
					break;

				case HitState.CloseBox:
					if (_hasClose)
					{
						if (_taskControl is ITaskControl)
						{
							if (((ITaskControl)_taskControl).Closing())
								Parent = null;
						}
						else
							Parent = null;
					}
					break;

                case HitState.PropertiesBox:
					if (_hasInfo)
					{
						AppUtilities.ShowHelp(this);
					}
					break;

			}
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
			Point ptMouse = new Point(e.X, e.Y);
			MouseHoverHitState = HitTest(ptMouse);

			base.OnMouseMove(e);
        }

		/// <summary>
		/// Checks the enabled regions in the order number, close, collapse, info and returns the
		/// first one containing the point; disabled regions are never tested, so a point over a
		/// hidden button yields None.
		/// </summary>
		private HitState HitTest(Point position)
		{
			HitState hit = HitState.None;

			if (_hasNumber)
			{
				if (NumberBounds.Contains(position))
				{
					hit = HitState.NumberBox;
				}
				else if (_hasClose)
				{
					if (CloseButtonBounds.Contains(position))
					{
						hit = HitState.CloseBox;
					}
					else if (_hasCollapse)
					{
						if (CollapseButtonBounds.Contains(position))
						{
							hit = HitState.CollapseBox;
						}
						else if (_hasInfo)
						{
							if (InfoButtonBounds.Contains(position))
							{
								hit = HitState.PropertiesBox;
							}
						}
					}
					else if (_hasInfo)
					{
						if (InfoButtonBounds.Contains(position))
						{
							hit = HitState.PropertiesBox;
						}
					}
				}
				else if (_hasCollapse)
				{
					if (CollapseButtonBounds.Contains(position))
					{
						hit = HitState.CollapseBox;
					}
					else if (_hasInfo)
					{
						if (InfoButtonBounds.Contains(position))
						{
							hit = HitState.PropertiesBox;
						}
					}
				}
				else if (_hasInfo)
				{
					if (InfoButtonBounds.Contains(position))
					{
						hit = HitState.PropertiesBox;
					}
				}
			}
			else if (_hasClose)
			{
				if (CloseButtonBounds.Contains(position))
				{
					hit = HitState.CloseBox;
				}
				else if (_hasCollapse)
				{
					if (CollapseButtonBounds.Contains(position))
					{
						hit = HitState.CollapseBox;
					}
					else if (_hasInfo)
					{
						if (InfoButtonBounds.Contains(position))
						{
							hit = HitState.PropertiesBox;
						}
					}
				}
				else if (_hasInfo)
				{
					if (InfoButtonBounds.Contains(position))
					{
						hit = HitState.PropertiesBox;
					}
				}
			}
			else if (_hasCollapse)
			{
				if (CollapseButtonBounds.Contains(position))
				{
					hit = HitState.CollapseBox;
				}
				else if (_hasInfo)
				{
					if (InfoButtonBounds.Contains(position))
					{
						hit = HitState.PropertiesBox;
					}
				}
			}
			else if (_hasInfo)
			{
				if (InfoButtonBounds.Contains(position))
				{
					hit = HitState.PropertiesBox;
				}
			}

			return hit;
		}

		/// <summary>
		/// Collapsing shrinks the card to BorderHeight minus 6, leaving only the caption while the
		/// still-visible pane is clipped; expanding restores pane height plus BorderHeight. Setting
		/// the current value does nothing. E.g. with a 19-pixel font, BorderHeight is 42 and the
		/// collapsed height is 36.
		/// </summary>
		public bool Collapsed
		{
			get { return _collapsed; }
			set
			{
				if (_collapsed == value)
					return;

				_collapsed = value;
				if (value)
				{
					Height = BorderHeight - 6;
				}
				else
				{
					_taskControl.Visible = true;
					Height = BorderHeight + _taskControl.Height;
				}
			}
		}

		/// <summary>
		/// Draws a triangle pointing down when expanded and right when collapsed, filled dark while
		/// hovered, and returns its right edge.
		/// </summary>
		private float DrawCollapseButton(Graphics canvas)
		{
			RectangleF titleRect = TitleBounds;
			RectangleF collapseBounds = CollapseButtonBounds;

			PointF[] ptCollapse = new PointF[3];
            if (!Collapsed)
            {
				ptCollapse[0] = new PointF(collapseBounds.X, collapseBounds.Y);
				ptCollapse[1] = new PointF(collapseBounds.Right, collapseBounds.Y);
				ptCollapse[2] = new PointF(collapseBounds.X + collapseBounds.Width / 2, collapseBounds.Bottom);
            }
            else
            {
				ptCollapse[0] = new PointF(collapseBounds.X, collapseBounds.Y);
				ptCollapse[1] = new PointF(collapseBounds.Right, collapseBounds.Y + collapseBounds.Height / 2);
				ptCollapse[2] = new PointF(collapseBounds.X, collapseBounds.Bottom);
            }

			canvas.SmoothingMode = SmoothingMode.AntiAlias;

			if (_mouseHoverHitState == HitState.CollapseBox)
            {
                canvas.FillPolygon(Brushes.DarkGray, ptCollapse);
                canvas.DrawPolygon(Pens.Gray, ptCollapse);
            }
            else
            {
                canvas.FillPolygon(Brushes.White, ptCollapse);
				canvas.DrawPolygon(Pens.SlateGray, ptCollapse);
            }

            return collapseBounds.Right;
		}

        /// <summary>
        /// Draws a circled italic "i" that darkens on hover.
        /// </summary>
        private void DrawPropertiesButton(Graphics canvas)
        {
            RectangleF titleRect = TitleBounds;

			canvas.SmoothingMode = SmoothingMode.AntiAlias;

			RectangleF buttonBounds = InfoButtonBounds;
            if (_mouseHoverHitState == HitState.PropertiesBox)
            {
                canvas.FillEllipse(Brushes.DarkGray, buttonBounds);
                canvas.DrawEllipse(Pens.Gray, buttonBounds);
            }
            else
            {
                canvas.FillEllipse(Brushes.White, buttonBounds);
                canvas.DrawEllipse(Pens.Gray, buttonBounds);
            }

            Pen pen = new Pen(Color.Gray, 2);
            if (_mouseHoverHitState == HitState.CloseBox)
                pen.Color = Color.White;

            canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.None;
            format.FormatFlags |= StringFormatFlags.NoClip;

            using (Font titleNumberFont = new Font("Arial", 10, FontStyle.Bold | FontStyle.Italic))
            {
                canvas.DrawString("i", titleNumberFont, Brushes.Gray, buttonBounds,
                    format);
            }

            canvas.TextRenderingHint = TextRenderingHint.SystemDefault;

            pen.Dispose();
			canvas.SmoothingMode = SmoothingMode.None;
        }

        /// <summary>
        /// Draws a circle holding an X whose strokes are inset 4 pixels; hovering darkens the
        /// circle and turns the strokes white.
        /// </summary>
        private void DrawCloseButton(Graphics canvas)
        {
            RectangleF titleRect = TitleBounds;

			canvas.SmoothingMode = SmoothingMode.AntiAlias;

			RectangleF buttonBounds = CloseButtonBounds;
            if (_mouseHoverHitState == HitState.CloseBox)
            {
                canvas.FillEllipse(Brushes.DarkGray, buttonBounds);
                canvas.DrawEllipse(Pens.Gray, buttonBounds);
            }
            else
            {
                canvas.FillEllipse(Brushes.White, buttonBounds);
                canvas.DrawEllipse(Pens.Gray, buttonBounds);
            }

            Pen pen = new Pen(Color.Gray, 2);
            if (_mouseHoverHitState == HitState.CloseBox)
                pen.Color = Color.White;

            buttonBounds.Inflate(-4, -4);

            canvas.DrawLine(pen,
                buttonBounds.X, buttonBounds.Y,
                buttonBounds.Right, buttonBounds.Bottom);
            canvas.DrawLine(pen,
                buttonBounds.Right, buttonBounds.Y,
                buttonBounds.X, buttonBounds.Bottom);

            pen.Dispose();
			canvas.SmoothingMode = SmoothingMode.None;
        }

		/// <summary>
		/// Builds a closed path of four straight edges joined by quarter arcs; right and bottom
		/// hold the width and height that are added to left and top, and each arc is drawn in a
		/// radius-by-radius box.
		/// </summary>
		private GraphicsPath CreateRoundRect(RectangleF bounds)
		{
			GraphicsPath path = new GraphicsPath();

			float left = bounds.X;
			float top = bounds.Y;
			float right = bounds.Width;
			float bottom = bounds.Height;
			float radius = 5;

			path.AddLine(left + radius, top, left + right - radius, top);
			path.AddArc(left + right - radius, top, radius, radius, 270.0f, 90.0f);
			path.AddLine(left + right, top + radius, left + right, top + bottom - radius);
			path.AddArc(left + right - radius, top + bottom - radius, radius, radius, 0.0f, 90.0f);
			path.AddLine(left + right - radius, top + bottom, left + radius, top + bottom);
			path.AddArc(left, top + bottom - radius, radius, radius, 90.0f, 90.0f);
			path.AddLine(left, top + bottom - radius, left, top + radius);
			path.AddArc(left, top, radius, radius, 180.0f, 90.0f);
			path.CloseFigure();

			return path;
		}

		/// <summary>
		/// Repaints only on a change, so mouse moves within one region cause no redraw.
		/// </summary>
		private HitState MouseHoverHitState
		{
			get
			{
				return _mouseHoverHitState;
			}
			set
			{
				if (_mouseHoverHitState != value)
				{
					_mouseHoverHitState = value;
					Refresh();
				}
			}
		}

		private HitState MouseDownHitState
		{
			get
			{
				return _mouseDownHitState;
			}
			set
			{
				if (_mouseDownHitState != value)
				{
					_mouseDownHitState = value;
					Refresh();
				}
			}
		}

        /// <summary>
        /// The vertical space the card adds around the pane: caption height plus 18. E.g. a
        /// 19-pixel font gives a 24-pixel caption and a BorderHeight of 42.
        /// </summary>
        private int BorderHeight
        {
            get
            {
                return (int)(TitleBounds.Height) + 18;
            }
        }

        /// <summary>
        /// The client area inset by 4 pixels on every side; all other bounds derive from it.
        /// </summary>
        private RectangleF ContentBounds
        {
            get
            {
				RectangleF bounds = ClientRectangle;
				bounds.Inflate(-4, -4);
				return bounds;
            }
        }

        /// <summary>
        /// A 16x16 box centered vertically in the caption, 5 pixels left of the close button when
        /// that is shown, otherwise 5 pixels from the caption's right edge.
        /// </summary>
        private RectangleF InfoButtonBounds
        {
            get
            {
                RectangleF titleRect = TitleBounds;
				RectangleF rect = titleRect;

				rect.Width = 16;
				rect.Height = 16;
				rect.Y += (titleRect.Height - rect.Height) / 2;
                if (_hasClose)
					rect.X = CloseButtonBounds.Left - rect.Width - 5;
                else
                    rect.X = titleRect.Right - rect.Width - 5;

				return rect;
            }
        }

        /// <summary>
        /// A 16x16 box centered vertically, with its left edge 25 pixels from the caption's right.
        /// </summary>
        private RectangleF CloseButtonBounds
        {
            get
            {
                RectangleF titleRect = TitleBounds;
				RectangleF rect = titleRect;
				
				rect.Width = 16;
				rect.Height = 16;
				rect.Y += (titleRect.Height - rect.Height) / 2;
				rect.X = titleRect.Right - 25;
                
				return rect;
            }
        }

        /// <summary>
        /// The top strip of the content area, as tall as the title font plus 5.
        /// </summary>
        private RectangleF TitleBounds
        {
            get
            {
                RectangleF boundRect = ContentBounds;
                boundRect.Height = _titleFont.Height + 5;
                return boundRect;
            }
        }

		/// <summary>
		/// A 19x19 badge placed 6 pixels from the caption's left and centered vertically.
		/// </summary>
		private RectangleF NumberBounds
		{
			get
			{
				RectangleF titleRect = TitleBounds;
				RectangleF rect = titleRect;
				
				rect.X += 6;
				rect.Width = 19;
				rect.Height = 19;
				rect.Y += (titleRect.Height - rect.Height) / 2;
				
				return rect;
			}
		}

		/// <summary>
		/// A 12x12 box placed 7 pixels right of the number badge; its position is the same whether
		/// or not the badge is shown.
		/// </summary>
		private RectangleF CollapseButtonBounds
		{
			get
			{
				RectangleF titleRect = TitleBounds;
				RectangleF rect = titleRect;
				
				rect.X = NumberBounds.Right + 7;
				rect.Width = 12;
				rect.Height = 12;
				rect.Y += (titleRect.Height - rect.Height) / 2;
				
				return rect;
			}
		}

        /// <summary>
        /// Set while an accepted drag hovers over the card, which turns the caption orange.
        /// </summary>
        private bool _dragOver;
    }
}
