/*
 * Converter part whose back-conversion always throws NotSupportedException, so bindings using it
 * must stay one-way.
 */
using System;
using Microsoft.UI.Xaml.Data;
using SharedUi.Helpers.DeviceIoHelper;

namespace SharedUi.Helpers.Converters;

public partial class DeviceStateToDeviceButtonStyleConverter : IValueConverter
{
    /// <summary>
    /// Converting a style back to a device state is not supported.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        throw new NotSupportedException();
    }
}
