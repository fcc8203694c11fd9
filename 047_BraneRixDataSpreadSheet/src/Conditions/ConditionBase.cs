/*
 * Base for threshold conditions that test a double against LowValue and, when HighValueVisible is
 * true, HighValue, and that carry a display Color and Text. Clone duplicates all of these into a
 * new instance of the runtime type, and equality looks only at Name.
 */
using System;
using System.Drawing;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public abstract class ConditionBase
	{
		/// <summary>
		/// NaN marks an unset bound, so a new condition stays invalid until LowValue is assigned.
		/// </summary>
		private double _lowValue = Double.NaN;
		private double _highValue = Double.NaN;
		private Color _color = Color.Black;
		private string _text = String.Empty;

		public abstract String Name { get; }

		public abstract Boolean ConditionReached(Double value);

		public double LowValue
		{
			get { return _lowValue; }
			set { _lowValue = value; }			
		}

		public double HighValue
		{
			get { return _highValue; }
			set { _highValue = value; }		
		}

		public virtual bool HighValueVisible => false;

		/// <summary>
		/// With LowValue 5 and HighValue 3, a two-bound condition is invalid, but a one-bound
		/// condition is valid because HighValue is ignored.
		/// </summary>
		public Boolean IsValid =>
		    !Double.IsNaN(_lowValue) && (HighValueVisible
		        ? !Double.IsNaN(_highValue) && _lowValue < _highValue
		        : true);

		public ConditionBase Clone()
		{
			// Each subclass needs a public parameterless constructor for this to work.
			var condition = (ConditionBase)Activator.CreateInstance(GetType());
			condition.LowValue = LowValue;
			condition.HighValue = HighValue;
			condition.Color = Color;
			condition.Text = Text;
			return condition;
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		public String Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public override bool Equals(object obj)
		{
			if (Object.ReferenceEquals(null, obj)) return false;
			if (Object.ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return Equals((ConditionBase)obj);
		}

		protected bool Equals(ConditionBase other)
		{
			// Two conditions of the same type are equal whatever their bounds, color or text,
			// because names are compared ignoring case.
			return String.Equals(Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			return Name == null ? 0 : Name.GetHashCode();
		}
	}
}
