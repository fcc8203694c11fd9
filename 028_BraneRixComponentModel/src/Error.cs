/*
 * Immutable record of an error tied to a property name, with a description and an optional tag
 * object. ToString returns only the property name.
 */
namespace BraneRix.ComponentModel
{
	public class Error
	{
		private string _propertyName;
		private string _description;
		/// <summary>
		/// Stays null when the two-argument constructor is used.
		/// </summary>
		private object _tag;

		public Error(string propertyName, string description)
		{
			_propertyName = propertyName;
			_description = description;
		}

		public Error(string propertyName, string description, object tag)
		{
			_propertyName = propertyName;
			_description = description;
			_tag = tag;
		}

		public string PropertyName
		{
			get { return _propertyName; }
		}

		public string Description
		{
			get { return _description; }
		}

		public object Tag
		{
			get { return _tag; }
		}

		public override string ToString()
		{
			return _propertyName;
		}
	}
}
