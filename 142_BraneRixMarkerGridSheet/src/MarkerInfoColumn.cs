/*
 * Grid column that describes each marker as text built from its type: the model's label for the
 * type, the type itself, or both, as the info format's ShowLabel and ShowType flags choose. Rows
 * without a model or marker give null and show as empty text.
 */
using System;
using System.Xml;
using Lorvitor.ComponentModel;

using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerInfoColumn : MarkerColumn
    {
        private readonly MarkerInfoFormat _infoFormat;

        public MarkerInfoColumn(String name, MarkerModel model)
            : base(name, Strings.Event, String.Empty, null, null, model)
        {
            _infoFormat                 = new MarkerInfoFormat();
            AddFormat(_infoFormat);

            Identity.UnitReadOnly       = true;
            Identity.LabelReadOnly      = false;
        }

        /// <summary>
        /// Exposes the column's own format instance, so changes made through it affect this
        /// column's output.
        /// </summary>
        public MarkerInfoFormat InfoFormat
        {
            get
            {
                return _infoFormat;
            }
        }

        public override Object GetRawValue(int rowIndex)
        {
            if (Model != null)
            {
                Marker marker   = Model.GetMarkerAt(rowIndex);
                if(marker != null)
                {
                    // append label
                    String result = String.Empty;
                    if(_infoFormat.ShowLabel)
                    {
                        result += Model.GetMarkerLabel(marker.Key.Type);
                    }
                    if(_infoFormat.ShowType)
                    {
                        // The separator is added only when a label was written: both flags give
                        // "label, type", ShowType alone gives just the type, and neither flag
                        // gives an empty string rather than null.
                        if(!String.IsNullOrEmpty(result))
                        {
                            result += ", ";
                        }
                        result += marker.Key.Type;
                    }
                    return result;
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
                msg = value.ToString();
            }
            return new string[] { msg };
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            _infoFormat.GenerateDescription(writer);
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {
            // Uses an empty name and the sheet's model; the XML document is ignored.
            return new MarkerInfoColumn(String.Empty, sheet.Model);
        }   
    }
}
