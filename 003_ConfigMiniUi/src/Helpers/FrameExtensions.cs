/*
 * Gets the view model of the page a Frame is showing, using reflection.
 */
using Microsoft.UI.Xaml.Controls;

namespace ConfigMiniUi.Helpers;

public static class FrameExtensions
{
    /// <summary>
    /// Returns null when the frame or its content is null, or when the content has no public
    /// "ViewModel" property.
    /// </summary>
    public static object? GetPageViewModel(this Frame frame)
        => frame?.Content?.GetType().GetProperty("ViewModel")?.GetValue(frame.Content, null);
}
