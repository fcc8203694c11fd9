/*
 * Grid column that shows each marker's length. GetRawValue turns the marker period at a row into
 * seconds times the duration format's scaling, and GetFormattedValues divides that by the number
 * format's display scale before applying its format string. A row with no model or no marker gives
 * null and shows as an empty string. OnGenerateDescription writes both formats, number format
 * first.
 */
using System;
using System.Drawing;
using System.Xml;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerDurationColumn : MarkerColumn
    {
        private readonly MarkerNumberFormat _numberFormat;
        private readonly MarkerDurationFormat _durationFormat;
        
        public MarkerDurationColumn(String name, MarkerModel model)
            : base(name, Strings.Duration, Strings.Seconds,  null, null, model)
        {
            _numberFormat = new MarkerNumberFormat();
            _numberFormat.NumberFormatter = MarkerNumberFormat.NumberFormats.Number;
            AddFormat(_numberFormat);

            _durationFormat = new MarkerDurationFormat();
            AddFormat(_durationFormat);

            TextFormat.Alignment            = StringAlignment.Far;
            Identity.UnitReadOnly           = true;
            Identity.LabelReadOnly          = false;
        }

        protected override void OnPropertiesChanged()
        {
            // The unit cannot be edited by the user (UnitReadOnly) and is taken from the duration
            // format here instead.
            Identity.Unit = _durationFormat.Unit;
        }
      
        public override Object GetRawValue(int rowIndex)
        {
            if (Model != null)
            {
                Marker marker = Model.GetMarkerAt(rowIndex);
                if(marker != null)
                {
                    // Example: a marker lasting 1 min 30 s gives 90 × Scaling; with Scaling 1 the
                    // raw value is 90.
                    return marker.Period.Duration.TotalSeconds * _durationFormat.Scaling;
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
                msg = ((double)value / SIUnit.Scaling(_numberFormat.DisplayScale)).ToString(_numberFormat.NumberFormatString);
            }
            return new string[] { msg };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _numberFormat.GenerateDescription(writer);
            _durationFormat.GenerateDescription(writer);    
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {
            // The XML document is not read; the column starts with an empty name and the sheet's
            // model.
            return new MarkerDurationColumn(String.Empty, sheet.Model);
        }

        internal double ScaleValue(double value)
        {
            return value / GetUnitScaling(_numberFormat.DisplayScale);
        }   
    }
}
