namespace BraneRix.ComponentModel
{
	/// <include path='Docs/DataContextTemporaryAttribute.xmldoc' file='Type[@name="DataContextTemporaryAttribute"]/*'/>
	public class DataContextTemporaryAttribute : DataContextAttribute
	{
		/// <include path='Docs/DataContextTemporaryAttribute.xmldoc' file='Constructor[@name="DefaultConstructor"]/*'/>
		public DataContextTemporaryAttribute()
			: base(DataContextState.TemporaryOnly)
		{
		}
	}
}
