/*
 * Grid column whose value for each row is a statistic over the markers related to that row's
 * marker period. MarkerStatisticsFormat chooses the marker types, relation, trimming, expression
 * and processing mode. The number format sets display scale and decimals, and the duration format
 * scales time values. Whenever any format changes, OnPropertiesChanged rederives the unit text
 * from the processing mode. GetRawValue returns NaN whenever a value cannot be computed, and
 * GetFormattedValues shows NaN as an empty cell.
 */
using System;
using System.Drawing;
using System.Xml;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

using MarkerProcessingMode = BraneRix.DataSpreadSheet.MarkerProcessingMode;
namespace BraneRix.MarkerGridSheet {
    public class MarkerStatisticsColumn : MarkerColumn {
        #region · Fields ·

        private readonly MarkerStatisticsFormat _markerFormat;
        private readonly MarkerNumberFormat _numberFormat;
        private readonly MarkerDurationFormat _durationFormat;

        #endregion

        #region · Constructor ·

        public MarkerStatisticsColumn(string name, MarkerModel model, MarkerStatisticsFormat markerFormat)
            : base(name, Strings.EventStatistics, string.Empty, null, null, model) {
            // A null format is replaced by a default one, which the CreateColumn factory relies
            // on.
            _markerFormat = markerFormat ?? new MarkerStatisticsFormat();
            _numberFormat = new MarkerNumberFormat();
            _durationFormat = new MarkerDurationFormat();

            AddFormat(_markerFormat);
            AddFormat(_numberFormat);
            AddFormat(_durationFormat);

            // The unit is always derived from the processing mode by OnPropertiesChanged, so it is
            // not editable.
            Identity.UnitReadOnly = true;
            TextFormat.Alignment = StringAlignment.Far;

            // AddFormat raises no change event, so the initial units are set by calling the hook
            // directly.
            OnPropertiesChanged();
        }

        #endregion

        #region · Column Members

        public override string Label {
            get {
                // Appends the marker type labels in parentheses; for example, base label "S" with
                // types labelled "A" and "B" gives "S (A, B)", and no types gives "S ()".
                string label = Identity.Label + " (";
                foreach (var type in _markerFormat.MarkerTypes) {
                    var eventType = Model.Workspace.Application.Events.Types[type];
                    label += eventType.Properties.Label + ", ";
                }
                return label.TrimEnd(',', ' ') + ")";
            }
            // The setter stores only the base label, without the type list.
            set { base.Label = value; }
        }



        /// <summary>
        /// Always returns a boxed double, with NaN meaning no value.
        /// </summary>
        public override object GetRawValue(int rowIndex) {
            double rawValue = double.NaN;

            try {
                // Without a workspace or marker types the result stays NaN.
                if (Model.Workspace != null && _markerFormat.MarkerTypes != null) {
                    Marker marker = Model.GetMarkerAt(rowIndex);
                    if (marker == null) {
                        return double.NaN;
                    }

                    // Any exception from the lookups or the processing below is swallowed, so the
                    // row yields NaN.
                    try {
                        PeriodStatistics periods;
                        RelatedDelegate relatedFunction = null;
                        // Selects which reference collection of the statistics entry to read; an
                        // unknown relation throws, which ends as NaN.
                        switch (_markerFormat.Relation) {
                        case Period.Relation.Overlaps:
                             relatedFunction = delegate(IMarkerStatistics m) { return m.OverlappingReference; };
                            break;
                        case Period.Relation.StartsIn:
                            relatedFunction = delegate(IMarkerStatistics m) { return m.StartingInReference; };
                            break;
                        case Period.Relation.EndsIn:
                            relatedFunction = delegate(IMarkerStatistics m) { return m.EndingInReference; };
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                        }

                        // The entry is looked up by the row marker's period and the format's
                        // Expression; Trim chooses the trimmed periods.
                        periods = _markerFormat.Trim ?
                            relatedFunction(Model.Workspace.Statistics.Active.InAnalysis[marker.Period].Markers[_markerFormat.Expression]).Periods.Trimmed :
                            relatedFunction(Model.Workspace.Statistics.Active.InAnalysis[marker.Period].Markers[_markerFormat.Expression]).Periods;

                        switch (_markerFormat.Processing) {
                        case MarkerProcessingMode.Count:
                            rawValue = periods.Count;
                            break;
                        case MarkerProcessingMode.Index:
                            // Index is the count per hour of the related periods.
                            rawValue = periods.CountPerHour;
                            break;
                        case MarkerProcessingMode.Duration:
                            // Total seconds times the duration format's scaling.
                            rawValue = (periods.TotalDuration.TotalSeconds * _durationFormat.Scaling);
                            break;
                        case MarkerProcessingMode.Coverage:
                            // A zero-length marker leaves NaN. Otherwise coverage always uses
                            // trimmed periods, whatever Trim says, capped at 100%: 30 s of a 120 s
                            // marker gives 25, 90 s of a 60 s marker gives 100.
                            if (marker.Period.Duration.TotalSeconds > 0d) {
                                double coverage = periods.Trimmed.TotalDuration.TotalSeconds; //sum includes overlaps, which can exceed the marker length
                                rawValue = 100d * Math.Min(coverage / marker.Period.Duration.TotalSeconds, 1.0);
                            }
                            break;
                        case MarkerProcessingMode.AverageDuration:
                            //TimeSpan.MinValue is used in lieu of TimeSpan.Zero to unambiguously indicate "Not Applicable"
                            TimeSpan averageDuration = periods.AverageDuration;
                            rawValue = averageDuration == TimeSpan.MinValue ? double.NaN : averageDuration.TotalSeconds * _durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.MinimumDuration:
                            TimeSpan shortestDuration = periods.ShortestDuration;
                            // Minimum, maximum and standard deviation use the same
                            // MinValue-means-NaN rule as the average.
                            rawValue = shortestDuration == TimeSpan.MinValue ? double.NaN : shortestDuration.TotalSeconds * _durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.MaximumDuration:
                            TimeSpan longestDuration = periods.LongestDuration;
                            rawValue = longestDuration == TimeSpan.MinValue ? double.NaN : longestDuration.TotalSeconds * _durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.SDDuration:
                            TimeSpan sdDurations = periods.StandardDevOfDurations;
                            rawValue = sdDurations == TimeSpan.MinValue ? double.NaN : sdDurations.TotalSeconds * _durationFormat.Scaling;
                            break;
                        }
                        // ReSharper disable EmptyGeneralCatchClause
                    } catch {
                    } // swallow all errors
                      // ReSharper restore EmptyGeneralCatchClause
                }
                // ReSharper disable EmptyGeneralCatchClause
            } catch {
            } // swallow all errors
              // ReSharper restore EmptyGeneralCatchClause

            return rawValue;
        }

