using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Node in a tree of stacked panels. Parent bounds are split top to bottom among children by
	/// their Height and YMargin, and input goes to the first child whose bounds, grown by one
	/// pixel, hold the point.
	/// </summary>
	public abstract class ResultView
	{
		private readonly SleepPlotInfo _info;
		private int _height;
		private int _yMargin;
		private Rectangle _bounds;
		private Image _image;
		private readonly List<ResultView> _children;
		private string _axisLabel;
		private ResultView _parent;
		/// <summary>
		/// Negative, so the label under an icon is drawn one pixel up into the icon's bottom edge.
		/// </summary>
		private int _textMargin = -1;
		private int _axisFontSize = 7;
		private bool _isVisible;

		public abstract void Clear();

		protected ResultView(SleepPlotInfo info, int height)
		{
			_children = new List<ResultView>();
			_axisLabel = string.Empty;
			_info = info;
			_height = height;
			_yMargin = 0;
			_isVisible = true;
		}

		public void Render(Graphics canvas, bool isPrinting)
		{
			// The caller's clip is put back afterwards, so drawing one panel never narrows the
			// clip for the next one.
			var oldClip = canvas.ClipBounds;
			canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
			// On screen each panel is clipped to its layout area. When printing no clip is set, so
			// nothing is cut at page coordinates.
			if(!isPrinting)
				canvas.SetClip(LayoutBounds);
			Draw(canvas, isPrinting);
			canvas.SetClip(oldClip);
		}

		protected virtual void Draw(Graphics canvas, bool isPrinting)
		{
			var clipRect = LayoutBounds;
			clipRect.Height += 1;
			foreach(var child in Children)
				child.Draw(canvas, isPrinting);
		}

		public virtual void DrawInTopLayer(Graphics canvas)
		{
			foreach(var child in Children)
				child.DrawInTopLayer(canvas);
		}

		public virtual void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
		{
			var axisRect = Bounds;
			axisRect.Width = axisWidth;
			var font = new Font("Tahoma", _axisFontSize);
			var imageRect = axisRect;

			// if the axis label is empty, it wasn't set
			// use empty size in that case so the centering
			// will still work ok
			var labelSize = Size.Empty;
			if(!string.IsNullOrEmpty(_axisLabel))
				labelSize = TextRenderer.MeasureText(_axisLabel, font);

			if(_image != null)
			{
				const int max = 21;
				var size = _image.Size;
				// Scales the icon to fit a 21 px square while keeping its aspect ratio. For
				// example, a 42x28 image scales by 0.5 to 21x14.
				var scale = Math.Min(max / (float)size.Width, max / (float)size.Height);
				imageRect.Width = (int)(size.Width * scale);
				imageRect.Height = (int)(size.Height * scale);
				imageRect.X = axisRect.X + (axisRect.Width / 2 - imageRect.Width / 2);
				// Centres the icon and the label together as one block. The label height is zero
				// when there is no label, so the icon alone is centred.
				imageRect.Y = axisRect.Y + (axisRect.Height / 2 - (imageRect.Height + labelSize.Height) / 2);
				canvas.DrawImage(_image, imageRect);
				var labelPoint = new PointF((float)axisRect.X + axisRect.Width / 2 - labelSize.Width / 2, imageRect.Bottom + _textMargin);
				if(!string.IsNullOrEmpty(_axisLabel))
				{
					if(isPrinting)
						// to preserve existing behavior, use DrawString
						canvas.DrawString(AxisLabel, font, Brushes.Black, labelPoint);
					else
						// to preserve existing behavior, use TextRenderer
						TextRenderer.DrawText(canvas, AxisLabel, font, Point.Truncate(labelPoint), Color.Black, Color.Transparent);
				}
			}
			else if(!string.IsNullOrEmpty(_axisLabel))
			{
				if(isPrinting)
				{
					var format = new StringFormat(StringFormat.GenericTypographic);
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					format.FormatFlags |= StringFormatFlags.NoClip;
					canvas.DrawString(AxisLabel, font, Brushes.Black, axisRect, format);
				}
				else
				{
					var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoClipping;
					TextRenderer.DrawText(canvas, AxisLabel, font, axisRect, Color.Black, Color.Transparent, flags);
				}
			}
			// The font is made on every call and freed here. An exception thrown before this line
			// would leave it undisposed.
			font.Dispose();
			foreach(var child in Children)
				child.DrawAxis(canvas, axisWidth, isPrinting);
		}

		public virtual bool MouseDown(Point pt, MouseButtons whichButton)
		{
			bool clickHandled = false;
			foreach(var child in Children)
			{

				// allow clicks just outside
				// do this to handle double clicks on the waveform portion that happen
				// after a click on the hypnogram
				// the layout of hypnogram/waveforms in the plot view is
				// hypnogram: 20 px - no y margin
				// respiratory: ~20px - no y margin
				// EEG: ~100px - margin of ~30px
				// For clicks just on the boundary, we want them to be handled. Even if they
				// are handled by the channel boundary. These are for dragging the
				// position bar.
				// For clicks outside of either of these regions, we don't want them getting
				// handled. These are for double clicks in the plot panel.
				var layoutBounds = child.LayoutBounds;
				// Grown by one pixel so that points on the shared edge between stacked panels
				// still reach a child. Only the first match in child order gets the point.
				layoutBounds.Inflate(1, 1);
				if(layoutBounds.Contains(pt))
				{
					// let children handle it
					clickHandled = child.MouseDown(pt, whichButton);
					break;
				}
			}
			return clickHandled;
		}

		public virtual void MouseMove(Point pt)
		{
			foreach(var child in Children)
			{
				// handle moves just on the boundaries, so we can get the cursor to change
				var layoutBounds = child.LayoutBounds;
				layoutBounds.Inflate(1, 1);
				if(layoutBounds.Contains(pt))
				{
					child.MouseMove(pt);
					break;
				}
			}
		}

		public virtual bool Visible
		{
			get { return _isVisible; }
			set
			{
				// will only fire if value has changed
				if(_isVisible != value)
				{
					_isVisible = value;
					// Raised only on a real change, so setting the same value again never sends a
					// notice.
					Info.RaiseVisibleChanged(this);
				}
			}
		}

		public virtual bool CanShow
		{
			get { return _children.Count > 0; }
		}

		public virtual int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		public Image AxisImage
		{
			get { return _image; }
			set { _image = value; }
		}

		public string AxisLabel
		{
			get { return _axisLabel; }
			set { _axisLabel = value; }
		}

		public ResultView[] Children
		{
			// Returns a copy, so callers can change the child list while looping over this array.
			get { return _children.ToArray(); }
		}

		public void AddChild(ResultView view)
		{
			// Set before adding, so the child already knows its parent once it is in the list.
			view.Parent = this;
			_children.Add(view);
		}

		public int YMargin
		{
			get { return _yMargin; }
			set { _yMargin = value; }
		}

		public virtual Rectangle LayoutBounds
		{
			get
			{
				Rectangle bounds = _bounds;
				foreach(var child in Children)
					bounds = Rectangle.Union(bounds, child.LayoutBounds);
				return bounds;
			}
		}

		public Rectangle Bounds
		{
			get { return _bounds; }
			set
			{
				// Unchanged bounds stop here, so children are not laid out again and no size
				// notice goes out.
				if(_bounds != value)
				{
					_bounds = value;

					// update child bounds

					Rectangle childRect = _bounds;
					foreach(var child in Children)
					{
						// Each child keeps the parent's X and width. It starts YMargin below the
						// previous child's bottom and takes its own Height. For example, heights
						// 20 and 100 with margins 0 and 30 give Y offsets 0 and 50.
						childRect.Height = child.Height;
						childRect.Y += child.YMargin;
						// Setting the child's bounds lays out its own children in turn, so one
						// change at the root spreads through the whole tree.
						child.Bounds = childRect;
						childRect.Y = childRect.Bottom;
					}
					// notify
					NotifySizeChanged();
				}
			}
		}

		protected virtual void ParentSizeChanged()
		{
		}

		protected virtual void NotifySizeChanged()
		{
			foreach(var child in Children)
				child.ParentSizeChanged();
		}

		public ResultView Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public SleepPlotInfo Info
		{
			get { return _info; }
		}

		public virtual void UpdateResultValues(IStatsInPeriod reportPeriod)
		{
			foreach(var child in Children)
				child.UpdateResultValues(reportPeriod);
		}

		// Results column and its tooltip (taken up by the views that override them): a parent draws
		// its children's results; by default a view shows no results tooltip.
		public virtual void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
		{
			foreach(var child in Children)
				child.DrawResults(canvas, resultsWidth, isPrinting);
		}

		public virtual bool SupportsResultsToolTip
		{
			get { return false; }
		}

		public virtual Size ResultTooltipSize
		{
			get { return Size.Empty; }
		}

		public virtual void OnResultTooltipDraw(DrawToolTipEventArgs e)
		{
		}

		// As in the copy of this class: the axis takes every move unless a view says otherwise.
		public virtual bool AxisMouseMove(Point pt)
		{
			return true;
		}

		/// <summary>
		/// Gap between the axis icon and its label (the Oximeter and Pulse views set their own).
		/// </summary>
		protected int TextMargin
		{
			get { return _textMargin; }
			set { _textMargin = value; }
		}

		// Taken from the copy of this class.
		/// <summary>
		/// Returns the recording's signal of this type. Failing that, it returns the first other
		/// member of the first group containing the type that the recording has. It returns null
		/// when nothing is found or the workspace data is missing.
		/// </summary>
		protected ISignal CreateSignal(SignalType signalType)
		{
			if (Info?.Workspace?.Recording?.Signals == null)
				return null;

			var sig = Info.Workspace.Recording.Signals[signalType];
			if (sig != null)
				return sig;

			if (Info?.Workspace?.Application?.SignalTypes?.Groups == null)
				return null;

			foreach (var group in Info.Workspace.Application.SignalTypes.Groups)
			{
				if (group.Contains(signalType))
				{
					foreach (var groupMemberSigType in group)
					{
						if (!groupMemberSigType.IsMatch(signalType))
						{
							sig = Info.Workspace.Recording.Signals[groupMemberSigType];
							if (sig != null)
								return sig;
						}
					}
					// Only the first group that contains the type is searched. Later groups are
					// never tried.
					return null;
				}
			}

			return sig;
		}

		public virtual void Dispose()
		{
			foreach(var child in Children)
				child.Dispose();
		}

		public virtual BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
		{
			return new BraneRix.ComponentModel.Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
		}

		public virtual void UpdateWithNewData()
		{
			foreach(var child in _children)
				child.UpdateWithNewData();
		}

		public virtual void ResultViewMouseDown(Point location)
		{
			foreach(var child in Children)
			{
				// allow clicks just outside
				// do this to handle double clicks on the waveform portion that happen
				// after a click on the hypnogram
				// the layout of hypnogram/waveforms in the plot view is
				// hypnogram: 20 px - no y margin
				// respiratory: ~20px - no y margin
				// EEG: ~100px - margin of ~30px
				// For clicks just on the boundary, we want them to be handled. Even if they
				// are handled by the channel boundary. These are for dragging the
				// position bar.
				// For clicks outside of either of these regions, we don't want them getting
				// handled. These are for double clicks in the plot panel.
				var layoutBounds = child.LayoutBounds;
				layoutBounds.Inflate(1, 1);
				if(layoutBounds.Contains(location))
				{
					// let children handle it
					child.ResultViewMouseDown(location);
					break;
				}
			}
		}

		public virtual bool CanClickResultsTooltip(Point location)
		{
			foreach(var child in Children)
			{
				var layoutBounds = child.LayoutBounds;
				layoutBounds.Inflate(1, 1);
				if(layoutBounds.Contains(location))
				{
					// The first matching child decides the result. A point outside every child
					// gives false.
					return child.CanClickResultsTooltip(location);
				}
			}
			return false;
		}

		protected void DrawResultsLabel(Graphics canvas, string label, Rectangle bounds, bool isPrinting)
		{
			using(var font = new Font("Tahoma", 7f))
			{
				if(isPrinting)
				{
					var format = new StringFormat(StringFormat.GenericTypographic);
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Near;
					canvas.DrawString(label, font, Brushes.Black, bounds, format);
				}
				else
				{
					TextRenderer.DrawText(canvas, label, font, bounds, Color.Black, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
				}
			}
		}
	}
}
