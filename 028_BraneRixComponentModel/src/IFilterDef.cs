namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for filter-definition objects (Period, SignalType, MarkerType, TypeName,
    /// SignalLocation and the parameter library's filters).
    /// </summary>
    public interface IFilterDef
    {
        /// <summary>
        /// Returns the filter as a string definition.
        /// </summary>
        string AsFilterDefinition();
    }
}
