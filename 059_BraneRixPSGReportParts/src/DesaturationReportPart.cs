/*
 * Fills an oxygen-saturation report section whenever its detail band is formatted. It reads the
 * saturation signal over in-bed periods and over supine periods, builds histograms spanning 50 to
 * 100, and uses them for average, minimum and time-below-threshold cells and for two charts. It
 * then uses drop-marker statistics to fill desaturation counts, hourly indexes, and the longest
 * and largest drops. Both calculations read the StatsInPeriod and Context properties, so these
 * must be set before the report runs. CalculateSpO2Values runs first, but neither calculation uses
 * the other's results.
 */
using System.Linq;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.DetectorLibrary;
using BraneRix.Statistics;
using DataPoint = DataDynamics.ActiveReports.Chart.DataPoint;
using DoubleArray = DataDynamics.ActiveReports.Chart.DoubleArray;
using Tick = DataDynamics.ActiveReports.Chart.Tick;
using Label = DataDynamics.ActiveReports.Label;
using Utils = BraneRix.PSGReportParts.Utils;


namespace BraneRix.PSGReportParts {
	public partial class DesaturationReportPart : ActiveReport, IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider {
		/// <summary>
		/// Runs after InitializeComponent so the controls exist. The average-desaturation label
		/// then takes its text from the shared string table, replacing what ApplyResources set in
		/// the designer code.
		/// </summary>
		public DesaturationReportPart() {
			InitializeComponent();
            _averageDesatLabel.Text = BraneRix.CommonStrings.Strings.Report_AverageDesatPercentage;
			Utils.UpdateTranslations(detail.Controls);
        }

		public bool KeepWithNext {
			get { return false; }
		}

		/// <summary>
		/// Wired to detail.Format in the designer code. Without a loaded workspace nothing is
		/// calculated, and the value cells keep the null text set there.
		/// </summary>
		private void detail_Format(object sender, System.EventArgs e) {
			if(Context.Workspace != null && Context.Workspace.IsLoaded) {
				CalculateSpO2Values();
				CalculateDesatValues();
			}
		}

