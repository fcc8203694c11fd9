/*
 * Value converter contract that also exposes a WhenNotPrefix string.
 */
using Microsoft.UI.Xaml.Data;

namespace SharedUi.Helpers.Converters;

public interface IWhenNotValueConverter : IValueConverter
{
    string WhenNotPrefix { get; }
}
