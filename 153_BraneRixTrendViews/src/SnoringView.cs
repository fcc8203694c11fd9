/*
 * Shows the snoring row of the trend view: a snore trace with snore-train periods, a snoring-index
 * square and, for a decibel signal, an average-dB square. The constructor picks the first
 * available snore signal and sets _dbTrace when it is in dB. That flag turns on the 60/80/100 dB
 * axis labels and guide lines, the second result square and the dB average in UpdateResultValues.
 * DrawResults lays out the squares and stores their rectangles for GetResultToolTip.
 */
using System;
using System.Linq;
using LorvitorComponentModel = Lorvitor.ComponentModel;
using LorvitorStatistics = BraneRix.Statistics;
using System.Drawing;
using BraneRix.UI;
using Lorvitor.ComponentModel;

namespace BraneRix.TrendViews
{
	public class SnoringView : GroupView
	{
		string _siValue;
		Rectangle _siBounds;
		Rectangle _adbBounds;
		Color _siColor = Color.LightGray;
		Color _averageDBColor = Color.LightGray;
		SignalView _snoreSignalView;
		bool _dbTrace;
		string _averageDB;

		public SnoringView(SleepPlotInfo info)
			: base(info)
		{
			// Signal types are tried in order: dB envelope, then pressure, then flow; the first
			// one found is used.
			ISignal signal = CreateSignal(SignalType.Parse("Snore.Envelope", "Audio.dB"));

			if (signal == null)
				signal = CreateSignal(SignalType.Parse("Snore", "Pressure"));

			if (signal == null)
				signal = CreateSignal(SignalType.Parse("Snore", "Flow"));

			AxisImage = Properties.Resources.smallSnoreSound;
			AxisLabel = Resources.Strings.Snoring;

			if (signal != null)
			{
				_snoreSignalView = new SignalView(Color.FromArgb(120, 123, 171), signal, Info, 40);
				// The axis range follows the signal kind: 55–110 for dB, 0–0.002 when the unit
				// mentions "bar", -40–40 when it mentions "snoring", otherwise -1–1.
				if (signal.Info.Type.SubType == "Audio.dB")
				{
					_snoreSignalView.ValueAxis.SetLowHigh(55, 110);
					_dbTrace = true;
					AxisLabel += " dB";
				}
				else if (signal.Info.Unit.ToLower().Contains("bar"))
				{
					_snoreSignalView.ValueAxis.SetLowHigh(0, 0.002);
				}
				else if (signal.Info.Unit.ToLower().Contains("snoring"))
				{
					_snoreSignalView.ValueAxis.SetLowHigh(-40, 40);
				}
				else
				{
					_snoreSignalView.ValueAxis.SetLowHigh(-1, 1);
				}

				_snoreSignalView.YMargin += 5;

				AddChild(_snoreSignalView);

				PeriodView snorePeriods = new PeriodView(Info, 4, Color.Green, FullTypes.Snore.Train);
				_snoreSignalView.AddChild(snorePeriods);
			}

			// With no signal no child is added, so the row is hidden.
			if (Children.Length == 0)
				Visible = false;

		}

		public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
		{
			base.DrawAxis(canvas, axisWidth, isPrinting);

			if (_dbTrace)
			{
				Rectangle bounds = _snoreSignalView.Bounds;
				bounds.Width = axisWidth;

				Font smallFont = new Font("Tahoma", 6.0f, FontStyle.Regular);
				float[] thresholds = { 60, 80, 100 };

				foreach (float threshold in thresholds)
				{
					float db = (float)threshold;
					// Threshold labels are placed at the trace's own pixel for each dB value, so
					// they track the 55–110 scale.
					float pixel = _snoreSignalView.ValueAxis.ValueToPixel(db);

					string dbString = db.ToString();
					SizeF size = canvas.MeasureString(dbString, smallFont);
					canvas.DrawString(db.ToString(), smallFont, Brushes.Gray,
						new PointF(bounds.Right - 1 - size.Width, bounds.Top + pixel - size.Height / 2));

					canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Y + pixel - 1), new PointF(bounds.Right - 2, bounds.Top + pixel - 1));
				}

