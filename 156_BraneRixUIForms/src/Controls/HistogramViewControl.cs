/*
 * Shows a histogram of marker results over a fixed period on a time axis. The period comes from
 * the constructor, or defaults to one day starting 100 years after DateTime.MinValue, and sets the
 * axis range and visible window once during Initialize. SetMarkers stores the event types and
 * results that both the y-axis and content drawing pass to HistogramHelper; it does not repaint by
 * itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Lorvitor.DataManagement;
using Lorvitor.ComponentModel;

using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
	public class HistogramViewControl : TimeGraphBase
	{
		#region Fields
		private IFindResult _markerResults;
		private IEventType[] _selectedEventTypes;
		private Period _period;
		#endregion Fields

		#region Constructors
		public HistogramViewControl()
		{
			_period = new Period(DateTime.MinValue.AddYears(100), (DateTime.MinValue.AddYears(100)).AddDays(1));
			Initialize();
		}

		public HistogramViewControl(Period period)
		{
			_period = period;
			Initialize();
		}

		public override void Initialize()
		{
			base.Initialize();
			InitializeTimeAxis();
		}
		#endregion 

		#region Private methods
		/// <summary>
		/// Range and window both equal the period, so the whole period is visible at once. The axis
		/// is asked to keep major ticks at least 50 pixels apart.
		/// </summary>
		private void InitializeTimeAxis()
		{
			XAxis.SetMinMax(_period.From, _period.To);
			XAxis.Low = _period.From;
			XAxis.WindowSpan = _period.Duration;
			XAxis.DesiredMinPixelsBetweenMajors = 50;
		}
		#endregion Private methods

		#region Drawing methods
		public override void OnDrawYAxis(Graphics canvas, Rectangle bounds)
		{
			HistogramHelper.DrawYAxis(canvas, bounds, _selectedEventTypes, 7);
		}

		public override void OnDrawXAxis(System.Drawing.Graphics canvas, System.Drawing.Rectangle bounds)
		{
			Rectangle viewBounds = this.ViewBounds;
			// clip bounds so that we never over-draw the y-Axis margins
			Rectangle clippedBounds = new Rectangle(viewBounds.X, bounds.Y, viewBounds.Width, bounds.Height);

			using (Font minTimeFont = new Font("Tahoma", 7.0f,System.Drawing.GraphicsUnit.Pixel ))
			{
				_xAxis.DrawTicks(canvas,
					 clippedBounds,
					 minTimeFont,
					 this.BackColor,
					 false,
					 true);
			}

		}

		protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
		{
			HistogramHelper.DrawHistogram(canvas, bounds, XAxis, _selectedEventTypes, _markerResults);
		}

		/// <summary>
		/// Paints into a caller-supplied Graphics by running the normal paint path with this
		/// control's Bounds.
		/// </summary>
		public override void RenderTo(System.Drawing.Graphics canvas)
		{
			PaintEventArgs args = new PaintEventArgs(canvas, this.Bounds);

			OnPaint(args);
		}
		#endregion Drawing methods

		#region layout methods

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Name = "SignalViewControl";
			this.Size = new System.Drawing.Size(331, 129);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Until this is called, both values are null and HistogramHelper receives them as null.
		/// </summary>
		public void SetMarkers(IFindResult markerResults, IEventType[] selectedEventTypes)
		{
			_selectedEventTypes = selectedEventTypes;
			_markerResults = markerResults;
		}
	}
}
