// Written from its callers: the base of the Charts/ set's chart settings, read from and written to
// the JSON part of a chart's name (TXChart<T>.GetDataObject, PapField), as the root set's data classes do.
using Newtonsoft.Json;

namespace BraneRix.TXReportingSheets.Charts
{
    public class ChartDataBase : IJsonCreator
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class ChartDataBase<T> : ChartDataBase where T : ChartDataBase
    {
        public static T FromJson(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
