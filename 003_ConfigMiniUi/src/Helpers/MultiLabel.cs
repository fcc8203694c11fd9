/*
 * Defines two string attached properties, MainLabel and SubLabel, that XAML can set on any
 * UIElement so that one element carries a main and a secondary label.
 */
using Microsoft.UI.Xaml;

namespace ConfigMiniUi.Helpers;

public class MultiLabel : DependencyObject
{
    /// <summary>
    /// The default value is null, so GetMainLabel returns null until something sets it.
    /// </summary>
    public static readonly DependencyProperty MainLabelProperty =
        DependencyProperty.RegisterAttached("MainLabel", typeof(string), typeof(MultiLabel), new PropertyMetadata(null));

    public static void SetMainLabel(UIElement element, string value)
    {
        element.SetValue(MainLabelProperty, value);
    }

    public static string GetMainLabel(UIElement element)
    {
        return (string)element.GetValue(MainLabelProperty);
    }

    /// <summary>
    /// Registered like MainLabel and also defaults to null, but it is stored separately, so setting
    /// one label leaves the other unchanged.
    /// </summary>
    public static readonly DependencyProperty SubLabelProperty =
        DependencyProperty.RegisterAttached("SubLabel", typeof(string), typeof(MultiLabel), new PropertyMetadata(null));

    public static void SetSubLabel(UIElement element, string value)
    {
        element.SetValue(SubLabelProperty, value);
    }


    public static string GetSubLabel(UIElement element)
    {
        return (string)element.GetValue(SubLabelProperty);
    }
}
