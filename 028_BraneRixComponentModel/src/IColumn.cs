/*
 * Describes a column of row-indexed data: a name, label, units and read-only value type, and for
 * each row one raw object or an array of formatted strings.
 */
#region References

using System;
using System.Xml.Serialization;
using BraneRix.CommonStrings;

#endregion References

namespace BraneRix.ComponentModel
{
    public interface IColumn
    {
        string Name { get; set; }
        string Label { get; set; }
        object Tag { get; set; }
        string Units { get; set; }
        Type DataType { get; }
        PropertyBag Properties { get; set; }

        object GetRawValue(int rowIndex);
        string[] GetFormattedValues(int rowIndex);
    }
}
