/*
 * Defines a NavigateTo string attached property that XAML sets on NavigationViewItem elements, so
 * each menu item can carry a navigation target as text.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;

namespace ConfigMiniUi.Helpers;

public class NavigationHelper
{
    public static string GetNavigateTo(NavigationViewItem item)
    {
        return (string)item.GetValue(NavigateToProperty);
    }

    public static void SetNavigateTo(NavigationViewItem item, string value)
    {
        item.SetValue(NavigateToProperty, value);
    }

    /// <summary>
    /// The accessors accept only NavigationViewItem, and an unset item returns null.
    /// </summary>
    public static readonly DependencyProperty NavigateToProperty =
        DependencyProperty.RegisterAttached("NavigateTo", typeof(string), typeof(NavigationHelper), new PropertyMetadata(null));
}
