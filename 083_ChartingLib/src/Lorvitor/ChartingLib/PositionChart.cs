using Lorvitor.ChartingLib.Settings;
using Newtonsoft.Json;

namespace Lorvitor.ChartingLib
{
    public static class PositionChart
    {
        /// <summary>
        /// The entry 154's charts call (in no part, written): the chart's drawing is in no part, so it draws nothing and
        /// the chart's frame stays blank.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
        }

        #region Private Methods

        private static PositionChartData GetPositionData(string serializedData)
        {
            // A record holds at least three semicolon-separated parts; only the third, the JSON,
            // is read here.
            var parts =  serializedData.Split(';');

            // Records with fewer than three parts yield null rather than default settings.
            if (parts.Length < 3)
            {
                return null;
            }

            var defaultValue = JsonConvert.DeserializeObject<PositionChartData>(parts[2]);

            return defaultValue;
        }

        #endregion Private Methods
    }
}
