namespace BraneRix.ComponentModel
{
	/// <include path='Docs/DataContextPersistentAttribute.xmldoc' file='Type[@name="DataContextPersistentAttribute"]/*'/>
	public class DataContextPersistentAttribute : DataContextAttribute
	{
		/// <include path='Docs/DataContextPersistentAttribute.xmldoc' file='Constructor[@name="DefaultConstructor"]/*'/>
		public DataContextPersistentAttribute()
			: base(DataContextState.PersistentOnly)
		{
		}
	}
}
