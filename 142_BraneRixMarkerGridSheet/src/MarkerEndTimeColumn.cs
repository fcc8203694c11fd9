/*
 * Grid column that shows when each marker ends, either as a DateTime or as seconds counted by the
 * model's GetDurationFromStart. The time format's Format choice drives three steps that must
 * agree: OnPropertiesChanged sets the unit, GetRawValue picks DateTime or double, and
 * GetFormattedValues picks the text form. Time is the starting choice.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using System.Xml;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerEndTimeColumn : MarkerColumn
    {
        private readonly MarkerTimeFormat _timeFormat;
        private readonly MarkerDurationFormat _durationFormat;

        public MarkerEndTimeColumn(String name, MarkerModel model)
            : base(name, Strings.EndTime, Strings.Count, null, null, model)
        {
            _timeFormat             = new MarkerTimeFormat();
            _timeFormat.Format  	= MarkerTimeFormat.TimeFormat.Time;

            AddFormat(_timeFormat);

            _durationFormat         = new MarkerDurationFormat();
            AddFormat(_durationFormat);

            Identity.UnitReadOnly   = true;
            Identity.LabelReadOnly  = false;

            // Run once here so the unit matches the initial Time format, which leaves it empty.
            OnPropertiesChanged();
        }

        protected override void OnPropertiesChanged()
        {
            // Only Seconds mode has a unit, taken from the duration format; date and time modes
            // show none.
            Identity.Unit = _timeFormat.Format == MarkerTimeFormat.TimeFormat.Seconds ? _durationFormat.Unit : String.Empty;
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
                        // Seconds mode: the model's duration from start to the marker end, in
                        // seconds times the duration format's scaling; for example 120 s with
                        // Scaling 1 gives 120.0.
                        return Model.GetDurationFromStart(marker.Period.To, true).TotalSeconds * _durationFormat.Scaling;
                    }
                    return marker.Period.To;                    
                }
            }
            return null;
        }

        public override String[] GetFormattedValues(int rowIndex)
        {
            Object value = GetRawValue(rowIndex);
            String msg   = String.Empty;

            if (value != null)
            {
                // A DateTime is rendered per Format: DateAndTime uses the default ToString, Date
                // the long date, Time the long time, Custom the user's pattern; any other Format
                // leaves the text empty.
                if (value is DateTime)
                {
                    if (_timeFormat.Format == MarkerTimeFormat.TimeFormat.DateAndTime)
                    {
                        msg = ((DateTime)value).ToString();
                    }
                    else if(_timeFormat.Format == MarkerTimeFormat.TimeFormat.Date)
                    {
                        msg = ((DateTime)value).ToLongDateString();
                    }
                    else if(_timeFormat.Format == MarkerTimeFormat.TimeFormat.Time)
                    {
                        msg = ((DateTime)value).ToLongTimeString();
                    }
                    else if(_timeFormat.Format == MarkerTimeFormat.TimeFormat.Custom)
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
            // Built with an empty name from the sheet's model; the XML document is not read.
            return new MarkerEndTimeColumn(String.Empty, sheet.Model);
        }
   }
}
