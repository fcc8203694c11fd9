/*
 * Adds typed settings parsing to TXChart, reading a data object from a ';'-separated frame name.
 */
namespace BraneRix.TXReportingSheets.Charts
{
    public abstract class TXChart<TChartData> : TXChart where TChartData : ChartDataBase
    {

        /// <summary>
        /// Deserializes the third segment, e.g. "a;b;{...}" gives "{...}"; fewer than three
        /// segments give null.
        /// </summary>
        public TChartData GetDataObject(string jsonString)
        {
            string[] values = jsonString.Split(new[] {';'});
            if (values.Length < 3)
            {
                return null;
            }

            return ChartDataBase<TChartData>.FromJson(values[2]);
        }

        public override ChartDataBase GetBaseDataObject(string jsonString)
        {
            return GetDataObject(jsonString);
        }

    }
}
