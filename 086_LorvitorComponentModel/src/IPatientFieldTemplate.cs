using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Template that describes one patient field: its label, type, choices, default value and
    /// display size. Clone gives a separate copy, so a copy can be edited without changing the
    /// shared template.
    /// </summary>
    public interface IPatientFieldTemplate : ICloneable
    {
        /// <summary>
        /// The ID of the patient field template, should be greater then 1000 if the type is Custom or Auto
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// The template description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// The type of the patient field template
        /// </summary>
        PatientFieldType Type { get; set; }

        /// <summary>
        /// Is this a system patient field template
        /// </summary>
        bool IsSystem { get; set; }

        /// <summary>
        /// Is this a local patient field template
        /// </summary>
        bool IsLocal { get; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        string Label { get; set; }

        /// <summary>
        /// Gets or sets the Tab Group Label.
        /// </summary>
        /// <value>The Tab Group Label.</value>
        string TabGroupLabel { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        string Category { get; set; }

        /// <summary>
        /// Gets or sets the property ID.
        /// </summary>
        /// <value>The property ID.</value>
        string PropertyID { get; set; }

        /// <summary>
        /// Gets or sets the choices.
        /// </summary>
        /// <value>The choices.</value>
        string Choices { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the unit label.
        /// </summary>
        /// <value>The unit label.</value>
        string UnitLabel { get; set; }

        /// <summary>
        /// Gets or sets the width in number of characters.
        /// </summary>
        /// <value>The width.</value>
        FieldSize FieldSize { get; set; }
    }
}
