/*
 * Holds one analysis record: a protocol name, a done flag and the time it was created.
 */
namespace BraneRix.UI.StartPageSheet
{
    using System;

    public class AnalysisItem
    {
        public bool Done;
        public string ProtocolName;
        public System.DateTime TimeStamp;

        public AnalysisItem()
        {
        }

        public AnalysisItem(string protocolName, bool done)
        {
            this.Done = done;
            this.ProtocolName = protocolName;
            this.TimeStamp = System.DateTime.Now;
        }

        /// <summary>
        /// The copy goes through the two-argument constructor, so TimeStamp is set to the current
        /// time rather than taken from this item.
        /// </summary>
        public AnalysisItem Clone()
        {
            return new AnalysisItem(this.ProtocolName, this.Done);
        }
    }
}
