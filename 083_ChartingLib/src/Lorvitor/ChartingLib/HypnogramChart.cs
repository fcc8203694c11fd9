namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Hypnogram chart definition.
    /// </summary>
    public static class HypnogramChart
    {
        /// <summary>
        /// The entry 154's charts call (in no part, written): the chart's drawing is in no part, so it draws nothing and
        /// the chart's frame stays blank.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
        }

    }
}
