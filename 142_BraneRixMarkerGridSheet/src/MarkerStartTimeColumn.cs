/*
 * Grid column that shows when each marker begins, as a DateTime or as seconds from the model's
 * GetDurationFromStart. The time format's Format value is read in three places that must agree:
 * OnPropertiesChanged sets the unit, GetRawValue chooses between DateTime and double, and
 * GetFormattedValues chooses the text form. The column starts in Time mode with an empty unit
 * label.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;

using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerStartTimeColumn : MarkerColumn
    {
        private readonly MarkerTimeFormat _timeFormat;
        private readonly MarkerDurationFormat _durationFormat;

        public MarkerStartTimeColumn(String name, MarkerModel model)
            : base(name, Strings.StartTime, String.Empty,  null, null, model)
        {
            _timeFormat           = new MarkerTimeFormat();
            _timeFormat.Format    = MarkerTimeFormat.TimeFormat.Time;

            AddFormat(_timeFormat);

            _durationFormat       = new MarkerDurationFormat();
            AddFormat(_durationFormat);

            Identity.UnitReadOnly = true;
            Identity.LabelReadOnly = false;
            
            // Called once so the unit already matches the initial Time format.
            OnPropertiesChanged();
        }

        protected override void OnPropertiesChanged()
        {
            // Seconds is the only mode with a unit, taken from the duration format.
            if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.Seconds)
            {
                Identity.Unit   = _durationFormat.Unit;
            }
            else
            {
                Identity.Unit   = String.Empty;
            }
        }

        public override Object GetRawValue(int rowIndex)
        {
            if (Model != null)
            {
                Marker marker = Model.GetMarkerAt(rowIndex);
                if(marker != null)
                {
                    if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.Seconds)
                    {
                        // Seconds mode returns the model's duration from start to the marker
                        // start, in seconds times the duration format's scaling; e.g. 45 s with
                        // Scaling 1 gives 45.0.
                        return Model.GetDurationFromStart(marker.Period.From, true).TotalSeconds * _durationFormat.Scaling;
                    }
                    // Every other mode returns the raw start time and leaves formatting to
                    // GetFormattedValues.
                    return marker.Period.From;                    
                }
            }
            return null;
        }

        public override String[] GetFormattedValues(int rowIndex)
        {
            Object value = GetRawValue(rowIndex);
            String msg = String.Empty;

            if (value != null)
            {
                if (value is DateTime)
                {
                    // DateAndTime uses the default ToString, Date the long date, Time the long
                    // time and Custom the user's pattern; any other Format yields empty text.
                    if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.DateAndTime)
                    {
                        msg = ((DateTime)value).ToString();
                    }
                    else if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.Date)
                    {
                        msg = ((DateTime)value).ToLongDateString();
                    }
                    else if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.Time)
                    {
                        msg = ((DateTime)value).ToLongTimeString();
                    }
                    else if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.Custom)
                    {
                        msg = ((DateTime)value).ToString(_timeFormat.CustomFormat);
                    }
                }
                else if (value is double)
                {
                    // Doubles come only from Seconds mode and use the duration format's pattern.
                    msg = ((double)value).ToString(_durationFormat.FormatString);
                }
            }
            return new string[] { msg };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _timeFormat.GenerateDescription(writer);           
            _durationFormat.GenerateDescription(writer);    
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {
            // Built with an empty name and the sheet's model; the XML document is not read.
            return new MarkerStartTimeColumn(String.Empty, sheet.Model);
        }
    }
}
