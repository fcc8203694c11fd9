namespace BraneRix.Logging
{
    /// <summary>
    /// Formats values of one type for a <see cref="DataFormatter"/>. SupportedTypeDescriptor names
    /// the type in the output; with IsPassThroughRequested the text is written as it is.
    /// </summary>
    public abstract class TypeFormatter
    {
        public abstract System.Type SupportedType { get; }

        public virtual string SupportedTypeDescriptor { get { return SupportedType.Name; } }

        public virtual bool IsPassThroughRequested { get { return false; } }

        /// <summary>The data formatter this type formatter was added to.</summary>
        public DataFormatter DataFormatter { get; set; }

        public abstract string Format(object o);

        public abstract TypeFormatter Copy();
    }
}
