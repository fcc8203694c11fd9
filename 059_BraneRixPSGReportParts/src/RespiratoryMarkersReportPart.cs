/*
 * Fills a one-section ActiveReports table with the longest apnea, obstructive, mixed-or-central,
 * hypopnea and desaturation events, plus the largest saturation drop and the lowest saturation
 * value, using in-bed statistics. Each row gets a value, a time and a date label, and some rows
 * also get a text label. The host must set Context and StatsInPeriod before the report runs,
 * because detail_Format reads both when the section is formatted. Each row is located by one of
 * three helpers: FindLongest for marker events, FindLowest for the biggest drop and FindMinumum
 * for the signal minimum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ReportEngine;
using BraneRix.Statistics;

namespace BraneRix.PSGReportParts
{
	/// <summary>
	/// Summary description for RespiratoryMarkersReportPart.
	/// </summary>
	public class RespiratoryMarkersReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, IReportPeriodsProvider
	{
		private IReportContext _context;
		
		public RespiratoryMarkersReportPart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// This runs after InitializeComponent because the detail controls it translates are
			// only created there.
			Utils.UpdateTranslations(detail.Controls);
		}

		public bool KeepWithNext
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Nothing is filled in unless a workspace is loaded; labels left unset keep the text their
		/// designer resources gave them. A row whose search finds nothing is also left as it was.
		/// </summary>
		private void detail_Format(object sender, EventArgs e)
		{
			if (Context.Workspace != null &&
				Context.Workspace.IsLoaded)
			{
				var statistics = StatsInPeriod.InBed;
				// These locals are reused by every region, so each region must assign marker
				// before it tests it.
				Marker marker;
				ISignal saturationSignal;
				double dropValue;
				
				#region Apnea
				
				marker = FindLongest(statistics.Markers[Types.Apnea].Items);
				
				if (marker != null)
				{
					_dateLongestApnea.Text = marker.Period.From.ToShortDateString();
					_timeLonestApnea.Text = marker.Period.From.ToShortTimeString();
					_valueLongestApnea.Text = ReportFormat.DurationSeconds(
						marker.Period.Duration,
                        false) + Strings.Report_Second;
				} 
				
				#endregion
				
				#region OA
				
				marker = FindLongest(statistics.Markers[FullTypes.Apnea.Obstructive].Items);
				
				if (marker != null)
				{
					_dateLongestOA.Text = marker.Period.From.ToShortDateString();;
					_timeLongestOA.Text = marker.Period.From.ToShortTimeString();;
					_valueLongestOA.Text = ReportFormat.DurationSeconds(
						marker.Period.Duration,
						false) + Strings.Report_Second;
				} 
				
				#endregion
				
				#region CA+MA
				
				// The cast to Expression makes the | combine the two apnea types, so one search
				// covers events of either type.
				marker = FindLongest(statistics.Markers[(Expression)FullTypes.Apnea.Mixed | FullTypes.Apnea.Central].Items);
				
				if (marker != null)
				{
					_dateLongestMACA.Text = marker.Period.From.ToShortDateString();;
					_timeLongestMACA.Text = marker.Period.From.ToShortTimeString();;
					_valueLongestMACA.Text = ReportFormat.DurationSeconds(
						marker.Period.Duration,
						false) + Strings.Report_Second;
				} 
				
				#endregion
				
				#region Hypopnea
				
				marker = FindLongest(statistics.Markers[Types.Hypopnea].Items);
				
				if (marker != null)
				{
					_dateLongestHyp.Text = marker.Period.From.ToShortDateString();;
					_timeLongestHyp.Text = marker.Period.From.ToShortTimeString();;
					_valueLongestHyp.Text = ReportFormat.DurationSeconds(
						marker.Period.Duration,
						false) + Strings.Report_Second;
				} 
				
				#endregion
				
				#region Desat
				
				marker = FindLongest(statistics.Markers[FullTypes.OxygenSaturation.Drop].Items);
				
				if (marker != null)
				{
					_dateLongestDesat.Text = marker.Period.From.ToShortDateString();;
					_timeLongestDesat.Text = marker.Period.From.ToShortTimeString();;
					_valueLongestDesat.Text = ReportFormat.DurationSeconds(
						marker.Period.Duration,
						false) + Strings.Report_Second;

					
					// The drop text needs the saturation signal. Without that signal, the longest
					// desaturation row still shows its duration, date and time, but its text
					// column stays empty.
					saturationSignal = SignalUtility.GetSaturationSignal(Context.Workspace);
					if (saturationSignal != null)
					{
						// This is the peak-to-peak saturation range inside the chosen event's
						// period. With f0 formatting, a range of 6.4 is shown as 6 between the
						// Drop text and the percent string.
						dropValue = statistics[marker.Period].Signal(saturationSignal).PeakToPeak;
						_otherLongestDesat.Text = string.Format("{1}: {0:f0}{2}", dropValue, Strings.Drop, Strings.Percent);
					}
				} 
				
				double value;
				// The out arguments are crossed: value receives the largest peak-to-peak range and
				// dropValue receives that item's minimum. So the value column shows the drop size
				// and the text column shows the lowest reading.
				var found = FindLowest(FullTypes.OxygenSaturation.Drop, 
				                       out value,
				                       out dropValue);
				if (found != null)
				{
					_dateLowestDesat.Text = found.From.ToShortDateString();;
					_timeLowestDesat.Text = found.From.ToShortTimeString();;
					_valueLowestDesat.Text = ReportFormat.Value(value) + Strings.Unit_Percent;
					_otherLowestDesat.Text = string.Format("{1}: {0:f0}{2}", dropValue, Strings.Lowest, Strings.Percent);
				}
				#endregion
				
				saturationSignal = SignalUtility.GetSaturationSignal(Context.Workspace);
				if (saturationSignal != null)
				{
					found = FindMinumum(saturationSignal, out value);
					if (found != null)
					{
						_dateLowestSpO2.Text = found.From.ToShortDateString();;
						_timeLowestSpO2.Text = found.From.ToShortTimeString();;
						_valueLowestSpO2.Text = ReportFormat.Value(value) + Strings.Unit_Percent;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns a one-second period that starts at the time of the signal's in-bed minimum, or
		/// null when the minimum is NaN. In both cases value receives the raw minimum.
		/// </summary>
		private Period FindMinumum(ISignal signal, out double value)
		{
			var stats = StatsInPeriod.InBed.Signal(signal);
			value = stats.Min.Value;
			
			if (!double.IsNaN(value))
			{
				return new Period(stats.Min.Time, TimeSpan.FromSeconds(1));
			}
			
			return null;
		}

		/// <summary>
		/// Returns the enclosing period of the desaturation item with the largest peak-to-peak
		/// range among saturation values above 50 and up to 100. The comparison is strict, so for
		/// ranges 4, 7, 7 the first 7 wins.
		/// </summary>
		private Period FindLowest(MarkerType markerType, out double dropValue, out double minValue)
		{
			Period result = null;
			var saturationSignal = SignalUtility.GetSaturationSignal(Context.Workspace);
			
			if (saturationSignal != null)
			{
				var dropStats = StatsInPeriod.InBed[FullTypes.OxygenSaturation.Drop].Signal(saturationSignal)[x => x > 50 && x <= 100];
				var all = dropStats.All;
				// Starting at double.MinValue lets any real range win the first comparison. If
				// there are no items, result stays null and dropValue comes back as
				// double.MinValue.
				var value = double.MinValue;
				double min = 0;

				foreach (var item in all)
				{
					if (item.PeakToPeak > value)
					{
						value = item.PeakToPeak;
						min = item.Min.Value;
						result = item.Periods.Content.Enclosing;
					}
				}
				
				dropValue = value;
				minValue = min;
			}
			else
			{
				// Without a saturation signal the method returns null, so the caller leaves the
				// lowest-desaturation row untouched.
				dropValue = 0;
				minValue = 0;
			}
			
			return result;
		}

		/// <summary>
		/// Returns item with longest duration.
		/// </summary>
		Marker FindLongest(IFindResult markers)
		{
			// An empty result gives null. Because the comparison is strict, for durations of 12 s,
			// 20 s and 20 s the first 20-second marker is kept.
			Marker result = null;
			
			foreach (Marker item in markers.ToMarkers())
			{
				if (result == null)
				{
					result = item;
				}
				else if (item.Period.Duration > result.Period.Duration)
				{
					result = item;
				}
			}
			
			return result;
		}


		
		#region IReportPart members
		/// <inheritdoc />
		public StatsInPeriod StatsInPeriod { get; set; }
		
		/// <inheritdoc />
		public IReportContext Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}
		#endregion

		/// <summary>
		/// Only the components container is disposed here; everything else is released by the base
		/// class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ActiveReports Designer generated code
		private System.ComponentModel.IContainer components;
		private DataDynamics.ActiveReports.Detail detail;
		private DataDynamics.ActiveReports.Field field1;
		private DataDynamics.ActiveReports.Field field2;
		private DataDynamics.ActiveReports.Label label3;
		private DataDynamics.ActiveReports.Label label4;
		private DataDynamics.ActiveReports.Label label2;
		private DataDynamics.ActiveReports.Label label7;
		private DataDynamics.ActiveReports.Label label9;
		private DataDynamics.ActiveReports.Label label1;
		private DataDynamics.ActiveReports.Label label5;
		private DataDynamics.ActiveReports.Label label6;
		private DataDynamics.ActiveReports.Label label8;
		private DataDynamics.ActiveReports.Label label10;
		private DataDynamics.ActiveReports.Label _valueLongestApnea;
		private DataDynamics.ActiveReports.Label _valueLongestOA;
		private DataDynamics.ActiveReports.Label _valueLongestMACA;
		private DataDynamics.ActiveReports.Label _valueLongestHyp;
		private DataDynamics.ActiveReports.Label _valueLowestSpO2;
		private DataDynamics.ActiveReports.Label _valueLowestDesat;
		private DataDynamics.ActiveReports.Label _valueLongestDesat;
		private DataDynamics.ActiveReports.Label _timeLonestApnea;
		private DataDynamics.ActiveReports.Label _timeLongestOA;
		private DataDynamics.ActiveReports.Label _timeLongestMACA;
		private DataDynamics.ActiveReports.Label _timeLongestHyp;
		private DataDynamics.ActiveReports.Label _timeLowestSpO2;
		private DataDynamics.ActiveReports.Label _timeLowestDesat;
		private DataDynamics.ActiveReports.Label _timeLongestDesat;
		private DataDynamics.ActiveReports.Label _dateLongestApnea;
		private DataDynamics.ActiveReports.Label _dateLongestOA;
		private DataDynamics.ActiveReports.Label _dateLongestMACA;
		private DataDynamics.ActiveReports.Label _dateLongestHyp;
		private DataDynamics.ActiveReports.Label _dateLowestSpO2;
		private DataDynamics.ActiveReports.Label _dateLowestDesat;
		private DataDynamics.ActiveReports.Label _dateLongestDesat;
		private DataDynamics.ActiveReports.Label label32;
		private DataDynamics.ActiveReports.Label _otherLongestApnea;
		private DataDynamics.ActiveReports.Label _otherLongestOA;
		private DataDynamics.ActiveReports.Label _otherLongestMACA;
		private DataDynamics.ActiveReports.Label _otherLongestHyp;
		private DataDynamics.ActiveReports.Label _otherLowestSpO2;
		private DataDynamics.ActiveReports.Label _otherLowestDesat;
		private DataDynamics.ActiveReports.Label _otherLongestDesat;

		/// <summary>
		/// All positions are in report units. Rows sit 0.1875 apart, starting at 0.1875 below the
		/// header row at 0. The value, time, date and text columns start at 2.5625, 3.25, 4.0625
		/// and 5. At the end, detail_Format is hooked to the section's Format event.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RespiratoryMarkersReportPart));
			this.label3 = new DataDynamics.ActiveReports.Label();
			this.label4 = new DataDynamics.ActiveReports.Label();
			this.label2 = new DataDynamics.ActiveReports.Label();
			this.label7 = new DataDynamics.ActiveReports.Label();
			this.label9 = new DataDynamics.ActiveReports.Label();
			this.label1 = new DataDynamics.ActiveReports.Label();
			this.label5 = new DataDynamics.ActiveReports.Label();
			this.label6 = new DataDynamics.ActiveReports.Label();
			this.label8 = new DataDynamics.ActiveReports.Label();
			this.label10 = new DataDynamics.ActiveReports.Label();
			this._valueLongestApnea = new DataDynamics.ActiveReports.Label();
			this._valueLongestOA = new DataDynamics.ActiveReports.Label();
			this._valueLongestMACA = new DataDynamics.ActiveReports.Label();
			this._valueLongestHyp = new DataDynamics.ActiveReports.Label();
			this._valueLowestSpO2 = new DataDynamics.ActiveReports.Label();
			this._valueLowestDesat = new DataDynamics.ActiveReports.Label();
			this._valueLongestDesat = new DataDynamics.ActiveReports.Label();
			this._timeLonestApnea = new DataDynamics.ActiveReports.Label();
			this._timeLongestOA = new DataDynamics.ActiveReports.Label();
			this._timeLongestMACA = new DataDynamics.ActiveReports.Label();
			this._timeLongestHyp = new DataDynamics.ActiveReports.Label();
			this._timeLowestSpO2 = new DataDynamics.ActiveReports.Label();
			this._timeLowestDesat = new DataDynamics.ActiveReports.Label();
			this._timeLongestDesat = new DataDynamics.ActiveReports.Label();
			this._dateLongestApnea = new DataDynamics.ActiveReports.Label();
			this._dateLongestOA = new DataDynamics.ActiveReports.Label();
			this._dateLongestMACA = new DataDynamics.ActiveReports.Label();
			this._dateLongestHyp = new DataDynamics.ActiveReports.Label();
			this._dateLowestSpO2 = new DataDynamics.ActiveReports.Label();
			this._dateLowestDesat = new DataDynamics.ActiveReports.Label();
			this._dateLongestDesat = new DataDynamics.ActiveReports.Label();
			this.label32 = new DataDynamics.ActiveReports.Label();
			this._otherLongestApnea = new DataDynamics.ActiveReports.Label();
			this._otherLongestOA = new DataDynamics.ActiveReports.Label();
			this._otherLongestMACA = new DataDynamics.ActiveReports.Label();
			this._otherLongestHyp = new DataDynamics.ActiveReports.Label();
			this._otherLowestSpO2 = new DataDynamics.ActiveReports.Label();
			this._otherLowestDesat = new DataDynamics.ActiveReports.Label();
			this._otherLongestDesat = new DataDynamics.ActiveReports.Label();
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.field1 = new DataDynamics.ActiveReports.Field();
			this.field2 = new DataDynamics.ActiveReports.Field();
			((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestApnea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestOA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestMACA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestHyp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLowestSpO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLowestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLonestApnea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestOA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestMACA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestHyp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLowestSpO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLowestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestApnea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestOA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestMACA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestHyp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLowestSpO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLowestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestApnea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestOA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestMACA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestHyp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLowestSpO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLowestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// label3
			// 
			this.label3.Border.BottomColor = System.Drawing.Color.Black;
			this.label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.LeftColor = System.Drawing.Color.Black;
			this.label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.RightColor = System.Drawing.Color.Black;
			this.label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.TopColor = System.Drawing.Color.Black;
			this.label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Height = 0.1875F;
			this.label3.HyperLink = null;
			this.label3.Left = 0.125F;
			this.label3.Name = "label3";
			resources.ApplyResources(this.label3, "label3");
			this.label3.Top = 0.375F;
			this.label3.Width = 2.375F;
			// 
			// label4
			// 
			this.label4.Border.BottomColor = System.Drawing.Color.Black;
			this.label4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label4.Border.LeftColor = System.Drawing.Color.Black;
			this.label4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label4.Border.RightColor = System.Drawing.Color.Black;
			this.label4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label4.Border.TopColor = System.Drawing.Color.Black;
			this.label4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label4.Height = 0.1875F;
			this.label4.HyperLink = null;
			this.label4.Left = 0.125F;
			this.label4.Name = "label4";
			resources.ApplyResources(this.label4, "label4");
			this.label4.Top = 0.5625F;
			this.label4.Width = 2.375F;
			// 
			// label2
			// 
			this.label2.Border.BottomColor = System.Drawing.Color.Black;
			this.label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Border.LeftColor = System.Drawing.Color.Black;
			this.label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Border.RightColor = System.Drawing.Color.Black;
			this.label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Border.TopColor = System.Drawing.Color.Black;
			this.label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Height = 0.1875F;
			this.label2.HyperLink = null;
			this.label2.Left = 0.0625F;
			this.label2.Name = "label2";
			resources.ApplyResources(this.label2, "label2");
			this.label2.Top = 0.1875F;
			this.label2.Width = 2.4375F;
			// 
			// label7
			// 
			this.label7.Border.BottomColor = System.Drawing.Color.Black;
			this.label7.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Border.LeftColor = System.Drawing.Color.Black;
			this.label7.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Border.RightColor = System.Drawing.Color.Black;
			this.label7.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Border.TopColor = System.Drawing.Color.Black;
			this.label7.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label7.Height = 0.1875F;
			this.label7.HyperLink = null;
			this.label7.Left = 2.5F;
			this.label7.Name = "label7";
			resources.ApplyResources(this.label7, "label7");
			this.label7.Top = 0F;
			this.label7.Width = 0.75F;
			// 
			// label9
			// 
			this.label9.Border.BottomColor = System.Drawing.Color.Black;
			this.label9.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Border.LeftColor = System.Drawing.Color.Black;
			this.label9.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Border.RightColor = System.Drawing.Color.Black;
			this.label9.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Border.TopColor = System.Drawing.Color.Black;
			this.label9.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label9.Height = 0.1875F;
			this.label9.HyperLink = null;
			this.label9.Left = 3.25F;
			this.label9.Name = "label9";
			resources.ApplyResources(this.label9, "label9");
			this.label9.Top = 0F;
			this.label9.Width = 0.75F;
			// 
			// label1
			// 
			this.label1.Border.BottomColor = System.Drawing.Color.Black;
			this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label1.Border.LeftColor = System.Drawing.Color.Black;
			this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label1.Border.RightColor = System.Drawing.Color.Black;
			this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label1.Border.TopColor = System.Drawing.Color.Black;
			this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label1.Height = 0.1875F;
			this.label1.HyperLink = null;
			this.label1.Left = 0.0625F;
			this.label1.Name = "label1";
			resources.ApplyResources(this.label1, "label1");
			this.label1.Top = 0.9375F;
			this.label1.Width = 2.4375F;
			// 
			// label5
			// 
			this.label5.Border.BottomColor = System.Drawing.Color.Black;
			this.label5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.LeftColor = System.Drawing.Color.Black;
			this.label5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.RightColor = System.Drawing.Color.Black;
			this.label5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.TopColor = System.Drawing.Color.Black;
			this.label5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Height = 0.1875F;
			this.label5.HyperLink = null;
			this.label5.Left = 0.0625F;
			this.label5.Name = "label5";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Top = 1.125F;
			this.label5.Width = 2.4375F;
			// 
			// label6
			// 
			this.label6.Border.BottomColor = System.Drawing.Color.Black;
			this.label6.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.LeftColor = System.Drawing.Color.Black;
			this.label6.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.RightColor = System.Drawing.Color.Black;
			this.label6.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.TopColor = System.Drawing.Color.Black;
			this.label6.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Height = 0.1875F;
			this.label6.HyperLink = null;
			this.label6.Left = 4F;
			this.label6.Name = "label6";
			resources.ApplyResources(this.label6, "label6");
			this.label6.Top = 0F;
			this.label6.Width = 1F;
			// 
			// label8
			// 
			this.label8.Border.BottomColor = System.Drawing.Color.Black;
			this.label8.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Border.LeftColor = System.Drawing.Color.Black;
			this.label8.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Border.RightColor = System.Drawing.Color.Black;
			this.label8.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Border.TopColor = System.Drawing.Color.Black;
			this.label8.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label8.Height = 0.1875F;
			this.label8.HyperLink = null;
			this.label8.Left = 0.0625F;
			this.label8.Name = "label8";
			resources.ApplyResources(this.label8, "label8");
			this.label8.Top = 0.75F;
			this.label8.Width = 2.4375F;
			// 
			// label10
			// 
			this.label10.Border.BottomColor = System.Drawing.Color.Black;
			this.label10.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Border.LeftColor = System.Drawing.Color.Black;
			this.label10.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Border.RightColor = System.Drawing.Color.Black;
			this.label10.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Border.TopColor = System.Drawing.Color.Black;
			this.label10.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label10.Height = 0.1875F;
			this.label10.HyperLink = null;
			this.label10.Left = 0.0625F;
			this.label10.Name = "label10";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Top = 1.3125F;
			this.label10.Width = 2.4375F;
			// 
			// _valueLongestApnea
			// 
			this._valueLongestApnea.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLongestApnea.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestApnea.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLongestApnea.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestApnea.Border.RightColor = System.Drawing.Color.Black;
			this._valueLongestApnea.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestApnea.Border.TopColor = System.Drawing.Color.Black;
			this._valueLongestApnea.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestApnea.Height = 0.1875F;
			this._valueLongestApnea.HyperLink = null;
			this._valueLongestApnea.Left = 2.5625F;
			this._valueLongestApnea.Name = "_valueLongestApnea";
			resources.ApplyResources(this._valueLongestApnea, "_valueLongestApnea");
			this._valueLongestApnea.Top = 0.1875F;
			this._valueLongestApnea.Width = 0.625F;
			// 
			// _valueLongestOA
			// 
			this._valueLongestOA.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLongestOA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestOA.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLongestOA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestOA.Border.RightColor = System.Drawing.Color.Black;
			this._valueLongestOA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestOA.Border.TopColor = System.Drawing.Color.Black;
			this._valueLongestOA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestOA.Height = 0.1875F;
			this._valueLongestOA.HyperLink = null;
			this._valueLongestOA.Left = 2.5625F;
			this._valueLongestOA.Name = "_valueLongestOA";
			resources.ApplyResources(this._valueLongestOA, "_valueLongestOA");
			this._valueLongestOA.Text = null;
			this._valueLongestOA.Top = 0.375F;
			this._valueLongestOA.Width = 0.625F;
			// 
			// _valueLongestMACA
			// 
			this._valueLongestMACA.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLongestMACA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestMACA.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLongestMACA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestMACA.Border.RightColor = System.Drawing.Color.Black;
			this._valueLongestMACA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestMACA.Border.TopColor = System.Drawing.Color.Black;
			this._valueLongestMACA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestMACA.Height = 0.1875F;
			this._valueLongestMACA.HyperLink = null;
			this._valueLongestMACA.Left = 2.5625F;
			this._valueLongestMACA.Name = "_valueLongestMACA";
			resources.ApplyResources(this._valueLongestMACA, "_valueLongestMACA");
			this._valueLongestMACA.Text = null;
			this._valueLongestMACA.Top = 0.5625F;
			this._valueLongestMACA.Width = 0.625F;
			// 
			// _valueLongestHyp
			// 
			this._valueLongestHyp.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLongestHyp.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestHyp.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLongestHyp.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestHyp.Border.RightColor = System.Drawing.Color.Black;
			this._valueLongestHyp.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestHyp.Border.TopColor = System.Drawing.Color.Black;
			this._valueLongestHyp.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestHyp.Height = 0.1875F;
			this._valueLongestHyp.HyperLink = null;
			this._valueLongestHyp.Left = 2.5625F;
			this._valueLongestHyp.Name = "_valueLongestHyp";
			resources.ApplyResources(this._valueLongestHyp, "_valueLongestHyp");
			this._valueLongestHyp.Text = null;
			this._valueLongestHyp.Top = 0.75F;
			this._valueLongestHyp.Width = 0.625F;
			// 
			// _valueLowestSpO2
			// 
			this._valueLowestSpO2.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLowestSpO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestSpO2.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLowestSpO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestSpO2.Border.RightColor = System.Drawing.Color.Black;
			this._valueLowestSpO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestSpO2.Border.TopColor = System.Drawing.Color.Black;
			this._valueLowestSpO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestSpO2.Height = 0.1875F;
			this._valueLowestSpO2.HyperLink = null;
			this._valueLowestSpO2.Left = 2.5625F;
			this._valueLowestSpO2.Name = "_valueLowestSpO2";
			resources.ApplyResources(this._valueLowestSpO2, "_valueLowestSpO2");
			this._valueLowestSpO2.Text = null;
			this._valueLowestSpO2.Top = 0.9375F;
			this._valueLowestSpO2.Width = 0.625F;
			// 
			// _valueLowestDesat
			// 
			this._valueLowestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLowestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLowestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._valueLowestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._valueLowestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLowestDesat.Height = 0.1875F;
			this._valueLowestDesat.HyperLink = null;
			this._valueLowestDesat.Left = 2.5625F;
			this._valueLowestDesat.Name = "_valueLowestDesat";
			resources.ApplyResources(this._valueLowestDesat, "_valueLowestDesat");
			this._valueLowestDesat.Text = null;
			this._valueLowestDesat.Top = 1.125F;
			this._valueLowestDesat.Width = 0.625F;
			// 
			// _valueLongestDesat
			// 
			this._valueLongestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._valueLongestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._valueLongestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._valueLongestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._valueLongestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._valueLongestDesat.Height = 0.1875F;
			this._valueLongestDesat.HyperLink = null;
			this._valueLongestDesat.Left = 2.5625F;
			this._valueLongestDesat.Name = "_valueLongestDesat";
			resources.ApplyResources(this._valueLongestDesat, "_valueLongestDesat");
			this._valueLongestDesat.Text = null;
			this._valueLongestDesat.Top = 1.3125F;
			this._valueLongestDesat.Width = 0.625F;
			// 
			// _timeLonestApnea
			// 
			this._timeLonestApnea.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLonestApnea.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLonestApnea.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLonestApnea.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLonestApnea.Border.RightColor = System.Drawing.Color.Black;
			this._timeLonestApnea.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLonestApnea.Border.TopColor = System.Drawing.Color.Black;
			this._timeLonestApnea.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLonestApnea.Height = 0.1875F;
			this._timeLonestApnea.HyperLink = null;
			this._timeLonestApnea.Left = 3.25F;
			this._timeLonestApnea.Name = "_timeLonestApnea";
			resources.ApplyResources(this._timeLonestApnea, "_timeLonestApnea");
			this._timeLonestApnea.Text = null;
			this._timeLonestApnea.Top = 0.1875F;
			this._timeLonestApnea.Width = 0.75F;
			// 
			// _timeLongestOA
			// 
			this._timeLongestOA.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLongestOA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestOA.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLongestOA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestOA.Border.RightColor = System.Drawing.Color.Black;
			this._timeLongestOA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestOA.Border.TopColor = System.Drawing.Color.Black;
			this._timeLongestOA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestOA.Height = 0.1875F;
			this._timeLongestOA.HyperLink = null;
			this._timeLongestOA.Left = 3.25F;
			this._timeLongestOA.Name = "_timeLongestOA";
			resources.ApplyResources(this._timeLongestOA, "_timeLongestOA");
			this._timeLongestOA.Text = null;
			this._timeLongestOA.Top = 0.375F;
			this._timeLongestOA.Width = 0.75F;
			// 
			// _timeLongestMACA
			// 
			this._timeLongestMACA.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLongestMACA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestMACA.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLongestMACA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestMACA.Border.RightColor = System.Drawing.Color.Black;
			this._timeLongestMACA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestMACA.Border.TopColor = System.Drawing.Color.Black;
			this._timeLongestMACA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestMACA.Height = 0.1875F;
			this._timeLongestMACA.HyperLink = null;
			this._timeLongestMACA.Left = 3.25F;
			this._timeLongestMACA.Name = "_timeLongestMACA";
			resources.ApplyResources(this._timeLongestMACA, "_timeLongestMACA");
			this._timeLongestMACA.Text = null;
			this._timeLongestMACA.Top = 0.5625F;
			this._timeLongestMACA.Width = 0.75F;
			// 
			// _timeLongestHyp
			// 
			this._timeLongestHyp.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLongestHyp.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestHyp.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLongestHyp.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestHyp.Border.RightColor = System.Drawing.Color.Black;
			this._timeLongestHyp.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestHyp.Border.TopColor = System.Drawing.Color.Black;
			this._timeLongestHyp.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestHyp.Height = 0.1875F;
			this._timeLongestHyp.HyperLink = null;
			this._timeLongestHyp.Left = 3.25F;
			this._timeLongestHyp.Name = "_timeLongestHyp";
			resources.ApplyResources(this._timeLongestHyp, "_timeLongestHyp");
			this._timeLongestHyp.Text = null;
			this._timeLongestHyp.Top = 0.75F;
			this._timeLongestHyp.Width = 0.75F;
			// 
			// _timeLowestSpO2
			// 
			this._timeLowestSpO2.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLowestSpO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestSpO2.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLowestSpO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestSpO2.Border.RightColor = System.Drawing.Color.Black;
			this._timeLowestSpO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestSpO2.Border.TopColor = System.Drawing.Color.Black;
			this._timeLowestSpO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestSpO2.Height = 0.1875F;
			this._timeLowestSpO2.HyperLink = null;
			this._timeLowestSpO2.Left = 3.25F;
			this._timeLowestSpO2.Name = "_timeLowestSpO2";
			resources.ApplyResources(this._timeLowestSpO2, "_timeLowestSpO2");
			this._timeLowestSpO2.Text = null;
			this._timeLowestSpO2.Top = 0.9375F;
			this._timeLowestSpO2.Width = 0.75F;
			// 
			// _timeLowestDesat
			// 
			this._timeLowestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLowestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLowestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._timeLowestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._timeLowestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLowestDesat.Height = 0.1875F;
			this._timeLowestDesat.HyperLink = null;
			this._timeLowestDesat.Left = 3.25F;
			this._timeLowestDesat.Name = "_timeLowestDesat";
			resources.ApplyResources(this._timeLowestDesat, "_timeLowestDesat");
			this._timeLowestDesat.Text = null;
			this._timeLowestDesat.Top = 1.125F;
			this._timeLowestDesat.Width = 0.75F;
			// 
			// _timeLongestDesat
			// 
			this._timeLongestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._timeLongestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._timeLongestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._timeLongestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._timeLongestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._timeLongestDesat.Height = 0.1875F;
			this._timeLongestDesat.HyperLink = null;
			this._timeLongestDesat.Left = 3.25F;
			this._timeLongestDesat.Name = "_timeLongestDesat";
			resources.ApplyResources(this._timeLongestDesat, "_timeLongestDesat");
			this._timeLongestDesat.Text = null;
			this._timeLongestDesat.Top = 1.3125F;
			this._timeLongestDesat.Width = 0.75F;
			// 
			// _dateLongestApnea
			// 
			this._dateLongestApnea.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLongestApnea.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestApnea.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLongestApnea.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestApnea.Border.RightColor = System.Drawing.Color.Black;
			this._dateLongestApnea.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestApnea.Border.TopColor = System.Drawing.Color.Black;
			this._dateLongestApnea.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestApnea.Height = 0.1875F;
			this._dateLongestApnea.HyperLink = null;
			this._dateLongestApnea.Left = 4.0625F;
			this._dateLongestApnea.Name = "_dateLongestApnea";
			resources.ApplyResources(this._dateLongestApnea, "_dateLongestApnea");
			this._dateLongestApnea.Text = null;
			this._dateLongestApnea.Top = 0.1875F;
			this._dateLongestApnea.Width = 0.875F;
			// 
			// _dateLongestOA
			// 
			this._dateLongestOA.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLongestOA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestOA.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLongestOA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestOA.Border.RightColor = System.Drawing.Color.Black;
			this._dateLongestOA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestOA.Border.TopColor = System.Drawing.Color.Black;
			this._dateLongestOA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestOA.Height = 0.1875F;
			this._dateLongestOA.HyperLink = null;
			this._dateLongestOA.Left = 4.0625F;
			this._dateLongestOA.Name = "_dateLongestOA";
			resources.ApplyResources(this._dateLongestOA, "_dateLongestOA");
			this._dateLongestOA.Text = null;
			this._dateLongestOA.Top = 0.375F;
			this._dateLongestOA.Width = 0.875F;
			// 
			// _dateLongestMACA
			// 
			this._dateLongestMACA.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLongestMACA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestMACA.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLongestMACA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestMACA.Border.RightColor = System.Drawing.Color.Black;
			this._dateLongestMACA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestMACA.Border.TopColor = System.Drawing.Color.Black;
			this._dateLongestMACA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestMACA.Height = 0.1875F;
			this._dateLongestMACA.HyperLink = null;
			this._dateLongestMACA.Left = 4.0625F;
			this._dateLongestMACA.Name = "_dateLongestMACA";
			resources.ApplyResources(this._dateLongestMACA, "_dateLongestMACA");
			this._dateLongestMACA.Text = null;
			this._dateLongestMACA.Top = 0.5625F;
			this._dateLongestMACA.Width = 0.875F;
			// 
			// _dateLongestHyp
			// 
			this._dateLongestHyp.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLongestHyp.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestHyp.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLongestHyp.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestHyp.Border.RightColor = System.Drawing.Color.Black;
			this._dateLongestHyp.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestHyp.Border.TopColor = System.Drawing.Color.Black;
			this._dateLongestHyp.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestHyp.Height = 0.1875F;
			this._dateLongestHyp.HyperLink = null;
			this._dateLongestHyp.Left = 4.0625F;
			this._dateLongestHyp.Name = "_dateLongestHyp";
			resources.ApplyResources(this._dateLongestHyp, "_dateLongestHyp");
			this._dateLongestHyp.Text = null;
			this._dateLongestHyp.Top = 0.75F;
			this._dateLongestHyp.Width = 0.875F;
			// 
			// _dateLowestSpO2
			// 
			this._dateLowestSpO2.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLowestSpO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestSpO2.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLowestSpO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestSpO2.Border.RightColor = System.Drawing.Color.Black;
			this._dateLowestSpO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestSpO2.Border.TopColor = System.Drawing.Color.Black;
			this._dateLowestSpO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestSpO2.Height = 0.1875F;
			this._dateLowestSpO2.HyperLink = null;
			this._dateLowestSpO2.Left = 4.0625F;
			this._dateLowestSpO2.Name = "_dateLowestSpO2";
			resources.ApplyResources(this._dateLowestSpO2, "_dateLowestSpO2");
			this._dateLowestSpO2.Text = null;
			this._dateLowestSpO2.Top = 0.9375F;
			this._dateLowestSpO2.Width = 0.875F;
			// 
			// _dateLowestDesat
			// 
			this._dateLowestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLowestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLowestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._dateLowestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._dateLowestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLowestDesat.Height = 0.1875F;
			this._dateLowestDesat.HyperLink = null;
			this._dateLowestDesat.Left = 4.0625F;
			this._dateLowestDesat.Name = "_dateLowestDesat";
			resources.ApplyResources(this._dateLowestDesat, "_dateLowestDesat");
			this._dateLowestDesat.Text = null;
			this._dateLowestDesat.Top = 1.125F;
			this._dateLowestDesat.Width = 0.875F;
			// 
			// _dateLongestDesat
			// 
			this._dateLongestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._dateLongestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._dateLongestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._dateLongestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._dateLongestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateLongestDesat.Height = 0.1875F;
			this._dateLongestDesat.HyperLink = null;
			this._dateLongestDesat.Left = 4.0625F;
			this._dateLongestDesat.Name = "_dateLongestDesat";
			resources.ApplyResources(this._dateLongestDesat, "_dateLongestDesat");
			this._dateLongestDesat.Text = null;
			this._dateLongestDesat.Top = 1.3125F;
			this._dateLongestDesat.Width = 0.875F;
			// 
			// label32
			// 
			this.label32.Border.BottomColor = System.Drawing.Color.Black;
			this.label32.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label32.Border.LeftColor = System.Drawing.Color.Black;
			this.label32.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label32.Border.RightColor = System.Drawing.Color.Black;
			this.label32.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label32.Border.TopColor = System.Drawing.Color.Black;
			this.label32.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label32.Height = 0.1875F;
			this.label32.HyperLink = null;
			this.label32.Left = 5F;
			this.label32.Name = "label32";
			resources.ApplyResources(this.label32, "label32");
			this.label32.Top = 0F;
			this.label32.Width = 1.375F;
			// 
			// _otherLongestApnea
			// 
			this._otherLongestApnea.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLongestApnea.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestApnea.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLongestApnea.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestApnea.Border.RightColor = System.Drawing.Color.Black;
			this._otherLongestApnea.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestApnea.Border.TopColor = System.Drawing.Color.Black;
			this._otherLongestApnea.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestApnea.Height = 0.1875F;
			this._otherLongestApnea.HyperLink = null;
			this._otherLongestApnea.Left = 5F;
			this._otherLongestApnea.Name = "_otherLongestApnea";
			resources.ApplyResources(this._otherLongestApnea, "_otherLongestApnea");
			this._otherLongestApnea.Text = null;
			this._otherLongestApnea.Top = 0.1875F;
			this._otherLongestApnea.Width = 1.375F;
			// 
			// _otherLongestOA
			// 
			this._otherLongestOA.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLongestOA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestOA.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLongestOA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestOA.Border.RightColor = System.Drawing.Color.Black;
			this._otherLongestOA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestOA.Border.TopColor = System.Drawing.Color.Black;
			this._otherLongestOA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestOA.Height = 0.1875F;
			this._otherLongestOA.HyperLink = null;
			this._otherLongestOA.Left = 5F;
			this._otherLongestOA.Name = "_otherLongestOA";
			resources.ApplyResources(this._otherLongestOA, "_otherLongestOA");
			this._otherLongestOA.Text = null;
			this._otherLongestOA.Top = 0.375F;
			this._otherLongestOA.Width = 1.375F;
			// 
			// _otherLongestMACA
			// 
			this._otherLongestMACA.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLongestMACA.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestMACA.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLongestMACA.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestMACA.Border.RightColor = System.Drawing.Color.Black;
			this._otherLongestMACA.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestMACA.Border.TopColor = System.Drawing.Color.Black;
			this._otherLongestMACA.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestMACA.Height = 0.1875F;
			this._otherLongestMACA.HyperLink = null;
			this._otherLongestMACA.Left = 5F;
			this._otherLongestMACA.Name = "_otherLongestMACA";
			resources.ApplyResources(this._otherLongestMACA, "_otherLongestMACA");
			this._otherLongestMACA.Text = null;
			this._otherLongestMACA.Top = 0.5625F;
			this._otherLongestMACA.Width = 1.375F;
			// 
			// _otherLongestHyp
			// 
			this._otherLongestHyp.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLongestHyp.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestHyp.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLongestHyp.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestHyp.Border.RightColor = System.Drawing.Color.Black;
			this._otherLongestHyp.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestHyp.Border.TopColor = System.Drawing.Color.Black;
			this._otherLongestHyp.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestHyp.Height = 0.1875F;
			this._otherLongestHyp.HyperLink = null;
			this._otherLongestHyp.Left = 5F;
			this._otherLongestHyp.Name = "_otherLongestHyp";
			resources.ApplyResources(this._otherLongestHyp, "_otherLongestHyp");
			this._otherLongestHyp.Text = null;
			this._otherLongestHyp.Top = 0.75F;
			this._otherLongestHyp.Width = 1.375F;
			// 
			// _otherLowestSpO2
			// 
			this._otherLowestSpO2.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLowestSpO2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestSpO2.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLowestSpO2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestSpO2.Border.RightColor = System.Drawing.Color.Black;
			this._otherLowestSpO2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestSpO2.Border.TopColor = System.Drawing.Color.Black;
			this._otherLowestSpO2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestSpO2.Height = 0.1875F;
			this._otherLowestSpO2.HyperLink = null;
			this._otherLowestSpO2.Left = 5F;
			this._otherLowestSpO2.Name = "_otherLowestSpO2";
			resources.ApplyResources(this._otherLowestSpO2, "_otherLowestSpO2");
			this._otherLowestSpO2.Text = null;
			this._otherLowestSpO2.Top = 0.9375F;
			this._otherLowestSpO2.Width = 1.375F;
			// 
			// _otherLowestDesat
			// 
			this._otherLowestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLowestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLowestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._otherLowestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._otherLowestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLowestDesat.Height = 0.1875F;
			this._otherLowestDesat.HyperLink = null;
			this._otherLowestDesat.Left = 5F;
			this._otherLowestDesat.Name = "_otherLowestDesat";
			resources.ApplyResources(this._otherLowestDesat, "_otherLowestDesat");
			this._otherLowestDesat.Text = null;
			this._otherLowestDesat.Top = 1.125F;
			this._otherLowestDesat.Width = 1.375F;
			// 
			// _otherLongestDesat
			// 
			this._otherLongestDesat.Border.BottomColor = System.Drawing.Color.Black;
			this._otherLongestDesat.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestDesat.Border.LeftColor = System.Drawing.Color.Black;
			this._otherLongestDesat.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestDesat.Border.RightColor = System.Drawing.Color.Black;
			this._otherLongestDesat.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestDesat.Border.TopColor = System.Drawing.Color.Black;
			this._otherLongestDesat.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._otherLongestDesat.Height = 0.1875F;
			this._otherLongestDesat.HyperLink = null;
			this._otherLongestDesat.Left = 5F;
			this._otherLongestDesat.Name = "_otherLongestDesat";
			resources.ApplyResources(this._otherLongestDesat, "_otherLongestDesat");
			this._otherLongestDesat.Text = null;
			this._otherLongestDesat.Top = 1.3125F;
			this._otherLongestDesat.Width = 1.375F;
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label3,
            this.label4,
            this.label2,
            this.label7,
            this.label9,
            this.label1,
            this.label5,
            this.label6,
            this.label8,
            this.label10,
            this._valueLongestApnea,
            this._valueLongestOA,
            this._valueLongestMACA,
            this._valueLongestHyp,
            this._valueLowestSpO2,
            this._valueLowestDesat,
            this._valueLongestDesat,
            this._timeLonestApnea,
            this._timeLongestOA,
            this._timeLongestMACA,
            this._timeLongestHyp,
            this._timeLowestSpO2,
            this._timeLowestDesat,
            this._timeLongestDesat,
            this._dateLongestApnea,
            this._dateLongestOA,
            this._dateLongestMACA,
            this._dateLongestHyp,
            this._dateLowestSpO2,
            this._dateLowestDesat,
            this._dateLongestDesat,
            this.label32,
            this._otherLongestApnea,
            this._otherLongestOA,
            this._otherLongestMACA,
            this._otherLongestHyp,
            this._otherLowestSpO2,
            this._otherLowestDesat,
            this._otherLongestDesat});
			this.detail.Height = 1.552083F;
			this.detail.KeepTogether = true;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.detail_Format);
			// 
			// field1
			// 
			this.field1.DefaultValue = null;
			this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			this.field1.Formula = null;
			this.field1.Name = "field1";
			this.field1.Tag = null;
			// 
			// field2
			// 
			this.field2.DefaultValue = null;
			this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
			this.field2.Formula = null;
			this.field2.Name = "field2";
			this.field2.Tag = null;
			// 
			// RespiratoryMarkersReportPart
			// 
			this.MasterReport = false;
			this.CalculatedFields.Add(this.field1);
			this.CalculatedFields.Add(this.field2);
			this.PageSettings.PaperHeight = 10.5F;
			this.PageSettings.PaperWidth = 7.25F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestApnea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestOA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestMACA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestHyp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLowestSpO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLowestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._valueLongestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLonestApnea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestOA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestMACA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestHyp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLowestSpO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLowestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timeLongestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestApnea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestOA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestMACA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestHyp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLowestSpO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLowestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateLongestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestApnea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestOA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestMACA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestHyp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLowestSpO2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLowestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._otherLongestDesat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion

	}
}
