/*
 * Lets a sheet report whether it can show a navigation bar, and get or set its collapsed state.
 */
#region Namespace references

using System;
using System.Windows.Forms;

#endregion

namespace BraneRix.ComponentModel
{
    public interface INavigationSheet
    {
        event EventHandler<NavigationArgs> NavigationBarCollapsedChanged;

        bool CanShowNavigationBar { get; }
        bool NavigationBarCollapsed { get; set; }
    }
}
