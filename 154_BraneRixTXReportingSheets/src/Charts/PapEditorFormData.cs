// Written from its callers: the PAP chart's settings (PapEditorForm, PapSequenceChart):
// summary or sequence, and the chosen parameters in their order, kept as JSON in the chart's name.
using System.Collections.Generic;

namespace BraneRix.TXReportingSheets.Charts
{
    public class PapEditorFormData : ChartDataBase<PapEditorFormData>
    {
        public enum ChartType { Summary, Sequence }

        public ChartType Type { get; set; }
        public List<PapItemData> Items { get; set; } = new List<PapItemData>();

        public void AddItem(PapItemData item) => Items.Add(item);
        public void ClearItems() => Items.Clear();
    }

    public class PapItemData
    {
        public PapItemData(string label, string definition) { Label = label; Definition = definition; }

        public string Label { get; set; }
        public string Definition { get; set; }
    }
}
