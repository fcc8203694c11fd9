/*
 * Holds one name=value entry of an INI section, trimming both parts whenever they are set and
 * parsing the value as a number on request.
 */
namespace Lorvitor.ComponentModel.IniFile
{
	public sealed class IniItem
	{
		private string _value;
		private string _name;


		public IniItem(string name, string value)
		{
			_name = name.Trim();
			_value = value.Trim();
		}

		public string Value
		{
			get => _value; set => _value = value.Trim();
		}

		public int GetIntValue(int defaultValue)
		{
			// TryParse uses the current culture; text that does not parse, or an empty value,
			// gives the caller's default.
			if (int.TryParse(Value, out int result))
				return result;
			return defaultValue;
		}

		public double GetDoubleValue(double defaultValue)
		{
			if (double.TryParse(Value, out double result))
				return result;
			return defaultValue;
		}

		public string Name
		{
			get => _name; set => _name = value.Trim();
		}

		public override string ToString()
		{
			return _name + "=" + _value;
		}
	}
}
