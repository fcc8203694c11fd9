namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for ordinary literal parameters.
    /// </summary>
    public interface IParameter
    {
        /// <summary>
        /// Text evaluated to give the parameter value.
        /// </summary>
        string Definition { get; set; }

        /// <summary>
        /// Gets or sets the description of the parameter.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Is this a parameter that can basically be modified.
        /// </summary>
        bool CanWrite { get; set; }

        /// <summary>
        /// Gets or sets the unit of the data value of the signal.
        /// </summary>
        string Unit { get; set; }
        
        /// <summary>
        /// Label for GUI
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Used for categorizing parameters and other statistics in GUI.
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// A unique alias for internal references. This value must not contain 
        /// any characters that are not allowed in C# identifiers.
        /// </summary>
        string Alias { get; set; }

        /// <summary>
        /// Gets a human readable name for the parameter. Used also for serializing
        /// purposes, since both GetValue() and GetValueAsString() may cause loads
        /// of calculations to happen.
        /// </summary>
        string GetName();

        /// <summary>
        /// Used when parameter data is stored into recordings.
        /// </summary>
        string GetExportId();

        /// <summary>
        /// Used when parameter label is stored into recordings.
        /// </summary>
        string GetExportLabel();
    }
}
