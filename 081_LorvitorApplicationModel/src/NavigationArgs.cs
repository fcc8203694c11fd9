/*
 * Event data carrying the navigation sheet an event concerns, fixed at construction.
 */
using System;

 
namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// navigation sheet event
    /// </summary>
    public class NavigationArgs : EventArgs
    {
        private INavigationSheet _sheet;

        public NavigationArgs(INavigationSheet sheet)
        {
            _sheet = sheet;
        }

        public INavigationSheet NavigationSheet { get { return _sheet; } }
    }
}
