/*
 * Settings for a marker table: a marker group name and an allowed-only flag, defaulting to empty
 * and true. FromJson and ToJson round-trip them as JSON through Newtonsoft.Json.
 */
using ParameterLibrary.Editor;
using Newtonsoft.Json;

namespace BraneRix.TXReportingSheets
{
    public class MarkerTableData : IJsonCreator
    {
        public string MarkerGroup;
        public bool OnlyShowAllowed;

        public MarkerTableData()
        {
            MarkerGroup = string.Empty;
            OnlyShowAllowed = true;
        }

        public static MarkerTableData FromJson(string json)
        {
            return JsonConvert.DeserializeObject<MarkerTableData>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
