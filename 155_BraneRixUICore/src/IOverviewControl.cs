/*
 * Contracts for controls placed in an overview. The parent is notified when a title changes.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    public interface IOverviewControl
    {
        bool IsPartOfOverview { get; set; }
        bool ShowTimeAxis { get; set; }
        int YAxisWidth { get; }
        int Padding { get; set; }

        IOverviewParent OverviewParent { get; set; }
        PropertyBag Properties { get; set; }
        string DataType { get; }
    }

    /// <summary>
    /// Implemented by the container that hosts overview controls.
    /// </summary>
    public interface IOverviewParent
    {
        void NotifyTitleChanged();
    }
}
