/*
 * Computes one number per grid row from marker events. For the epoch a row stands for, it fetches
 * marker statistics from the workspace's active analysis and picks the periods that overlap, start
 * in or end in that epoch. It can use their trimmed variant, then reduces them to a count, an
 * hourly rate or a duration figure. Any change to one of the four attached formats reaches
 * OnPropertiesChanged through the base class, which keeps Units in step with the processing mode.
 * Failures of any kind show as an empty cell.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    public class BoutColumn : Column
    {
        #region Member Variables
        private IWorkspace _workspace;
        private TextFormat _textFormat;
        private NumberFormat _numberFormat;
        /// <summary>
        /// Holds the marker expression, types, relation, trim flag and processing mode, which drive
        /// both GetRawValue and Label.
        /// </summary>
        private BoutFormat _boutFormat;
        /// <summary>
        /// Supplies the unit string and the Scaling factor applied to every duration result in
        /// seconds.
        /// </summary>
        private DurationFormat _durationFormat;
        private string _label;

        #endregion //Member Variables

        #region Construction

        public BoutColumn(IWorkspace workspace, BoutFormat boutFormat, SignalGridModel parent) :
            base(string.Empty, Resources.Strings.BoutColumnLabel, string.Empty, parent)
        {
            _workspace = workspace;

            _label = string.Empty;

            _textFormat = new TextFormat();
            _textFormat.Alignment = StringAlignment.Far;
            AddFormat(_textFormat);

            _numberFormat = new NumberFormat();
            AddFormat(_numberFormat);

            _boutFormat = new BoutFormat();
            AddFormat(_boutFormat);

            _durationFormat = new DurationFormat();
            AddFormat(_durationFormat);


            // A given format is applied to this column's own instance; without one, Units is
            // derived here directly from the default processing mode.
            if (boutFormat != null)
            {
                _boutFormat.Apply(boutFormat);
            }
            else
            {
                OnPropertiesChanged();
            }
            // Identity format defaults
            Identity.LabelReadOnly = false;
            // Units is derived from the formats, so users cannot edit it.
            Identity.UnitReadOnly = true;
        }

        #endregion //Construction

        #region Properties

        public override string Label
        {
            get
            {
                // Builds "label (type1, type2)" from the labels of the format's marker types. For
                // example, label Apnea with types labelled Central and Obstructive gives "Apnea
                // (Central, Obstructive)", and with no types gives "Apnea ()".
                var marker_label = Identity.Label + " (";

                foreach(var marker_type in _boutFormat.Types)
                {
                    var marker = _workspace.Application.Events.Types[marker_type];

                    marker_label += marker.Properties.Label + ", ";
                }

                return marker_label.TrimEnd(new[] { ',', ' '}) + ")";
            }
            // The setter writes the plain identity label; the getter always appends the type list.
            set { base.Label = value; }
        }

        #endregion //Properties

        #region Column Overrides

        protected override void OnPropertiesChanged()
        {
            // Count and Index have fixed units; every other mode is a duration, so it takes the
            // unit of the duration format.
            if(_boutFormat.Processing == MarkerProcessingMode.Count)
            {
                Units = Resources.Strings.Count;
            }
            else if (_boutFormat.Processing == MarkerProcessingMode.Index)
            {
                Units = Resources.Strings.CountPerHour;
            }
            else
            {
                Units = _durationFormat.Unit;
            }
        }

        /// <summary>
        /// Selects which subset of a marker statistics object is used, matching the format's period
        /// relation.
        /// </summary>
        delegate IMarkerStatistics RelatedDelegate(IMarkerStatistics markers);
        /// <summary>
        /// The XML is not read here; ColumnUtilities.CreateColumn restores the formats afterwards
        /// through InitializeFormatters.
        /// </summary>
        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            // Do we need to parse any XML or do we just create this
            // Column in its default state?

            return new BoutColumn(sheet.Workspace, null /* apply default */, sheet.Model);
        }

        public override bool NeedsEpochDuration
        {
            get { return true; }
        }

        public override object GetRawValue(int rowIdx)
        {
            // NaN stays the result when there is no workspace, when anything throws (an unmatched
            // relation, or no Manager yet) or when the processing mode matches no case.
            // GetFormattedValues shows NaN as an empty cell.
            var value = double.NaN;

            try
            {
                if (_workspace != null)
                {
                    var startTime = Manager.TimeFromRowIdx(rowIdx);
                    var duration = Manager.EpochDuration;
                    // The row stands for one epoch, starting at the row's time and lasting
                    // EpochDuration.
                    var period = new Period(startTime, startTime + duration);

                    PeriodStatistics periodStatistics = null;

                    // Get the periodStatistics for the period
                    RelatedDelegate relationFunction = null;
                    switch (_boutFormat.Relation)
                    {
                        case Period.Relation.Overlaps:
                            relationFunction = m => m.OverlappingReference;
                            break;
                        case Period.Relation.StartsIn:
                            relationFunction = m => m.StartingInReference;
                            break;
                        case Period.Relation.EndsIn:
                            relationFunction = m => m.EndingInReference;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // Get the markers
                    if (_boutFormat.Trim)
                    {
                        // Get the trimmed statistics
                        periodStatistics = relationFunction(_workspace.Statistics.Active.InAnalysis[period].Markers.Merged[_boutFormat.Expression]).Periods.Trimmed;
                    }
                    else
                    {
                        periodStatistics = relationFunction(_workspace.Statistics.Active.InAnalysis[period].Markers.Merged[_boutFormat.Expression]).Periods;
                    }

                    // Calculate the value
                    switch (_boutFormat.Processing)
                    {
                        // Count and Index are used without the duration scaling.
                        case MarkerProcessingMode.Count:
                            value = periodStatistics.Count;
                            break;
                        case MarkerProcessingMode.Index:
                            value = periodStatistics.CountPerHour;
                            break;
                        case MarkerProcessingMode.Duration:
                            // Duration modes give 0 when no periods were found; otherwise they
                            // convert seconds with the duration scaling. For example, with Scaling
                            // 1 and three periods totalling 90 s, Duration gives 90 and
                            // AverageDuration gives 30.
                            value = (periodStatistics.Count == 0)
                                        ? 0
                                        : periodStatistics.TotalDuration.TotalSeconds*_durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.AverageDuration:
                            value = (periodStatistics.Count == 0)
                                        ? 0
                                        : periodStatistics.AverageDuration.TotalSeconds*_durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.MinimumDuration:
                            value = (periodStatistics.Count == 0)
                                        ? 0
                                        : periodStatistics.ShortestDuration.TotalSeconds*_durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.MaximumDuration:
                            value = (periodStatistics.Count == 0)
                                        ? 0
                                        : periodStatistics.LongestDuration.TotalSeconds*
                                          _durationFormat.Scaling;
                            break;
                        case MarkerProcessingMode.SDDuration:
                            value = (periodStatistics.Count == 0)
                                        ? 0
                                        : periodStatistics.StandardDevOfDurations.TotalSeconds*
                                          _durationFormat.Scaling;
                            break;
                    }
                }
            }
            catch
            {
                // Failed to get a value
            }

            return value;
        }

        public override string[] GetFormattedValues(int rowIdx)
        {
            // The raw value is divided by the number format's display scaling, which is squared
            // for units ending in 2. For example, 1500 with a kilo display scale prints as 1.5 in
            // the number format string.
            var value = (double)GetRawValue(rowIdx);

            if (double.IsNaN(value)) 
                return new[] { string.Empty };

            value /= GetUnitScaling(_numberFormat.DisplayScale);
            return new[] { value.ToString(_numberFormat.NumberFormatString) };
        }


        #endregion // Column Overrides
        #region Serialize
        /// <summary>
        /// Only this column's own formats are written; Column.GetDescription writes the identity
        /// format and the enclosing element.
        /// </summary>
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _textFormat.GenerateDescription(writer);
            _numberFormat.GenerateDescription(writer);
            _boutFormat.GenerateDescription(writer);
            _durationFormat.GenerateDescription(writer);
        }
        #endregion
        #region IColumn
        public override Type DataType
        {
            get { return typeof (double); }
        }
        #endregion IColumn
    }
}
