// Written from its callers: chart settings that TXChart.CalculateName stores as JSON in a chart's
// name ("Charting;<id>;<json>").
namespace BraneRix.TXReportingSheets
{
    public interface IJsonCreator
    {
        string ToJson();
    }
}