				smallFont.Dispose();
			}
		}


		/// <summary>
		/// Faint guide lines at 60, 80 and 100 dB are painted before base.Draw, so anything it
		/// paints lands on top of them.
		/// </summary>
		protected override void Draw(Graphics canvas, bool isPrinting)
		{
			if (_dbTrace)
			{
				Rectangle bounds = _snoreSignalView.Bounds;

				float[] thresholds = { 60, 80, 100 };

				foreach (float threshold in thresholds)
				{
					float db = (float)threshold;
					float pixel = _snoreSignalView.ValueAxis.ValueToPixel(db);

					using (Pen pen = new Pen(Color.FromArgb(70, Color.CornflowerBlue)))
						canvas.DrawLine(pen, new PointF(0, bounds.Y + pixel - 1), new PointF(bounds.Right, bounds.Y + pixel - 1));
				}
			}
			base.Draw(canvas, isPrinting);
		}

		public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
		{
			base.DrawResults(canvas, resultsWidth, isPrinting);

			string sleepIndexLabel = Resources.Strings.SnoringIndex;
			// Replaces "Indice" with "Index" in the localized label before it is measured and
			// drawn.
			if (sleepIndexLabel.Contains("Indice"))
				sleepIndexLabel = sleepIndexLabel.Replace("Indice", "Index");

			string averageDBLabel = BraneRix.CommonStrings.Strings.AverageDB;

			Font measureFont = new Font("Tahoma", 7.0f, FontStyle.Regular);
			SizeF size = canvas.MeasureString(sleepIndexLabel, measureFont);
			SizeF size2 = canvas.MeasureString(averageDBLabel, measureFont);
			measureFont.Dispose();

			Rectangle bounds = LayoutBounds;
			bounds.Width = resultsWidth;

			// The index square is narrower when a second, average-dB square has to fit beside it.
			int squareSize = 71;
			if (_dbTrace)
			{
				squareSize = 55;
			}

			_siBounds = new Rectangle(0, bounds.Y + 2, squareSize, 27);

			Rectangle labelBounds = _siBounds;
			labelBounds.X = bounds.Left;
			labelBounds.Width = (int)size.Width;
			labelBounds.Y = _siBounds.Bottom + 1;
			labelBounds.Height = bounds.Bottom - labelBounds.Top;

			// Centres the index label under its square: a 71 px square with a 51 px label shifts
			// the label 10 px right.
			int adjustment = (int)((squareSize - size.Width) / 2.0f);
			labelBounds.X += adjustment;

			Rectangle db_label_bounds = _siBounds;
			db_label_bounds = labelBounds;
			db_label_bounds.X = labelBounds.Right + 10;


			db_label_bounds.Width = (int)size2.Width;

			_adbBounds = _siBounds;

			// The dB square is centred over the dB label, which starts 10 px right of the index
			// label.
			_adbBounds.X = db_label_bounds.X + ((db_label_bounds.Width - _adbBounds.Width) / 2);

			// Shifts the whole group by half the space left after its right edge. Without dB, a
			// 200 px width and a label ending at 61 give a shift of 69.
			int adjustment2 = (bounds.Width - db_label_bounds.Right) / 2;
			if (!_dbTrace)
			{
				adjustment2 = (bounds.Width - labelBounds.Right) / 2;
			}
			labelBounds.X += adjustment2;
			_siBounds.X += adjustment2;

			_adbBounds.X += adjustment2;
			db_label_bounds.X += adjustment2;

			GelLabelRenderer.Draw(canvas, _siColor, _siBounds, _siValue);
			DrawResultsLabel(canvas, sleepIndexLabel, labelBounds, isPrinting);

			if (_dbTrace)
			{
				GelLabelRenderer.Draw(canvas, _averageDBColor, _adbBounds, _averageDB);
				DrawResultsLabel(canvas, averageDBLabel, db_label_bounds, isPrinting);
			}
		}
		public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
		{
			IStatistics stats = reportPeriod.InBed;
			// The snoring index is the share of in-bed time spent in snore trains.
			double snoreIndex = stats.AsReference()[FullTypes.Snore.Train].Periods.DurationPercentage;
			if (_dbTrace)
			{
				ISignalStatistics signalStat = stats[FullTypes.Snore.Train].Signal(_snoreSignalView.Signal);

				if (signalStat != null)
				{
					// The average dB is the mean of each snore-train epoch's maximum, truncated to
					// an integer for display; when no statistics are returned, the earlier text
					// and colour are kept.
					double averageDB = signalStat.Epochs.Average(x => x.Max);
					if (double.IsNaN(averageDB))
					{
						_averageDB = "";
						_averageDBColor = Color.LightGray;
					}
					else
					{
						_averageDB = ((int)averageDB).ToString();
						_averageDBColor = BraneRix.ComponentModel.ReportFormat.GetDecibelColor(averageDB, 255);
					}
				}
			}

			if (double.IsNaN(snoreIndex))
			{
				_siValue = "";
				_siColor = Color.LightGray;
			}
			else
			{
				_siValue = LorvitorComponentModel.ReportFormat.Percentage(snoreIndex, false);
				_siColor = BraneRix.ComponentModel.ReportFormat.GetSnoreColor(snoreIndex, 255);
			}

			base.UpdateResultValues(reportPeriod);
		}

		public override BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
		{
			if (_siBounds.Contains(location))
			{
				return new BraneRix.ComponentModel.Pair<string, Rectangle>(Resources.Strings.DurationOfSnoreEpisodes, _siBounds);
			}
			if (_adbBounds.Contains(location))
			{
				return new BraneRix.ComponentModel.Pair<string, Rectangle>(BraneRix.CommonStrings.Strings.AverageDBExplained, _adbBounds);
			}

			return new BraneRix.ComponentModel.Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
		}
	}
}
