/*
 * Pairs a selector object with a WPF BindingBase and an optional expected value, with value
 * equality over all three. GetHashCode uses only the selector and the binding, so instances that
 * differ only in ExpectedValue share a hash. Equal instances still always hash alike.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/EventData.xmldoc' file='Type[@name="EventData"]/*'/>
	public class EventData
	{
		/// <summary>
		/// Starts null. The setter refuses null, so once a value is set it cannot be cleared.
		/// </summary>
		object _expectedValue;

		/// <include path='Docs/EventData.xmldoc' file='Constructor[@name="PublicConstructor"]/*'/>
		public EventData(object selector, BindingBase bindingBase)
		{
			Selector = selector;
			BindingBase = bindingBase;
		}

		/// <include path='Docs/EventData.xmldoc' file='Property[@name="PublicSelector"]/*'/>
		public object Selector { get; private set; }

		/// <include path='Docs/EventData.xmldoc' file='Property[@name="PublicBindingBase"]/*'/>
		public BindingBase BindingBase { get; private set; }

		/// <include path='Docs/EventData.xmldoc' file='Property[@name="PublicExpectedValue"]/*'/>
		public object ExpectedValue
		{
			get
			{ return _expectedValue; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				_expectedValue = value;
			}
		}

		/// <include path='Docs/EventData.xmldoc' file='Method[@name="PublicEquals"]/*'/>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (obj == this)
			{
				return true;
			}

			EventData data = obj as EventData;

			if (data == null)
			{
				return false;
			}
			// The binding is matched by reference, while the selector and expected value use
			// object.Equals, which also treats two nulls as equal.
			return (object.Equals(Selector, data.Selector) && BindingBase == data.BindingBase && object.Equals(ExpectedValue, data.ExpectedValue));
		}

		/// <include path='Docs/EventData.xmldoc' file='Method[@name="PublicGetHashCode"]/*'/>
		public override int GetHashCode()
		{
			return ((Selector == null ? 0 : Selector.GetHashCode()) ^ (BindingBase == null ? 0 : BindingBase.GetHashCode()));
		}

		/// <include path='Docs/EventData.xmldoc' file='Method[@name="ToString"]/*'/>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("EventData{0}", Environment.NewLine);
			stringBuilder.AppendFormat("	ExpectedValue = {0}{1}", ExpectedValue, Environment.NewLine);
			// Throws NullReferenceException when Selector or BindingBase is null, since GetType is
			// called on each.
			stringBuilder.AppendFormat("	Selector = {0}{1}", Selector.GetType(), Environment.NewLine);
			stringBuilder.AppendFormat("	BindingBase = {0}{1}", BindingBase.GetType(), Environment.NewLine);
			return stringBuilder.ToString();
		}
	}
}
