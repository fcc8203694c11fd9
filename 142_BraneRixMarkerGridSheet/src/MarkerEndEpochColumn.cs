/*
 * Grid column that shows the epoch number in which each marker ends, found by passing the end of
 * the marker's period to the model's GetEpochNumber. Rows without a model or marker give null. It
 * owns no formats, so OnGenerateDescription writes nothing.
 */
using System;
using System.Drawing;
using System.Xml;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerEndEpochColumn : MarkerColumn
    {
        public MarkerEndEpochColumn(String name, MarkerModel model)
            : base(name, Strings.EndEpoch, Strings.Count, null, null, model)
        {
            Identity.UnitReadOnly   = true;
            Identity.LabelReadOnly  = false;
            TextFormat.Alignment    = StringAlignment.Far;
        }
      
        public override Object GetRawValue(int rowIndex)
        {
            if (Model != null)
            {
                Marker marker = Model.GetMarkerAt(rowIndex);
                if(marker != null)
                {                    
                    return Model.GetEpochNumber(marker.Period.To);
                }
            }
            return null;
        }
                
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {
            // The XML document is ignored; only the sheet's model is used.
            return new MarkerEndEpochColumn(String.Empty, sheet.Model);
        }
    }
}
