using Lorvitor.ComponentModel;
using BraneRix.Statistics.PAP;

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>
    /// A named period with a title that must be displayed
    /// </summary>
    public class NamedPeriodWithTitle
    {
        /// <summary>
        /// ToString returns Title so list controls display the title rather than the type name.
        /// </summary>
        public NamedPeriod NamedPeriod { get; set; }
        public string Title { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