        public override string[] GetFormattedValues(int rowIndex) {
            // The cast holds because GetRawValue only returns doubles.
            var rawValue = (double)GetRawValue(rowIndex);

            var formattedValue = string.Empty;

            if (!double.IsNaN(rawValue)) {
                // scale the numeric value
                rawValue /= GetUnitScaling(_numberFormat.DisplayScale);
                formattedValue = rawValue.ToString(_numberFormat.NumberFormatString);
            }

            // NaN gives a single empty string.
            return new[] { formattedValue };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer) {
            // Written inside the root element that GetDescription opens, after the identity and
            // text formats.
            _markerFormat.GenerateDescription(writer);
            _numberFormat.GenerateDescription(writer);
            _durationFormat.GenerateDescription(writer);
        }

        /// <summary>
        /// Factory method to support serialization/deserialization
        /// </summary>
        /// <param name="document">The document containing the serialized description</param>
        /// <param name="sheet">The sheet into which</param>
        /// <returns>A column configured according to the column's description</returns>
        internal static MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet) {
            // Builds a column with an empty name and default formats;
            // MarkerColumnUtilities.InitializeFormatters then applies the stored settings.
            return new MarkerStatisticsColumn(string.Empty, sheet.Model, null);
        }

        #region · Internals ·

        protected override void OnPropertiesChanged() {
            // Count also forces fixed-point with no decimals on every change, overriding those
            // number settings; Index sets only the unit; each duration mode takes its unit from
            // the duration format.
            switch (_markerFormat.Processing) {
            case MarkerProcessingMode.Count:
                Units = Strings.Count;
                _numberFormat.NumberFormatter = MarkerNumberFormat.NumberFormats.Fixed_point;
                _numberFormat.DecimalPlaces = 0;
                break;
            case MarkerProcessingMode.Index:
                Units = Strings.CountPerHour;
                break;
            case MarkerProcessingMode.Duration:
            case MarkerProcessingMode.AverageDuration:
            case MarkerProcessingMode.MinimumDuration:
            case MarkerProcessingMode.MaximumDuration:
            case MarkerProcessingMode.SDDuration:
                Units = _durationFormat.Unit;
                break;
            case MarkerProcessingMode.Coverage:
                Units = Strings.Percentage;
                break;
            }
        }

        //Returns the NON-TRIMMED time statistic object; the caller decides whether to use the trimmed periods.
        private delegate IMarkerStatistics RelatedDelegate(IMarkerStatistics m);

        #endregion

        #endregion
    }
}
