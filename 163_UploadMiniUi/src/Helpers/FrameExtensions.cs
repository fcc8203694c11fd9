/*
 * Reads, through reflection, a property named ViewModel from the page shown in a Frame, returning
 * null when the frame, its content or that property is missing.
 */
using Microsoft.UI.Xaml.Controls;

namespace UploadMiniUi.Helpers;

public static class FrameExtensions
{
    public static object? GetPageViewModel(this Frame frame)
    {
        if (frame is null)
            return null;

        var content = frame.Content;
        if (content is null)
            return null;

        var contentType = content.GetType();
        var property = contentType.GetProperty("ViewModel");
        return property is null ? null : property.GetValue(frame.Content, null);
    }
}
