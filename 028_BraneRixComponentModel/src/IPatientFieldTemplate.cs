/*
 * Describes a custom patient field: its property ID, type, label, tab group and category, choices,
 * default value, unit label and size. Only IsLocal has no setter.
 */
namespace BraneRix.ComponentModel
{
    public interface IPatientFieldTemplate
    {
        string Description { get; set; }

        PatientFieldType Type { get; set; }

        bool IsSystem { get; set; }

        bool IsLocal { get; }

        string Label { get; set; }

        string TabGroupLabel { get; set; }

        string Category { get; set; }

        string PropertyID { get; set; }

        string Choices { get; set; }

        string DefaultValue { get; set; }

        string UnitLabel { get; set; }

        FieldSize FieldSize { get; set; }
    }
}
