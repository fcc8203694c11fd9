namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Enumerator for addition patient field values.
    /// </summary>
    public enum PatientFieldType
    {
        /// <summary>Simple text</summary>
        Text = 0, 
        /// <summary>Numeric values</summary>
        Number = 1, 
        /// <summary>Text paragraph</summary>
        Paragraph = 2,
        /// <summary>Checkbox with multiple values</summary>
        MultipleChoice = 3, 
        /// <summary>Combobox with selection of values</summary>
        DropdownChoice = 4
    }
}
