namespace BraneRix.Logging
{
    public abstract partial class EventFormatter
    {
        /// <summary>The logger this formatter was given to (set by Logger.EventFormatter).</summary>
        public Logger Logger { get; set; }
    }
}
