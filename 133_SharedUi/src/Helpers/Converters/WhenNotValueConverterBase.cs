using System;
using Microsoft.UI.Xaml.Data;

namespace SharedUi.Helpers.Converters;

/// <summary>
/// An abstract converter that tests a positive match and a negative match
/// depending on a prefiix in the xaml binding expression.
/// The binding expression should look like this:
/// 
/// ExecutionStatus = 'Executing', Converter={StaticResource EnumToOpacityZeroConverter}, ConverterParameter='ShowWhenNot-Waiting'
/// 
/// This will set the opacity 100% when ExcecutionStatus is Executing.
/// If ExecutionStatus is Waiting, the opacity is set to 0%.
/// 
/// Without the ShowWhenNot- prefix the match is positive,
/// therefore the opacity is set to 100% only when the value equals Waiting.
/// </summary>
public  abstract class WhenNotValueConverterBase : IWhenNotValueConverter, IValueConverter
{
	public abstract string WhenNotPrefix { get; }

	public abstract object MatchValue { get; }

	public abstract object NotMatchValue { get; }

	public object Convert(object value, Type targetType, object parameter, string language)
	{
		if (parameter is string parameterString)
		{
			var showWhenNot = false;
			// The prefix only counts at the start; the match is then inverted, so
			// "ShowWhenNot-Waiting" returns MatchValue for every value except Waiting.
			if (parameterString.StartsWith(WhenNotPrefix))
			{
				showWhenNot = true;
				// Replace removes every occurrence, not just the leading one.
				parameterString = parameterString.Replace(WhenNotPrefix, "");
			}

			// A value outside the enum's defined members is rejected before comparing.
			if (!Enum.IsDefined(value.GetType(), value))
			{
				throw new ArgumentException($"Enum value is not defined: {value}");
			}

			// Enum.Parse throws if the parameter, after removing the prefix, names no member of
			// the bound value's enum type.
			var whenValue = Enum.Parse(value.GetType(), parameterString);
			if (showWhenNot)
			{
				return whenValue.Equals(value) ? NotMatchValue : MatchValue;
			}

			return whenValue.Equals(value) ? MatchValue : NotMatchValue;
		}

		// A missing or non-string parameter always throws; every binding must supply the member
		// name.
		throw new ArgumentException($"Parameter is not string: {parameter}");
	}

	// No need to implement converting back on a one-way binding
	public object ConvertBack(object value, Type targetType, object parameter, string language) => throw new NotSupportedException();
}