		/// <summary>
		/// The "All" figures come from in-bed statistics, and so do the supine figures, which are
		/// the supine slice of those same statistics. The per-threshold counts and the largest drop
		/// are computed only when the matching duration is positive.
		/// </summary>
		private void CalculateDesatValues() {
			ISignal spO2Signal = SignalUtility.GetSaturationSignal(Context.Workspace);
			if (spO2Signal != null) {
				IStatistics statsInBed = StatsInPeriod.InBed;
				IStatistics tst = StatsInPeriod.InBed;
				IStatistics tstSupine = tst[FullTypes.Position.Supine];
				IMarkerStatistics markerStats = tst.Markers;
				
				desatIndexAll.Text = ReportFormat.Index(markerStats[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
				desatCountAll.Text = ReportFormat.Count(markerStats[FullTypes.OxygenSaturation.Drop].Periods.Count);

				IMarkerStatistics markerStatsSupine = statsInBed[FullTypes.Position.Supine].Markers;
				
				desatIndexSupine.Text = ReportFormat.Index(markerStatsSupine[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);
				desatCountSupine.Text = ReportFormat.Count(markerStatsSupine[FullTypes.OxygenSaturation.Drop].Periods.Count);
				
				desatLongestAll.Text = ReportFormat.DurationSeconds(markerStats[FullTypes.OxygenSaturation.Drop].Periods.LongestDuration);
				desatLongestSupine.Text = ReportFormat.DurationSeconds(markerStatsSupine[FullTypes.OxygenSaturation.Drop].Periods.LongestDuration);

				// Saturation restricted to drop periods and to values in (50, 100]. The average
				// desaturation is the mean of the per-epoch peak-to-peak values.
				var spO2All = 
					tst[FullTypes.OxygenSaturation.Drop].Signal(spO2Signal)[x => x > 50 && x <= 100];
				_averageDesatAll.Text =
					ReportFormat.Value(spO2All.Epochs.Average(x => x.PeakToPeak));
				
				var spO2Supine =
					tstSupine[FullTypes.OxygenSaturation.Drop].Signal(spO2Signal)[x => x > 50 && x <= 100];
				_averageDesatSupine.Text =
					ReportFormat.Value(spO2Supine.Epochs.Average(x => x.PeakToPeak));

				// Reuses both variables for the signal over the whole statistics period, replacing
				// the drop-only statistics read above.
				spO2All = tst.Signal(spO2Signal.Info.Type);
				spO2Supine = tstSupine.Signal(spO2Signal.Info.Type);

				if(spO2All != null) {
					// Skips a zero total duration, because FormatDesat divides by its hours.
					if(tst.Periods.TotalDuration.TotalMinutes > 0) {
						spO2All = spO2All[x => x > 50 && x <= 100];

						int below90 = 0, below85 = 0, below80 = 0, below75 = 0, below70 = 0;
						double largestAll = 0;

						// Each drop marker is measured on the filtered signal within its own
						// period. The thresholds are nested, so a marker whose minimum is 78
						// counts toward below 90, 85 and 80, but not 75 or 70.
						foreach(Marker marker in markerStats[FullTypes.OxygenSaturation.Drop].Items.ToMarkers()) {
							ISignalStatistics spO2 = spO2All[marker.Period];
							double peakToPeak = spO2.PeakToPeak;
							double min = spO2.Min.Value;

							if(peakToPeak > largestAll) {
								largestAll = peakToPeak;
							}
							if(min < 90) {
								below90++;
							}

							if(min < 85) {
								below85++;
							}

							if(min < 80) {
								below80++;
							}
							if(min < 75) {
								below75++;
							}
							if(min < 70) {
								below70++;
							}
						}

						var tstTD = tst.Periods.TotalDuration;

						desatCountBelow70All.Text = FormatDesat(below70, tstTD);
						desatCountBelow75All.Text = FormatDesat(below75, tstTD);
						desatCountBelow80All.Text = FormatDesat(below80, tstTD);
						desatCountBelow85All.Text = FormatDesat(below85, tstTD);
						desatCountBelow90All.Text = FormatDesat(below90, tstTD);
					
						// The largest drop starts at 0, so if there are no markers the cell shows
						// 0.
						desatLargestDropAll.Text = ReportFormat.Value0(largestAll);
					}
				}

				// Mirrors the all-position block, but tests both conditions in one statement.
				if(spO2Supine != null && tstSupine.Periods.TotalDuration.TotalMinutes > 0) {
					spO2Supine = spO2Supine[x => x > 50 && x <= 100];

					int below90 = 0, below85 = 0, below80 = 0, below75 = 0, below70 = 0;
					double largestSupine = 0;

					foreach(Marker marker in markerStatsSupine[FullTypes.OxygenSaturation.Drop].Items.ToMarkers()) {
						ISignalStatistics spO2 = spO2Supine[marker.Period];
						double peakToPeak = spO2.PeakToPeak;
						double min = spO2.Min.Value;

						if(peakToPeak > largestSupine) {
							largestSupine = peakToPeak;
						}
						if(min < 90) {
							below90++;
						}

						if(min < 85) {
							below85++;
						}

						if(min < 80) {
							below80++;
						}
						if(min < 75) {
							below75++;
						}
						if(min < 70) {
							below70++;
						}
					}

					var tstTD = tstSupine.Periods.TotalDuration;

					desatCountBelow70Supine.Text = FormatDesat(below70, tstTD);
					desatCountBelow75Supine.Text = FormatDesat(below75, tstTD);
					desatCountBelow80Supine.Text = FormatDesat(below80, tstTD);
					desatCountBelow85Supine.Text = FormatDesat(below85, tstTD);
					desatCountBelow90Supine.Text = FormatDesat(below90, tstTD);

					desatLargestDropSupine.Text = ReportFormat.Value0(largestSupine);
				}
			}
		}

		/// <summary>
		/// Gives the rate per hour, then the raw count in brackets. For example, 12 drops over 6
		/// hours give Index(2) followed by Count(12).
		/// </summary>
		private string FormatDesat(int count, System.TimeSpan duration) {
			return string.Format("{0} ({1})", ReportFormat.Index(count/duration.TotalHours), ReportFormat.Count(count));
		}

		/// <summary>
		/// Builds two histograms per position. The 1-unit bins feed the statistics cells and the
		/// cumulative line chart, and the 5-unit bins feed the bar chart. The all-position data is
		/// read over the in-bed periods.
		/// </summary>
		private void CalculateSpO2Values() {
			var spO2Signal = SignalUtility.GetSaturationSignal(Context.Workspace);
			if (spO2Signal != null) {
				var histogram = new Histogram(50, 100, 1);
				var cumulativeHistogram = new Histogram(50, 100, 5);

				var reader = new SignalReader(spO2Signal, 1000, new Periods(StatsInPeriod.InBed.Periods.Content));
				reader.ReceiveData += (sender2, args) => {
					histogram.Add(args.Data);
					cumulativeHistogram.Add(args.Data);
				};
				reader.Read();

				if(!histogram.IsEmpty) {
					spO2AverageAll.Text = ReportFormat.Value(histogram.Average);
					// The minimum is the low edge of the lowest occupied bin, so it is only as
					// fine as the 1-unit bin width.
					spO2MinimumAll.Text = ReportFormat.Value(histogram.FirstNonEmpty.Range.Low);
				
					// Converts sample counts to time by dividing by the sampling rate. For
					// example, 7200 samples at 2 Hz give 3600 s. tt is the total analysed time,
					// and each t is the time spent below one threshold.
					var tt = System.TimeSpan.FromSeconds(histogram.TotalCount / spO2Signal.Info.SamplingRate);
					var t = System.TimeSpan.FromSeconds(histogram.CountBelow(70) / spO2Signal.Info.SamplingRate);
					spO2Below70MinutesAll.Text = FormatSpO2Values(t, tt);

					t = System.TimeSpan.FromSeconds(histogram.CountBelow(75) / spO2Signal.Info.SamplingRate);
					spO2Below75MinutesAll.Text = FormatSpO2Values(t, tt);
				
					t = System.TimeSpan.FromSeconds(histogram.CountBelow(80) / spO2Signal.Info.SamplingRate);
					spO2Below80MinutesAll.Text = FormatSpO2Values(t, tt);
				
					t = System.TimeSpan.FromSeconds(histogram.CountBelow(85) / spO2Signal.Info.SamplingRate);
					spO2Below85MinutesAll.Text = FormatSpO2Values(t, tt);
				
					t = System.TimeSpan.FromSeconds(histogram.CountBelow(90) / spO2Signal.Info.SamplingRate);
					spO2Below90MinutesAll.Text = FormatSpO2Values(t, tt);
				
					t = System.TimeSpan.FromSeconds(histogram.CountBelow(95) / spO2Signal.Info.SamplingRate);
					spO2Below95MinutesAll.Text = FormatSpO2Values(t, tt);
				}

				// Supine periods come from Context.Statistics over the analysis periods, not from
				// StatsInPeriod.InBed as the all-position data does.
				var supinePeriods = Context.Statistics[new Periods(Context.AnalysisPeriods)][FullTypes.Position.Supine].Periods.Content;
				
				var supineHistogram = new Histogram(50, 100, 1);
				var supineCumulativeHistogram = new Histogram(50, 100, 5);

				// If there are no supine periods, nothing is read and the supine histograms stay
				// empty, so their cells and chart series are left untouched.
				if(!supinePeriods.IsEmpty) {
					reader = new SignalReader(spO2Signal, 1000, supinePeriods);
					reader.ReceiveData += (sender2, args) => {
						supineHistogram.Add(args.Data);
						supineCumulativeHistogram.Add(args.Data);
					};
					reader.Read();

					if(!supineHistogram.IsEmpty) {
						spO2AverageSupine.Text = ReportFormat.Value(supineHistogram.Average);
						spO2MinimumSupine.Text = ReportFormat.Value(supineHistogram.FirstNonEmpty.Range.Low);
				
						var tt = System.TimeSpan.FromSeconds(supineHistogram.TotalCount / spO2Signal.Info.SamplingRate);
						var t = System.TimeSpan.FromSeconds(supineHistogram.CountBelow(70) / spO2Signal.Info.SamplingRate);
						spO2Below70MinutesSupine.Text = FormatSpO2Values(t, tt);

						t = System.TimeSpan.FromSeconds(supineHistogram.CountBelow(75) / spO2Signal.Info.SamplingRate);
						spO2Below75MinutesSupine.Text = FormatSpO2Values(t, tt);
				
						t = System.TimeSpan.FromSeconds(supineHistogram.CountBelow(80) / spO2Signal.Info.SamplingRate);
						spO2Below80MinutesSupine.Text = FormatSpO2Values(t, tt);
				
						t = System.TimeSpan.FromSeconds(supineHistogram.CountBelow(85) / spO2Signal.Info.SamplingRate);
						spO2Below85MinutesSupine.Text = FormatSpO2Values(t, tt);
				
						t = System.TimeSpan.FromSeconds(supineHistogram.CountBelow(90) / spO2Signal.Info.SamplingRate);
						spO2Below90MinutesSupine.Text = FormatSpO2Values(t, tt);
				
						t = System.TimeSpan.FromSeconds(supineHistogram.CountBelow(95) / spO2Signal.Info.SamplingRate);
						spO2Below95MinutesSupine.Text = FormatSpO2Values(t, tt);
					}
				}

				// Titles are set before the emptiness checks, so the charts get translated labels
				// even with no data.
				var series = chartControl2.Series[0];
				series.AxisX.Title = CommonStrings.Strings.Report_SpO2;
				series.AxisY.Title = CommonStrings.Strings.Report_Percentage;
				chartControl2.Titles[0].Text = CommonStrings.Strings.Report_CumulativeSpO2Histogram;

				// Each point sits at a bin's high edge with the cumulative share scaled to
				// percent. The X axis runs from 100 down to 50, as in the designer code. Axis
				// settings are applied only here, when the all-position histogram is non-empty.
				if(!histogram.IsEmpty) {
					series.Points.Clear();
					foreach(var bin in histogram.Bins) {
						var y = 100 * bin.CumulativePercentage;
						var point = new DataPoint(bin.Range.High, new DoubleArray(new[] {y}), false);
						series.Points.Add(point);
					}
					series.AxisX.SmartLabels = false;
					series.AxisX.Min = 100;
					series.AxisX.Max = 50;
					series.AxisX.MajorTick = new Tick(5);

					series.AxisY.Min = 0;
					series.AxisY.Max = 100;

					series.Line.Color = System.Drawing.Color.Blue;
					series.Line.Weight = 2;
				}

				// The supine series shares the axes configured above, so only its points and line
				// style are set here.
				if(!supineHistogram.IsEmpty) {
					series = chartControl2.Series[1];
					series.Points.Clear();
					foreach(var bin in supineHistogram.Bins) {
						var y = 100 * bin.CumulativePercentage;
						var point = new DataPoint(bin.Range.High, new DoubleArray(new[] {y}), false);
						series.Points.Add(point);
					}

					series.Line.Color = System.Drawing.Color.Green;
					series.Line.Weight = 1;
				}

				series = chartControl1.Series[0];
				series.AxisX.Title = CommonStrings.Strings.Report_SpO2;
				series.AxisY.Title = CommonStrings.Strings.Report_Percentage;
				chartControl1.Titles[0].Text = CommonStrings.Strings.Report_SpO2Histogram;

				if(!cumulativeHistogram.IsEmpty) {
					series.Points.Clear();
					// Bins are reversed so bars run from high to low saturation. The format puts
					// the high edge first, so a bin from 90 to 95 is labelled "95-90".
					foreach(var bin in cumulativeHistogram.Bins.Reverse()) {
						var y = 100 * bin.Percentage;
						var label = string.Format("{1:F0}-{0:F0}", bin.Range.Low, bin.Range.High);
						var point = new DataPoint(label, new DoubleArray(new[] {y}), false);
						series.Points.Add(point);
					}
				}
				if(!supineCumulativeHistogram.IsEmpty) {
					series = chartControl1.Series[1];
					series.Points.Clear();
					foreach(var bin in supineCumulativeHistogram.Bins.Reverse()) {
						var y = 100 * bin.Percentage;
						var label = string.Format("{1:F0}-{0:F0}", bin.Range.Low, bin.Range.High);
						var point = new DataPoint(label, new DoubleArray(new[] {y}), false);
						series.Points.Add(point);
					}
				}
			}
		}

		/// <summary>
		/// Shows minutes, then the share of the total time. For example, 30 of 300 minutes passes
		/// 0.1 to PercentageCell.
		/// </summary>
		private string FormatSpO2Values(System.TimeSpan duration, System.TimeSpan totalDuration) {
			return string.Format("{0} ({1})", ReportFormat.DurationMinutes(duration), ReportFormat.PercentageCell(duration.TotalSeconds / totalDuration.TotalSeconds));
		}

		/// <summary>
		/// Supplies the in-bed statistics and periods that both calculations read, so it must be
		/// set before formatting.
		/// </summary>
		public StatsInPeriod StatsInPeriod { get; set; }

		private IReportContext _context;
		/// <summary>
		/// Gives access to the workspace and whole-study statistics used in detail_Format and
		/// CalculateSpO2Values.
		/// </summary>
		public IReportContext Context { get { return _context; } set { _context = value; } }

		/// <summary>
		/// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing) {
			// Disposes the designer container only on an explicit dispose, and skips it when no
			// components were created.
			if(disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
    }
}
