/*
 * Grid column that shows the epoch number in which each marker begins, found by passing the start
 * of the marker's period to the model's GetEpochNumber. A missing model or marker gives null. With
 * no formats of its own, OnGenerateDescription writes nothing.
 */
using System;
using System.Drawing;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerStartEpochColumn : MarkerColumn
    {
        public MarkerStartEpochColumn(String name, MarkerModel model)
            : base(name, Strings.StartEpoch, Strings.Count, null, null, model)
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
                    return Model.GetEpochNumber(marker.Period.From);
                }
            }
            return null;
        }
                
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {
            // The XML document is ignored and the name starts empty; only the sheet's model is
            // taken.
            return new MarkerStartEpochColumn(String.Empty, sheet.Model);
        }
    }
}
