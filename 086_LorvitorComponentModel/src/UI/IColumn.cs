using System;

namespace Lorvitor.ComponentModel.UI
{
    /// <summary>
    /// One grid column, read by row index: raw values for grouping and formatted strings for
    /// display.
    /// </summary>
    public interface IColumn
    {
        string Name { get; set; }
        string Label { get; set; }
        object Tag { get; set; }
        string Units { get; set; }

        /// <summary>
        /// The data type that the values of this column have.
        ///
        /// This type is used to process the data for grouping
        /// </summary>
        Type DataType { get; }
        /// <summary>
        /// Free-form per-column settings alongside the typed members.
        /// </summary>
        PropertyBag Properties { get; set; }

        /// <summary>
        /// Returns the raw data (like DateTime)
        /// </summary>
        object GetRawValue(int rowIndex);

        /// <summary>
        /// Returns an array of formatted string values (can be more than one value if data is grouped)
        /// </summary>
        string[] GetFormattedValues(int rowIndex);
    }
}
