/*
 * Base class for output formats. Each format carries a uid, label, base description and the output
 * type it serves. FormatValue converts a raw value and by default returns it unchanged. Subclasses
 * must supply FormatValueAsString for the text form.
 */
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models
{
	public abstract class MethodFormat : IUniquelyIdentifiable
	{
	    private string _description;
	    protected MethodFormat(string uid, string label, string baseDescription, MethodOutputType outputType)
		{
			this.Uid = uid;
			this.Label = label;
			BaseDescription = baseDescription;
			OutputType = outputType;
		}

		public string Uid 	{ get; private set; }
		public string Label                 { get; private set; }
        public string BaseDescription { get; private set; }
	    public MethodOutputType OutputType { get; private set; }

        public string Description
	    {
	        get
	        {
	            // Built from the base description and uid on first read, then cached. A null
	            // result is built again on the next read.
	            return _description ?? (_description = ParameterFormat.Prepare(BaseDescription, Uid));
	        } 
	    }

        public override string ToString()
		{
			return Label;
		}

		public abstract string FormatValueAsString(MethodArguments args, object value);

	    public virtual object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
	    {
	        return value;
	    }
	}
}
