using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Tracks the tool views of each signal sheet and raises ToolViewAdded and ToolViewRemoved for
    /// them.
    /// </summary>
    public interface IToolViewPlugins
    {
        /// <summary>
        /// When a view is added to the plugin call back list, this event will be raised.
        /// The dashboard is registered on this event.
        /// </summary>
        event EventHandler<ToolViewArgs> ToolViewAdded;

        /// <summary>
        /// When a view is being removed from the plugin call back list, this event will be raised.
        /// The dashboard is registered on this event.
        /// </summary>
        event EventHandler<ToolViewArgs> ToolViewRemoved;

        /// <summary>
        /// Add a new tool view to a specific signal sheet.
        /// </summary>
        /// <param name="signalSheet">The signal sheet owning the tool</param>
        /// <param name="view">The view/tool</param>
        /// <param name="isNew">If false, no options will be restored from xml.</param>
        /// <param name="notify"></param>
        void AddView(ISignalSheet signalSheet, IToolViewPlugin view, bool isNew, bool notify);

        /// <summary>
        /// Add a new tool view to a specific signal sheet.
        /// </summary>
        /// <param name="signalSheet">The signal sheet owning the tool</param>
        /// <param name="view">The view/tool</param>
        /// <param name="dockStyle">The dockstyle of the tool</param>
        /// <param name="bounds">The bounds of the tool</param>
        /// <param name="isPinned">True if the tool is pinned</param>
        /// <param name="isMaximized">True if the tool is maximized.</param>
        /// <param name="isNew">If false, no options will be restored from xml</param>
        void AddView(ISignalSheet signalSheet, IToolViewPlugin view, DockStyle dockStyle, Rectangle bounds, bool isMaximized, bool isPinned, bool isNew, bool notify);

        /// <summary>
        /// With notify false, ToolViewRemoved is not raised. This is the same role that notify
        /// plays in AddView.
        /// </summary>
        void RemoveView(IToolViewPlugin view, bool notify = true);

        /// <summary>
        /// Check wether a signal sheet contains a tool view
        /// </summary>
        /// <param name="signalSheet">The signal sheet</param>
        /// <param name="view">The tool/view</param>
        /// <returns>True is view is in the plugin list. False otherwise.</returns>
        bool ContainsView(ISignalSheet signalSheet, IToolViewPlugin view);

        /// <summary>
        /// Locate a tool view via its id name.
        /// </summary>
        /// <param name="id">The id of the tool view.</param>
        /// <returns>The tool view</returns>
        IToolViewPlugin Find(String id);

        /// <summary>
        /// Retrieve the registered tool view plugin managed by ths object.
        /// </summary>
        IToolViewPlugin[] GetViews(ISignalSheet signalSheet);

        /// <summary>
        /// Retrieve pinned view/plugins managed by this object
        /// </summary>
        IToolViewPlugin[] PinnedViews { get; }
        /// <summary>
        /// Closing is called when the whole manager shuts down. RemoveViews removes the views of
        /// one sheet.
        /// </summary>
        void Closing();
        void RemoveViews(ISignalSheet sheet);
        /// <summary>
        /// Refreshes the views of the sheet, for example after the sheet has changed.
        /// </summary>
        void Update(ISignalSheet sheet);
    }
}
