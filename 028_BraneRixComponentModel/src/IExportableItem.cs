namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a data object that can be exported and compared to other objects for matching
    /// </summary>
    public interface IExportableItem
    {
        /// <summary>
        /// Trigger the export of this object
        /// </summary>
        void Export();

        /// <summary>
        /// Join this object with the specified one. Return false if this is not possible.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Boolean"/>
        /// </returns>
        bool Join(IExportableItem other);
    }
}
