using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Type of a field together with two flags describing it.
    /// </summary>
    internal sealed class FieldTypeInfo
    {
        /// <summary>
        /// All three fields are readonly, so an instance cannot change after construction.
        /// </summary>
        private readonly FieldType fieldType;
        private readonly bool isCollection;
        private readonly bool isNullable;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FieldTypeInfo(FieldType fieldType, bool isCollection, bool isNullable)
        {
            // Arguments are stored as given without any checks; the two flags are independent of
            // each other and of the type.
            this.fieldType = fieldType;
            this.isCollection = isCollection;
            this.isNullable = isNullable;
        }

        /// <summary>
        /// Type of the field.
        /// </summary>
        public FieldType FieldType
        {
            get { return this.fieldType; }
        }

        /// <summary>
        /// First flag of the field.
        /// </summary>
        public bool IsCollection
        {
            // This property and IsNullable only report what was passed in; nothing here derives
            // them from FieldType.
            get { return this.isCollection; }
        }

        /// <summary>
        /// Second flag of the field.
        /// </summary>
        public bool IsNullable
        {
            get { return this.isNullable; }
        }
    }
}
