/*
 * Shows the blood-oxygen (SpO2) row of the trend view: a trace of the saturation signal with its
 * desaturation periods, and three result squares for ODI, minimum and average. UpdateResultValues
 * fills the ODI, minimum, average and minimum-time fields, and DrawResults, DrawInTopLayer and the
 * mouse handlers read them. DrawResults stores the square rectangles that the tooltip and click
 * handlers later test against. A marker circles the minimum on the trace, turns green while
 * hovered, and a click on it or on the minimum square moves the workspace sync time there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BraneRix.UI;
using LorvitorComponentModel = BraneRix.ComponentModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core.Drawing.Enums;
using LorvitorStatistics = BraneRix.Statistics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace BraneRix.TrendViews
{
	#region Statistics

	public class OximeterResultView : GroupView
	{
		/// <summary>
		/// Null when the workspace has no saturation signal; the view is then hidden and the
		/// drawing members that use _sp02SignalView are not expected to run.
		/// </summary>
		ISignal _desaturationSignal;
		string _odiValue;
		/// <summary>
		/// ODI and its colour are always set by UpdateResultValues; grey with empty text means no
		/// value.
		/// </summary>
		Color _odiColor = Color.LightGray;
		SignalView _sp02SignalView;
		/// <summary>
		/// A value of -1 marks "no value", and DrawResults then shows an empty square.
		/// </summary>
		double _minValue;
		double _averageValue;
		/// <summary>
		/// DateTime.MinValue means no minimum was found, which turns off the marker and the
		/// click-to-jump.
		/// </summary>
		DateTime _minValueTime;
		/// <summary>
		/// Filled by DrawResults and hit-tested by GetResultToolTip, ResultViewMouseDown and
		/// CanClickResultsTooltip, so those only work after a results pass has drawn.
		/// </summary>
		Rectangle _odiBounds;
		Rectangle _minBounds;
		Rectangle _averageBounds;
		Color _minColor;
		Color _averageColor;
		/// <summary>
		/// True while the pointer is inside MinValueBounds; kept by MouseMove and read by MouseDown
		/// and DrawInTopLayer.
		/// </summary>
		bool _mouseInMin;

		/// <summary>
		/// Create an instance.
		/// </summary>
		public OximeterResultView(SleepPlotInfo info)
			: base(info)
		{
			_desaturationSignal = SignalUtility.GetSaturationSignal(Info.Workspace);
			if (_desaturationSignal != null)
			{
				AxisImage = Properties.Resources.O2;
				AxisLabel = Resources.Strings.Desaturation;

				_sp02SignalView = new SignalView(Color.FromArgb(120, 123, 171), _desaturationSignal, Info, 40);
				// Fixes the vertical scale at 70–100 %, so the trace does not rescale between
				// recordings.
				_sp02SignalView.ValueAxis.SetLowHigh(70, 100);
				_sp02SignalView.YMargin += 10;

				AddChild(_sp02SignalView);





				TextMargin = -3;

				// Desaturation periods are a child of the signal view, so they share its bounds
				// and draw over the trace.
				PeriodView desaturationPeriods = new PeriodView(Info, 4, Color.CornflowerBlue, Types.OxygenSaturation);
				_sp02SignalView.AddChild(desaturationPeriods);
				desaturationPeriods.YMargin -= 5;
			}
			else
			{
				Visible = false;
			}
		}

		public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
		{
			base.DrawResults(canvas, resultsWidth, isPrinting);

			Rectangle bounds = LayoutBounds;
			bounds.Width = resultsWidth;

			int squareSize = 49;

			// Centres three squares with 2 px gaps, 151 px in total. With a results width of 200:
			// startX = 100 - 75 = 25, so ODI spans 25–74, minimum starts at 76 and average at 127.
			int startX = bounds.Width / 2 - (squareSize * 3 + 4) / 2;
			_odiBounds = new Rectangle(startX, bounds.Y + 4, squareSize, 27);
			_minBounds = _odiBounds;
			_averageBounds = _odiBounds;


			_minBounds.X = _odiBounds.Right + 2;
			_averageBounds.X = _minBounds.Right + 2;



			Rectangle odiLabelBounds = _odiBounds;
			odiLabelBounds.Inflate(1, 1);
			// Each label starts just below the square row and runs to the bottom of the row; the
			// net shift from the -2 and +1 below is one pixel up.
			odiLabelBounds.Y = _minBounds.Bottom + 1;
			odiLabelBounds.Height = bounds.Bottom - odiLabelBounds.Top;

			Rectangle minLabelBounds = _minBounds;
			minLabelBounds.Inflate(1, 1);
			minLabelBounds.Y = _minBounds.Bottom + 1;
			minLabelBounds.Height = bounds.Bottom - minLabelBounds.Top;

			Rectangle averageLabelBounds = _averageBounds;
			averageLabelBounds.Inflate(1, 1);
			averageLabelBounds.Y = _averageBounds.Bottom + 1;
			averageLabelBounds.Height = bounds.Bottom - averageLabelBounds.Top;

			string minValueLabel = Resources.Strings.MinValue;
			string odiLabel = Resources.Strings.ODI;
			string averageValueLabel = Resources.Strings.AverageValue;

			odiLabelBounds.Y -= 2;
			minLabelBounds.Y -= 2;
			averageLabelBounds.Y -= 2;

			string minValue = "";
			// The -1 sentinel from UpdateResultValues becomes an empty square; other values round
			// to whole numbers, so 93.6 shows as "94".
			if (_minValue != -1)
				minValue = _minValue.ToString("F0");

			string averageValue = "";
			if (_averageValue != -1)
				averageValue = _averageValue.ToString("F0");



			GelLabelRenderer.Draw(canvas, _minColor, _minBounds, minValue);
			GelLabelRenderer.Draw(canvas, _odiColor, _odiBounds, _odiValue);
			GelLabelRenderer.Draw(canvas, _averageColor, _averageBounds, averageValue);

			odiLabelBounds.Y += 1;
			minLabelBounds.Y += 1;
			averageLabelBounds.Y += 1;



			DrawResultsLabel(canvas, odiLabel, odiLabelBounds, isPrinting);
			DrawResultsLabel(canvas, minValueLabel, minLabelBounds, isPrinting);
			DrawResultsLabel(canvas, averageValueLabel, averageLabelBounds, isPrinting);


		}

		public override bool MouseDown(Point pt, MouseButtons whichButton)
		{
			// Only a press on the hovered minimum marker is consumed; all other presses return
			// false.
			if (_mouseInMin)
			{
				Info.Workspace.SetSyncTime(null, _minValueTime);
				return true;
			}

			return false;
		}

		public override void DrawInTopLayer(Graphics canvas)
		{
			base.DrawInTopLayer(canvas);
			try
			{
				canvas.SmoothingMode = SmoothingMode.AntiAlias;
				// Drawn only once UpdateResultValues has found a minimum time.
				if (_minValueTime != DateTime.MinValue)
				{
					Rectangle oxygenBounds = _sp02SignalView.LayoutBounds;

					Rectangle valueBounds = MinValueBounds;
					Color color = Color.FromArgb(140, Color.OrangeRed);

					if (_mouseInMin)
						color = Color.Green;

					using (Pen pen = new Pen(color, 2.0f))
					{
						// The marker is clipped to the trace and skipped when it lies wholly
						// outside, for example when the minimum time is scrolled out of view.
						if (oxygenBounds.IntersectsWith(valueBounds))
						{
							canvas.SetClip(oxygenBounds);
							canvas.DrawEllipse(pen, valueBounds);
							canvas.ResetClip();
						}
					}
					canvas.SmoothingMode = SmoothingMode.Default;

				}


			}
			catch (Exception e)
			{
				// Drawing errors are written to debug output only, so a failed marker never breaks
				// the rest of the paint.
				System.Diagnostics.Debug.WriteLine(e.Message);
			}
		}

		private Rectangle MinValueBounds
		{
			get
			{
				Rectangle oxygenBounds = _sp02SignalView.LayoutBounds;
				int pos = (int)Info.TimeAxis.DateToPixel(_minValueTime);

				int yVal = (int)_sp02SignalView.ValueAxis.ValueToPixel(_minValue);
				// A 6×6 square centred on the minimum's time pixel and value pixel. If the value
				// pixel places it low, the top is clamped: with a trace bottom of 200 and a top of
				// 198, Y becomes 195.
				Rectangle valueBounds = new Rectangle(pos - 3, oxygenBounds.Y - 3 + yVal, 6, 6);

				if (valueBounds.Top > oxygenBounds.Bottom - 5)
				{
					valueBounds.Y = oxygenBounds.Bottom - 5;
				}

				return valueBounds;
			}
		}

		public override void MouseMove(Point pt)
		{
			// A redraw is requested only when the hover state changes, not on every move.
			if (MinValueBounds.Contains(pt))
			{
				if (!_mouseInMin)
				{
					_mouseInMin = true;
					Info.RaiseViewNeedsRedraw(this);
				}
			}
			else
			{
				if (_mouseInMin)
				{
					_mouseInMin = false;
					Info.RaiseViewNeedsRedraw(this);
				}
			}
			base.MouseMove(pt);
		}

		public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
		{

			base.DrawAxis(canvas, axisWidth, isPrinting);

			Rectangle bounds = _sp02SignalView.Bounds;
			bounds.Width = axisWidth;

			// Labels the ends of the value axis (70 and 100 as set in the constructor),
			// right-aligned to the axis width, with a 2 px tick at the top and bottom edges.
			double lowValue = _sp02SignalView.ValueAxis.Low;
			string lowString = lowValue.ToString();

			string highString = _sp02SignalView.ValueAxis.High.ToString();

			Font smallFont = new Font("Tahoma", 6.0f, FontStyle.Regular);
			SizeF lowSize = canvas.MeasureString(lowString, smallFont);
			SizeF highSize = canvas.MeasureString(highString, smallFont);

			float highStringOffset = highSize.Height / 2;

			canvas.DrawString(highString, smallFont, Brushes.Gray,
				new PointF(bounds.Right - highSize.Width - 1, bounds.Top - highStringOffset));
			canvas.DrawString(lowString, smallFont, Brushes.Gray,
				new PointF(bounds.Right - lowSize.Width - 1, bounds.Bottom - highStringOffset - 4));


			canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - 2, bounds.Top));
			canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Bottom - 1), new PointF(bounds.Right - 2, bounds.Bottom - 1));

			smallFont.Dispose();
		}
		public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
		{
			IStatistics stats = reportPeriod.InBed;

			// NaN stands for "no ODI"; it stays NaN when the saturation signal does not overlap
			// the in-bed time.
			double AHI = Double.NaN;
			if (SaturationExists(Info.ReportPeriod))
			{
				AHI = stats.Markers[Types.OxygenSaturation].Periods.CountPerHour;
			}

			if (double.IsNaN(AHI))
			{
				_odiValue = "";
				_odiColor = Color.LightGray;
			}
			else
			{
				_odiValue = LorvitorComponentModel.ReportFormat.Index(AHI, false);
				// Subject age is passed as -1 when the recording does not hold one.
				_odiColor = LorvitorComponentModel.ReportFormat.GetAHIColor(AHI, 255, Info.Workspace.Recording.Info.SubjectAge.HasValue ? Info.Workspace.Recording.Info.SubjectAge.Value : -1);
			}

			// All minimum and average state is reset first, so every return below leaves "no
			// value" rather than figures from an earlier period.
			_minValue = -1;
			_minColor = Color.LightGray;
			_averageValue = -1;
			_averageColor = Color.LightGray;
			_minValueTime = DateTime.MinValue;
			_mouseInMin = false;

			// Returning here skips base.UpdateResultValues and leaves the minimum and average
			// cleared.
			if (_desaturationSignal == null || _desaturationSignal.Sessions.Count == 0)
				return;

			// Only samples above 50 and up to 100 count, which drops zero-filled or out-of-range
			// readings from the minimum and average.
			ISignalStatistics oxygenStat = stats.Signal(_desaturationSignal)[d => d > 50 && d <= 100];
			if ((oxygenStat == null) || (oxygenStat.Min == null))
				return;

			double min = oxygenStat.Min.Value;
			_minValueTime = oxygenStat.Min.Time;
			double average = oxygenStat.Average;

			if (double.IsNaN(min))
			{
				_minValue = -1;
				_minColor = Color.LightGray;
			}
			else
			{
				_minValue = min;
				_minColor = LorvitorComponentModel.ReportFormat.GetSpO2MinColor(min, 255);
			}

			if (double.IsNaN(average))
			{
				_averageValue = -1;
				_averageColor = Color.LightGray;
			}
			else
			{
				_averageValue = average;
				// The average is coloured with the same scale as the minimum.
				_averageColor = LorvitorComponentModel.ReportFormat.GetSpO2MinColor(average, 255);
			}

			base.UpdateResultValues(reportPeriod);
		}
		/// <summary>
		/// Tests whether any saturation session overlaps the in-bed periods, by intersecting the
		/// session periods with the in-bed content.
		/// </summary>
		private bool SaturationExists(IStatsInPeriod period)
		{
			ISignal signal = SignalUtility.GetSaturationSignal(Info.Workspace);
			if (signal == null)
				return false;
			Periods periods = signal.Sessions.ToPeriods();
			periods.AndWith(period.InBed.Periods.Content);
			return periods.Count > 0;
		}

		public override bool SupportsResultsToolTip
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Draws a 3D pie of how the in-bed SpO2 samples spread across saturation bands; it returns
		/// without drawing when there is no signal or no valid sample.
		/// </summary>
		public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
		{
			if (_desaturationSignal == null)
				return;

			List<double> pieValues = new List<double>();
			List<string> texts = new List<string>();
			List<Color> pieColors = new List<Color>();
			int[] oxygenHistogram = new int[50];
			int oxygenCount = 0;
			for (int i = 0; i < 50; i++)
			{
				oxygenHistogram[i] = 0;
			}



			if (_desaturationSignal == null)
				return;

			ISession[] sessions = _desaturationSignal.Sessions.FromTimeRange(Info.Enclosure.From, Info.Enclosure.To, false);
			foreach (ISession session in sessions)
			{
				// Reads the in-bed index range of each session in blocks of 1000 samples.
				for (long o = session.DateToIndex(Info.ReportPeriod.InBed.Periods.From), end = session.DateToIndex(Info.ReportPeriod.InBed.Periods.To); o < end; o += 1000)
				{
					double[] s = session.ReadSamples(o, 1000, ReadOptions.ZeroFillInvalidData);
					for (int i = 0; i < s.Length; i++)
					{
						if (s[i] > 50 && s[i] <= 100)
						{
							// A bin is the value minus 51, truncated: 100 goes to bin 49, 98.4 to
							// bin 47, and 50.5 truncates to bin 0. Values above 50 and up to 100
							// stay inside the 50 bins.
							oxygenHistogram[(int)(s[i] - 51)]++;
							oxygenCount++;
						}
					}
				}
			}

			if (oxygenCount == 0)
				return;

			// Bins 47–49 hold values from 98 upward, 44–46 from 95, 39–43 from 90, 29–38 from 80,
			// and 0–28 everything above 50 and below 80.
			int aw98_100 = 0;
			for (int i = 47; i < 50; i++)
			{
				aw98_100 += oxygenHistogram[i];
			}

			int aw95_98 = 0;
			for (int i = 44; i < 47; i++)
			{
				aw95_98 += oxygenHistogram[i];
			}

			int aw90_95 = 0;
			for (int i = 39; i < 44; i++)
			{
				aw90_95 += oxygenHistogram[i];
			}

			int aw80_90 = 0;
			for (int i = 29; i < 39; i++)
			{
				aw80_90 += oxygenHistogram[i];
			}

			int aw0_80 = 0;
			for (int i = 0; i < 29; i++)
			{
				aw0_80 += oxygenHistogram[i];
			}

			// The two highest bands get a slice whenever they hold any sample. The three lower
			// bands below need more than 1 % of the samples.
			if (aw98_100 > 0)
			{
				pieValues.Add(aw98_100);
				// A slice is labelled only above 3 %; smaller slices get an empty text so texts
				// stays index-aligned with pieValues and pieColors. With 1000 samples, a band of
				// 20 (2 %) gets an unlabelled slice.
				if ((double)aw98_100 / (double)oxygenCount > 0.03)
				{
					texts.Add("98-100" + BraneRix.CommonStrings.Strings.Unit_Percent);
				}
				else
				{
					texts.Add(string.Empty);
				}
				pieColors.Add(Color.FromArgb(180, Color.Blue));
			}

			if (aw95_98 > 0)
			{
				pieValues.Add(aw95_98);
				if ((double)aw95_98 / (double)oxygenCount > 0.03)
				{
					texts.Add("95-98" + BraneRix.CommonStrings.Strings.Unit_Percent);
				}
				else
				{
					texts.Add(string.Empty);
				}
				pieColors.Add(Color.FromArgb(180, Color.Green));
			}

			if (aw90_95 > 0 && (double)aw90_95 / (double)oxygenCount > 0.01)
			{
				pieValues.Add(aw90_95);
				if ((double)aw90_95 / (double)oxygenCount > 0.03)
				{
					texts.Add("90-95" + BraneRix.CommonStrings.Strings.Unit_Percent);
				}
				else
				{
					texts.Add(string.Empty);
				}
				pieColors.Add(Color.FromArgb(180, Color.Orange));
			}

			if (aw80_90 > 0 && (double)aw80_90 / (double)oxygenCount > 0.01)
			{
				pieValues.Add(aw80_90);
				if ((double)aw80_90 / (double)oxygenCount > 0.03)
				{
					texts.Add("80-90" + BraneRix.CommonStrings.Strings.Unit_Percent);
				}
				else
				{
					texts.Add(string.Empty);
				}
				pieColors.Add(Color.FromArgb(180, Color.Red));
			}

			if (aw0_80 > 0 && (double)aw0_80 / (double)oxygenCount > 0.01)
			{
				pieValues.Add(aw0_80);
				if ((double)aw0_80 / (double)oxygenCount > 0.03)
				{
					texts.Add("0-80" + BraneRix.CommonStrings.Strings.Unit_Percent);
				}
				else
				{
					texts.Add(string.Empty);
				}
				pieColors.Add(Color.FromArgb(180, Color.Brown));
			}


			if (pieValues.Count == 0)
			{
				return;
			}

			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			Font font = new Font("Tahoma", 8.00f, FontStyle.Regular);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);

			Rectangle rect = e.Bounds;
			rect.Width = rect.Width - 1;
			rect.Height = rect.Height - 1;

			e.Graphics.DrawRectangle(Pens.CornflowerBlue, rect);

			rect.Width = rect.Width + 1;
			rect.Height = rect.Height + 1;

			if (texts.Count <= 0)
				return;

			// The pie is inset 25 px on every side inside the bordered background.
			rect.Inflate(-25, -25);

			var solidPie = new PieChart3D(rect, pieValues.ToArray(), 0.15f);

			solidPie.ShadowStyle = ShadowStyle.UniformShadow;
			solidPie.Texts = texts.ToArray();
			solidPie.Colors = pieColors.ToArray();
			solidPie.InitialAngle = 45f;
			solidPie.EdgeColorType = EdgeColorType.LighterThanSurface;
			solidPie.EdgeLineWidth = 1f;
			solidPie.SliceRelativeDisplacement = 0.06f;
			solidPie.FitToBoundingRectangle = true;
			solidPie.Font = font;

			solidPie.Draw(e.Graphics);
			solidPie.PlaceTexts(e.Graphics);

			font.Dispose();



		}

		public override LorvitorComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
		{

			if (_odiBounds.Contains(location))
				return new LorvitorComponentModel.Pair<string, Rectangle>(Resources.Strings.NumberOfSignificantOxygenDrops, _odiBounds);

			if (_minBounds.Contains(location))
				return new LorvitorComponentModel.Pair<string, Rectangle>("Shows the minimum oxygen saturation value", _minBounds);

			if (_averageBounds.Contains(location))
				return new LorvitorComponentModel.Pair<string, Rectangle>("Shows the average oxygen saturation value", _averageBounds);

			return new LorvitorComponentModel.Pair<string, Rectangle>(string.Empty, Rectangle.Empty);


		}
		public override void ResultViewMouseDown(Point location)
		{
			// Jumps only when a minimum exists; the null view argument to RaiseViewNeedsRedraw
			// asks for the redraw the shared workspace sync time change needs.
			if (_minBounds.Contains(location) && _minValueTime != DateTime.MinValue)
			{
				Info.Workspace.SetSyncTime(null, _minValueTime);
				Info.RaiseViewNeedsRedraw(null);
			}
		}

		public override bool CanClickResultsTooltip(Point location)
		{
			if (_minBounds.Contains(location) && _minValueTime != DateTime.MinValue)
				return true;
			return false;
		}


	}

	#endregion Statistics


}
