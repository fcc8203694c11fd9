namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for filter-definition -objects.
    /// </summary>
    public interface IFilterDef
    {
        /// <summary>
        /// Returns the filter as a string definition.
        /// </summary>
        /// <returns></returns>
        string AsFilterDefinition();
    }
}
