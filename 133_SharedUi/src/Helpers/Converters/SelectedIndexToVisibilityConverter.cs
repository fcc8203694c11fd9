/*
 * Hides content while the bound index is negative and shows it for any index of 0 or above.
 */
using System;
using System.Security.Cryptography;
using Microsoft.UI.Xaml.Data;

namespace SharedUi.Helpers.Converters;

using Visibility = Microsoft.UI.Xaml.Visibility;

public class SelectedIndexToVisibilityConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, string language)
	{
		var selectedIndex = (int)value;

		return selectedIndex < 0 ? Visibility.Collapsed : Visibility.Visible;
	}

	public object ConvertBack(object value, Type targetType, object parameter, string language)
	{
		var visibility = (Visibility)value;

		// The real index cannot be recovered, so Visible maps to the first item, 0, and Collapsed
		// to -1.
		return visibility == Visibility.Visible ? 0 : -1;
	}
}
