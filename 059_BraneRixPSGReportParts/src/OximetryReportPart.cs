/*
 * Fills an oximetry report page with patient details, company details, desaturation and
 * pulse-event totals, and saturation-range tables, each time the detail section's Format handler
 * runs against a loaded workspace. detail_Format first builds the pulse-marker expression in
 * InternalInitialize and then runs the Populate methods in a fixed order;
 * PopulateSummaryInformation reads the _pulseMarkers value that this step leaves behind. Every
 * statistic is drawn from StatsInPeriod.InBed, so the caller must assign both StatsInPeriod and
 * Context before the report formats. Sections that need a saturation or pulse signal are skipped
 * when that signal is absent, and their labels keep whatever text they already had.
 */
using System;
using System.ComponentModel;
using System.Linq;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.PSGReportParts;
using BraneRix.ReportEngine;
using BraneRix.Statistics;


namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// Summary description for OximetryReportPart.
    /// </summary>
    public partial class OximetryReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider
    {
        /// <summary>
        /// Backing field for Context, through which every populate method reaches the workspace,
        /// recording and application settings.
        /// </summary>
        private IReportContext _context;
        /// <summary>
        /// Stays null until InternalInitialize finds a pulse signal; it is only ever assigned,
        /// never cleared, so a value from an earlier format pass persists.
        /// </summary>
        private Expression _pulseMarkers;

        /// <summary>
        /// The controls below are created by InitializeComponent; the underscore-named labels are
        /// the ones this class writes computed text into.
        /// </summary>
        private Detail detail;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label17;
        private Label _lastNameLabel;
        private Label _firstNameLabel;
        private Label _dobLabel;
        private Label _heightLabel;
        private Label _weightLabel;
        private Label _ageLabel;
        private Label _bmiLabel;
        private Label _info1Label;
        private Label _caseRecordedOnLabel;
        private Label _idNumberLabel;
        private Label _info2Label;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label _totalEventsDesat;
        private Label label39;
        private Label _timeInEventsDesats;
        private Label _averageEventDurationDesat;
        private Label _indexDesats;
        private Label _adjustedIndexDesats;
        private Label _longestEventDesats;
        private Label _totalEventsHeart;
        private Label label53;
        private Label _timeInEventsHeart;
        private Label _averageEventDurationHeart;
        private Label _indexHeart;
        private Label _adjustedIndexHeart;
        private Label _longestEventHeart;
        private Label label73;
        private Label label74;
        private Label label75;
        private Label label76;
        private Label label77;
        private Label label78;
        private Label _oximetryAverageLowO2;
        private Label _oximetryEventsLT90;
        private Label _oximetryAverageLow02LT90;
        private Label _oximetryTimeBelow90;
        private Label _oximetryBasalO2;
        private Label _oximetryMinimumO2;
        private Label label24;
        private Label _artifactualDesats;
        private Label _artifactualHeart;
        private Shape shape2;
        private Shape shape1;
        private Line line1;
        private Line line2;
        private Label label15;
        private Label label16;
        private Label label25;
        private Label label26;
        private Label _events100to95;
        private Label _events95to90;
        private Label _events90to85;
        private Label _events85to80;
        private Label _events80to75;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label label37;
        private Label label38;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label _percentTime100;
        private Label _percentTime95;
        private Label _percentTime90;
        private Label _percentTime85;
        private Label _percentTime80;
        private Label _companyNameLabel;
        private Line line3;

        public OximetryReportPart()
        {
            // Must run first, because it creates the labels that the following lines resize.
            InitializeComponent();

            // Double the width of the label
            Label label = label2;
            // Doubles the existing width, so a width of 1.5 becomes 3.0 in the report's layout
            // units.
            label.Width = label.Width * 2f;

            // Adds a fixed 0.3 to label75's width; unlike label2, this is not scaled.
            label75.Width = label75.Width + 0.3f;
            // Translations are applied after resizing, to every control in the detail section.
            Utils.UpdateTranslations(this.detail.Controls);
        }

        #region IReportPart Members

        /// <summary>
        /// Always false, so this part never asks to stay on the same page as the part that follows.
        /// </summary>
        public bool KeepWithNext
        {
            get { return false; }
        }

        #endregion
        
        #region Private Event Members

        private void detail_Format(object sender, EventArgs e)
        {
            // When the workspace is missing or not loaded, nothing is populated; Context itself
            // must be non-null or reading Workspace throws.
            if (Context.Workspace != null && Context.Workspace.IsLoaded)
            {
                // Has to precede PopulateSummaryInformation, which fills the heart rows only when
                // _pulseMarkers is set.
                InternalInitialize();

                PopulateCompanyName();
                PopulatePatientInformation();
                PopulateOximetryInformation();
                PopulateOximetryRangeInformation();

                PopulateSummaryInformation();
            }
        }

        private void PopulateCompanyName()
        {
            // With no settings object, the company label and label1 are left unchanged.
            if (Context.Workspace.Application.Settings != null)
            {
                // Starts from the company name and appends address, website and email, each on a
                // new line only when it is non-empty; a name plus email alone gives two lines.
                if (string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyName) == false)
                {
                    string text = Context.Workspace.Application.Settings.CompanyName;

                    if (string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyAddress) == false)
                    {
                        text += Environment.NewLine;
                        text += Context.Workspace.Application.Settings.CompanyAddress;
                    }
                    if (string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyWebSite) == false)
                    {
                        text += Environment.NewLine;
                        text += Context.Workspace.Application.Settings.CompanyWebSite;
                    }
                    if (string.IsNullOrEmpty(Context.Workspace.Application.Settings.CompanyEmail) == false)
                    {
                        text += Environment.NewLine;
                        text += Context.Workspace.Application.Settings.CompanyEmail;
                    }

                    _companyNameLabel.Text = text;
                }
                else
                {
                    // With no company name, the label is blanked and hidden, and label1 is widened
                    // by the hidden label's width to take over its space.
                    _companyNameLabel.Text = String.Empty;
                    _companyNameLabel.Visible = false;

                    label1.Width = label1.Width + _companyNameLabel.Width;
                }
            }
        }

        private void InternalInitialize()
        {
            // Without a pulse signal, _pulseMarkers is not set and the heart-rate rows are skipped
            // later.
            ISignal pulseSignal = SignalUtility.GetPulseSignal(Context.Workspace);
            if (pulseSignal != null)
            {
                // Selects markers on the pulse signal's type that are either bradycardia or
                // tachycardia, combining Expression operands with & and |.
                _pulseMarkers =
                    (Expression)pulseSignal.Info.Type &
                    ((Expression)FullTypes.Arrhythmia.Bradycardia |
                     (Expression)FullTypes.Arrhythmia.Tachycardia);
            }
        }

        private void PopulateOximetryRangeInformation()
        {
            IStatistics statsInBed = StatsInPeriod.InBed;
            ISignal oximetrySignal = SignalUtility.GetSaturationSignal(Context.Workspace);
            if (oximetrySignal != null)
            {
                // Get all values between 50 and 100
                ISignalStatistics statsInRange = statsInBed.Signal(oximetrySignal)[(double x) => x > 50.0 && x <= 100.0];
                // The denominator is the whole in-bed duration, not just the time whose readings
                // fall in the 50–100 band.
                double bedPeriodSeconds = statsInBed.Periods.TotalDuration.TotalSeconds;

                // Each row is cumulative: time below 90 also counts toward the row for below 95.
                // For example, 1,800 s below 90 over 28,800 s in bed gives 0.0625, which is passed
                // to PercentageCell0.
                _percentTime100.Text = ReportFormat.PercentageCell0(statsInRange[(double x) => x < 100.0].Periods.TotalDuration.TotalSeconds / bedPeriodSeconds);
                _percentTime95.Text = ReportFormat.PercentageCell0(statsInRange[(double x) => x < 95.0].Periods.TotalDuration.TotalSeconds / bedPeriodSeconds);
                _percentTime90.Text = ReportFormat.PercentageCell0(statsInRange[(double x) => x < 90.0].Periods.TotalDuration.TotalSeconds / bedPeriodSeconds);
                _percentTime85.Text = ReportFormat.PercentageCell0(statsInRange[(double x) => x < 85.0].Periods.TotalDuration.TotalSeconds / bedPeriodSeconds);
                _percentTime80.Text = ReportFormat.PercentageCell0(statsInRange[(double x) => x < 80.0].Periods.TotalDuration.TotalSeconds / bedPeriodSeconds);

                // Reuses the variable for saturation statistics inside desaturation markers only;
                // the next rows count epochs by their minimum value.
                statsInRange = statsInBed[(Expression)FullTypes.OxygenSaturation.Drop].Signal(oximetrySignal);
                // Each band excludes its lower bound and includes its upper one, so an epoch with
                // a minimum of exactly 90.0 falls in the 85–90 row. Epochs whose minimum is 75 or
                // lower appear in no row.
                _events100to95.Text = ReportFormat.Count(statsInRange.Epochs[(IEpoch x) => x.Min > 95.0 && x.Min <= 100.0].Periods.Count);
                _events95to90.Text = ReportFormat.Count(statsInRange.Epochs[(IEpoch x) => x.Min > 90.0 && x.Min <= 95.0].Periods.Count);
                _events90to85.Text = ReportFormat.Count(statsInRange.Epochs[(IEpoch x) => x.Min > 85.0 && x.Min <= 90.0].Periods.Count);
                _events85to80.Text = ReportFormat.Count(statsInRange.Epochs[(IEpoch x) => x.Min > 80.0 && x.Min <= 85.0].Periods.Count);
                _events80to75.Text = ReportFormat.Count(statsInRange.Epochs[(IEpoch x) => x.Min > 75.0 && x.Min <= 80.0].Periods.Count);
            }
        }

        private void PopulateSummaryInformation()
        {
            IStatistics statsInBed = StatsInPeriod.InBed;

            // These desaturation rows need no signal lookup, because they are read straight from
            // the in-bed markers.
            _totalEventsDesat.Text = ReportFormat.Count(statsInBed.Markers[(Expression)FullTypes.OxygenSaturation.Drop].Periods.Count);
            _timeInEventsDesats.Text = ReportFormat.DurationMinutes(statsInBed.Markers[(Expression)FullTypes.OxygenSaturation.Drop].Periods.TotalDuration, false);
            _averageEventDurationDesat.Text = ReportFormat.DurationSeconds(statsInBed.Markers[(Expression)FullTypes.OxygenSaturation.Drop].Periods.AverageDuration, false);
            // Index is the number of desaturation events per hour of in-bed time.
            _indexDesats.Text = ReportFormat.Index0(statsInBed.Markers[(Expression)FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);

            ISignal signal = SignalUtility.GetSaturationSignal(Context.Workspace);
            if (signal != null)
            {
                // Fraction of in-bed time marked as artifact on the saturation signal's type.
                _artifactualDesats.Text = ReportFormat.PercentageCell0(statsInBed.AsReference()[(Expression)FullTypes.Signal.Artifact & (Expression)signal.Info.Type].Periods.DurationPercentage);
                // The heart row copies the saturation artifact figure rather than computing one
                // from the pulse signal.
                _artifactualHeart.Text = _artifactualDesats.Text;
            }

            // In-bed statistics with artifact periods excluded; the adjusted indices count events
            // per hour over this reduced set.
            IStatistics adjust = statsInBed[!(Expression)FullTypes.Signal.Artifact];
            _adjustedIndexDesats.Text = ReportFormat.Index0(adjust.Markers[(Expression)FullTypes.OxygenSaturation.Drop].Periods.CountPerHour);

            _longestEventDesats.Text = ReportFormat.DurationSeconds(statsInBed.Markers[(Expression)FullTypes.OxygenSaturation.Drop].Periods.LongestDuration, false);

            // With no pulse markers, the six heart labels keep their existing text.
            if (_pulseMarkers != null)
            {
                _totalEventsHeart.Text = ReportFormat.Count(statsInBed.Markers[_pulseMarkers].Periods.Count);
                _timeInEventsHeart.Text = ReportFormat.DurationMinutes(statsInBed.Markers[_pulseMarkers].Periods.TotalDuration, false);
                _averageEventDurationHeart.Text = ReportFormat.DurationSeconds(statsInBed.Markers[_pulseMarkers].Periods.AverageDuration, false);
                _indexHeart.Text = ReportFormat.Index0(statsInBed.Markers[_pulseMarkers].Periods.CountPerHour);
                _adjustedIndexHeart.Text = ReportFormat.Index0(adjust.Markers[_pulseMarkers].Periods.CountPerHour);
                _longestEventHeart.Text = ReportFormat.DurationSeconds(statsInBed.Markers[_pulseMarkers].Periods.LongestDuration);
            }
        }

        private void PopulateOximetryInformation()
        {
            IStatistics statsInBed = StatsInPeriod.InBed;

            ISignal oximetrySignal = SignalUtility.GetSaturationSignal(Context.Workspace);
            if (oximetrySignal != null)
            {
                // Get mean of desaturatations
                double meanDownSaturationValue = 0;
                double meanDownSaturationValueLT90 = 0;
                int meanDownSaturationCount = 0;
                int meanDownSaturationCountLT90 = 0;
                foreach (ISignalStatistics statsInMarker in statsInBed[(Expression)FullTypes.OxygenSaturation.Drop].Signal(oximetrySignal).All)
                {
                    // Uses the lowest saturation within each desaturation marker and skips NaN
                    // minima. For minima 88, 92, NaN and 85, the mean is 265/3 ≈ 88.3; the
                    // below-90 mean is 86.5 and the below-90 count is 2.
                    double value = statsInMarker.Min.Value;
                    if (double.IsNaN(value) == false)
                    {
                        meanDownSaturationValue += value;
                        meanDownSaturationCount++;

                        if (value < 90)
                        {
                            meanDownSaturationValueLT90 += value;
                            meanDownSaturationCountLT90++;
                        }
                    }
                }
                // These guards avoid division by zero; when no events qualify, the labels are left
                // untouched.
                if (meanDownSaturationCount > 0)
                {
                    _oximetryAverageLowO2.Text = ReportFormat.Value0(meanDownSaturationValue / meanDownSaturationCount);
                }
                if (meanDownSaturationCountLT90 > 0)
                {
                    _oximetryAverageLow02LT90.Text = ReportFormat.Value0(meanDownSaturationValueLT90 / meanDownSaturationCountLT90);
                    // The below-90 event count comes from this loop, not from the range table's
                    // bands.
                    _oximetryEventsLT90.Text = ReportFormat.Count(meanDownSaturationCountLT90);
                }

                // Get all values between 50 and 100
                ISignalStatistics statsInRange = statsInBed.Signal(oximetrySignal)[(double x) => x > 50.0 && x <= 100.0];
                // Counts only readings above 50, so values at or below 50 never add to the time
                // below 90.
                _oximetryTimeBelow90.Text = ReportFormat.DurationMinutes(statsInRange[(double x) => x < 90.0].Periods.TotalDuration, false);
                // The minimum is taken over the 50–100 band, so lower readings are ignored.
                _oximetryMinimumO2.Text = ReportFormat.Value0(statsInRange.Min.Value);

                // Widens each desaturation marker by 40 seconds and inverts the result within the
                // span enclosing the in-bed periods, leaving in-bed time away from any
                // desaturation and its margin.
                Periods periodsNotInDesaturation =
                    statsInBed[(Expression)FullTypes.OxygenSaturation.Drop].
                    ExpandMarkerPeriodsBy(TimeSpan.FromSeconds(40.0)).Periods.
                    Content.
                    Inverted(statsInBed.Periods.Content.Enclosing);

                // Unlike the earlier filters, this one excludes exactly 100, so basal saturation
                // is the average of readings above 50 and below 100 outside desaturations.
                statsInRange =
                    statsInBed[periodsNotInDesaturation].
                    Signal(oximetrySignal)[(double x) => x > 50.0 && x < 100.0];
                _oximetryBasalO2.Text = ReportFormat.Value0(statsInRange.Average);
            }
        }

        private void PopulatePatientInformation()
        {
            IRecordingInfo recordingInfo = Context.Workspace.Recording.Info;

            _lastNameLabel.Text = recordingInfo.SubjectInfo.LastName;
            _firstNameLabel.Text = recordingInfo.SubjectInfo.FirstName;
            // A missing date of birth shows ReportFormat.Empty.
            _dobLabel.Text = recordingInfo.SubjectInfo.DateOfBirth == null ? ReportFormat.Empty : recordingInfo.SubjectInfo.DateOfBirth.Value.ToShortDateString();

            // The unit system comes from the integer setting "UnitSystem", which falls back to 0
            // when no settings object exists; the integer is cast straight to the enum.
            SystemUnits.UnitSystem units = (SystemUnits.UnitSystem)(Context.Workspace.Application.Settings != null ? Context.Workspace.Application.Settings.GetIntValue("UnitSystem", 0) : 0);
            SystemUnits currentUnits = new SystemUnits(units);

            // Height and weight are written only when positive, converted to the chosen unit
            // system, with the unit name upper-cased after the value.
            if (recordingInfo.SubjectInfo.Height > 0)
            {
                _heightLabel.Text = ReportFormat.Value0(currentUnits.ToLength(recordingInfo.SubjectInfo.Height)) + " " + currentUnits.LengthUnit.ToUpper();
            }
            if (recordingInfo.SubjectInfo.Weight > 0)
            {
                _weightLabel.Text = ReportFormat.Value0(currentUnits.ToWeight(recordingInfo.SubjectInfo.Weight)) + " " + currentUnits.WeightUnit.ToUpper();
            }

            // Age defaults to empty. It is shown only when the recording start is known, and it is
            // computed at today's date rather than at the recording start.
            _ageLabel.Text = ReportFormat.Empty;
            if (recordingInfo.RecordingStart.HasValue == true)
            {
                if (recordingInfo.SubjectInfo.GetAgeAt(DateTime.Today).HasValue == true)
                {
                    _ageLabel.Text = recordingInfo.SubjectInfo.GetAgeAt(DateTime.Today).Value.ToString();
                }
            }

            _bmiLabel.Text = ReportFormat.Value(recordingInfo.SubjectInfo.BMI);
            _idNumberLabel.Text = recordingInfo.SubjectInfo.ID;
            // Start 22:15, stop 06:45 and an 8.5-hour duration give "<short date> 22:15-06:45(8.5
            // HR)"; the date part follows the current culture.
            _caseRecordedOnLabel.Text = string.Format("{0} {1}-{2}({3:F1} HR)",
                Context.Workspace.Recording.StartTime.ToShortDateString(),
                Context.Workspace.Recording.StartTime.ToString("HH:mm"),
                Context.Workspace.Recording.StopTime.ToString("HH:mm"),
                Context.Workspace.Recording.Duration.TotalHours);
        }

        #endregion

        #region IReportPeriodsProvider Members

        /// <summary>
        /// Assigned from outside through IReportPeriodsProvider; it must be non-null before
        /// formatting, because every populate method reads InBed from it.
        /// </summary>
        public StatsInPeriod StatsInPeriod
        {
            get;
            set;
        }

        #endregion

        #region IReportPeriodSection member

        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer's component container only when called from Dispose, not from a
        /// finalizer, then lets the base report release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
