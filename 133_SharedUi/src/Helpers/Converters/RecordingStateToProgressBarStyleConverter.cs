/*
 * Converter part whose ConvertBack always throws, so any binding using it must be one-way.
 */
using System;
using Microsoft.UI.Xaml.Data;

namespace SharedUi.Helpers.Converters;

public partial class RecordingStateToProgressBarStyleConverter: IValueConverter
{
    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotSupportedException();
    }
}
