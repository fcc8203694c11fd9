using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;



namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Column for markers.
    /// </summary>
    public class MarkerColumn : Column
    {
        private IWorkspace _workspace ;
        
        private TextFormat       _textFormat ;
        private NumberFormat     _numberFormat ;
        private MarkerFormat     _markerFormat ;
        private DurationFormat   _durationFormat  ;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of 'column'.</param>
        /// <param name="label">Displayed label.</param>
        /// <param name="workspace">Handle to workspace in which to apply marker statistics.</param>
        /// <param name="format">The format.</param>
        /// <param name="parent">Parent signal grid model.</param>
        public MarkerColumn(string name, string label, IWorkspace workspace, MarkerFormat format, SignalGridModel parent)
            : base(name, label, string.Empty, parent)
        {
            _workspace = workspace;

            _textFormat = new TextFormat()      ;
            AddFormat(_textFormat)          ;

            _numberFormat = new NumberFormat()    ;
            AddFormat(_numberFormat)              ;

            _markerFormat = new MarkerFormat()    ;
            AddFormat(_markerFormat)              ;

            _durationFormat = new DurationFormat();
            AddFormat(_durationFormat)           ;

            _textFormat.Alignment = StringAlignment.Far ;

            // A given format is applied as is. Only without one does OnPropertiesChanged run here
            // to set Units for the default processing mode.
            if (format != null)
            {
                _markerFormat.Apply(format) ;
            }
            else
            {
                OnPropertiesChanged() ;
            }


            // Units are derived from the processing mode, so the user cannot edit them.
            Identity.UnitReadOnly = true ;
        }

        #region Overrides

        /// <summary>
        /// Gets (or sets) a label identifing the column
        /// </summary>
        public override string Label
        {
            get
            {
                // The label is built as identity label, event type labels and processing text. For
                // example, "Events", types labelled A and B, and "Count" give "Events (A,
                // B)[Count]". With no types it gives "Events ()[Count]".
                string result = Identity.Label + " (" ;
                foreach (MarkerType type in _markerFormat.MarkerTypes)
                {
                    IEventType eventType = _workspace.Application.Events.Types[type] ;
                    result += eventType.Properties.Label + ", " ;
                }
                // TrimEnd also strips any commas or spaces that end the last type label.
                result = result.TrimEnd(',', ' ') + ")" ;

                result += "[" + _markerFormat.ProcessingText + "]" ;

                return result;
            }

            set { base.Label = value; }
        }

        /// <summary>
        /// Called when properties changed.
        /// </summary>
        protected override void OnPropertiesChanged()
        {
            // Every duration-based mode shares the duration format's unit.
            if (_markerFormat.Processing == MarkerProcessingMode.Count)
            {
                Units = Resources.Strings.Count;
            }
            else if (_markerFormat.Processing == MarkerProcessingMode.Index)
            {
                Units = Resources.Strings.CountPerHour;
            }
            else if (_markerFormat.Processing == MarkerProcessingMode.Coverage)
            {
                Units = Resources.Strings.Percentage;
            }
            else
            {
                Units = _durationFormat.Unit;
            }
        }

        /// <summary>
        /// Returns the raw value for given row.
        /// </summary>
        /// <param name="rowIdx">Row index.</param>
        /// <returns></returns>
        public override object GetRawValue(int rowIdx)
        {
            // Rows outside the model give NaN, which is shown as an empty cell.
            if (!Manager.IsValidRow(rowIdx))
                return double.NaN;

            double result = double.NaN;

            if (_workspace != null && _markerFormat.MarkerTypes != null)
            {
                DateTime  start = Manager.TimeFromRowIdx(rowIdx);
                // Each row covers one epoch, from its start time to start plus the epoch duration.
                Period    epoch = new Period(start, start + Manager.EpochDuration);

                PeriodStatistics periodStatistics = null;

                IMarkerStatistics markerStatistics = _workspace.Statistics.Active.InAnalysis[epoch].Markers[_markerFormat.Expression];

                // With any other relation, the unfiltered statistics for the expression are used.
                switch (_markerFormat.Relation)
                {
                    case Period.Relation.Overlaps: markerStatistics = markerStatistics.OverlappingReference; break;
                    case Period.Relation.StartsIn:  markerStatistics = markerStatistics.StartingInReference ; break;
                    case Period.Relation.EndsIn:    markerStatistics = markerStatistics.EndingInReference   ; break;
                }

                if (_markerFormat.Trim)
                {
                    periodStatistics = markerStatistics.Periods.Trimmed;
                }
                else
                {
                    periodStatistics = markerStatistics.Periods;
                }

                switch (_markerFormat.Processing)
                {
                    case MarkerProcessingMode.Count:           result =   periodStatistics.Count ; break;
                    case MarkerProcessingMode.Index:           result =   periodStatistics.CountPerHour ; break;
                    // Seconds are multiplied by the duration format's scaling. 90 s with a scaling
                    // of 1/60 gives 1.5.
                    case MarkerProcessingMode.Duration:        result =   periodStatistics.TotalDuration.TotalSeconds * _durationFormat.Scaling ; break;
                    // This is the percentage of the epoch covered, capped at 100. It always uses
                    // trimmed durations, whatever Trim says. 12 s in a 30 s epoch gives 40. A zero
                    // epoch duration gives NaN instead of dividing by zero.
                    case MarkerProcessingMode.Coverage:        result = (Manager.EpochDuration.TotalSeconds > 0)  ? (100 *  Math.Min((periodStatistics.Trimmed.TotalDuration.TotalSeconds/Manager.EpochDuration.TotalSeconds), 1)) : (double.NaN) ; break;
                    // TimeSpan.MinValue marks that there is nothing to measure. It maps to NaN, so
                    // the cell stays empty rather than showing a large negative value.
                    case MarkerProcessingMode.AverageDuration: TimeSpan averageDuration = periodStatistics.AverageDuration ;
                                                               result = (averageDuration == TimeSpan.MinValue) ? double.NaN : averageDuration.TotalSeconds * _durationFormat.Scaling ; break;
                    case MarkerProcessingMode.MinimumDuration: TimeSpan shortestDuration = periodStatistics.ShortestDuration ;
                                                               result = (shortestDuration == TimeSpan.MinValue) ? double.NaN : shortestDuration.TotalSeconds * _durationFormat.Scaling; break;
                    case MarkerProcessingMode.MaximumDuration: TimeSpan longestDuration  = periodStatistics.LongestDuration ;
                                                               result = (longestDuration == TimeSpan.MinValue ) ? double.NaN : longestDuration.TotalSeconds * _durationFormat.Scaling ; break;
                    case MarkerProcessingMode.SDDuration     : TimeSpan sDDuration = periodStatistics.StandardDevOfDurations ;
                                                               result = (sDDuration == TimeSpan.MinValue) ? double.NaN : sDDuration.TotalSeconds * _durationFormat.Scaling ; break;
                    // Unknown modes leave NaN.
                    default: break;
                }

            }
            return result;
        }

        /// <summary>
        /// Gets the formatted values associated with the column and row. For grid
        /// for example, the formated values
        /// are obtained as strings using an appropriate number of digits.
        /// </summary>
        /// <param name="rowIdx">Row index.</param>
        /// <returns>An array of strings with the formatted values.</returns>
        public override string[] GetFormattedValues(int rowIdx)
        {
            // Every path of GetRawValue returns a double, so this cast holds.
            double value     = (double)GetRawValue(rowIdx);
            double dvalue    = value;
            string formatted = string.Empty;

            if (!(Double.IsNaN(dvalue)))
            {
                dvalue   /= GetUnitScaling(_numberFormat.DisplayScale);
                formatted = dvalue.ToString(_numberFormat.NumberFormatString);
            }

            return (new string[] { formatted });
        }

        /// <summary>
        /// Appends the column specific XML description to the given       
        /// <see cref="XmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">The XmlTextWriter</param>
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _textFormat.GenerateDescription(writer) ;
            _numberFormat.GenerateDescription(writer);
            _markerFormat.GenerateDescription(writer);
            _durationFormat.GenerateDescription(writer);
        }


        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            // The format is null, so the constructor sets Units for the default mode. The document
            // argument is not read here.
            return new MarkerColumn(string.Empty, Resources.Strings.EventsLabel, sheet.Workspace, null, sheet.Model);
        }

        #endregion

        /// <summary>
        /// Returns a value indicating whether this instance needs epoch duration.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance needs epoch duration; otherwise, <c>false</c>.
        /// </value>
        public override bool NeedsEpochDuration
        {
            // Statistics are taken per epoch, so the sheet must supply an epoch duration.
            get { return true; }
        }

        /// <summary>
        /// Data type of the columns in the spreadsheet. Due to genericity, the data types
        /// has to be accessed dynamically. This returns the static type of the data and
        /// not the concrete type of the underlying object. 
        /// If unknown an empty string be be returned.
        /// </summary>
        public override Type DataType
        {
            get { return typeof(double); }
        }
    }
}
