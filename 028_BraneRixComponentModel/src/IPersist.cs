namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines an object that persists a simple atomic value to physical memory. Type conversions are limited to inter-decimal conversion, such as doubles to floats. All conversions are best effort.
    /// </summary>
    public interface IPersist
    {
        /// <summary>
        /// Load a value using the URI set in the object's properties
        /// </summary>
        void Load ();

        /// <summary>
        /// Set the URI and load the value with it
        /// </summary>
        void Load (string path);

        /// <summary>
        /// Save the current value to the URI set in the object's properties
        /// </summary>
        /// <returns></returns>
        void Save ();

        /// <summary>
        /// Save the current value to the specified URI
        /// </summary>
        /// <param name="path">The path where the value should be stored</param>
        void Save (string path);

        /// <summary>
        /// Returns whether there are changes to the value that are not saved
        /// </summary>
        bool IsDirty { get; }
    }
}
