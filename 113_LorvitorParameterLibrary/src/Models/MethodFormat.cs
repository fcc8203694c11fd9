namespace Lorvitor.ParameterLibrary.Models
{
	/// <summary>
	/// Base for output formats;
	/// Uid identifies the format, and argument owners such as "v1" are looked up under it.
	/// </summary>
	public abstract class MethodFormat : IUniquelyIdentifiable
	{
		private string _description;

		protected MethodFormat(string uid, string label, string baseDescription, MethodOutputType outputType)
		{
			Uid = uid;
			Label = label;
			BaseDescription = baseDescription;
			OutputType = outputType;
		}

		public string Uid { get; private set; }
		public string Label { get; private set; }
		public string BaseDescription { get; private set; }
		public MethodOutputType OutputType { get; private set; }

		public string Description
		{
			// Built once on first read and cached.
			get { return _description ?? (_description = ParameterFormat.RegisterArgument(BaseDescription, Uid)); }
		}

		public override string ToString()
		{
			return Label;
		}

		public abstract string FormatValueAsString(MethodArguments args, object value);

		/// <summary>
		/// Default is a pass-through; subclasses convert the raw value for the given output type.
		/// </summary>
		public virtual object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			return value;
		}

		/// <summary>
		/// The value a format shows when the method yields none; formats "with default" read it
		/// from their arguments, the others have none.
		/// </summary>
		public virtual object DefaultValue(MethodArguments args)
		{
			return null;
		}
	}
}
