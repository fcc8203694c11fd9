using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A plugin that shows a dockable, floating or maximizable view owned by a signal sheet. It is
    /// cloneable, so each sheet can hold its own instance.
    /// </summary>
    public interface IToolViewPlugin : IPlugin, ICloneable 
    {
        /// <summary>
        /// When the tool view is visible or invisible, this event is raised.
        /// </summary>
        event EventHandler VisibleChanged;

        /// <summary>
        /// When the user closes/hides the tool view, this event is raised.
        /// </summary>
        event EventHandler Closing;

        /// <summary>
        /// Get or set the docking location for this tool view.
        /// </summary>
        DockStyle DockLocation { get; set; }

        /// <summary>
        /// Get the WinForm instantiattion of this tool view.
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// Creates the tool view user interface
        /// </summary>
        Control CreateUI(ISignalSheet sheet);
        /// <summary>
        /// Properties are the settings of this instance. GlobalProperties are shared between all
        /// instances and are read only.
        /// </summary>
        PropertyBag Properties { get; set; }
        PropertyBag GlobalProperties { get; }


        /// <summary>
        /// Get the default size of the tool view.
        /// </summary>
        Size DefaultSize { get; }

        /// <summary>
        /// Get or set wether the tool view is initialized.
        /// </summary>
        bool Initialized { get; set; }

        /// <summary>
        /// Get or set wether the tool view is visible or not.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Get the default policy for ougoing sheets. 
        /// </summary>
        bool StartFloating { get; }

        /// <summary>
        /// Check wether it is possible to maximize the tool view.
        /// </summary>
        bool CanMaximize { get; }

        /// <summary>
        /// Get or set wether the tool view is maximized.
        /// </summary>
        bool IsMaximized { get; set; }

        /// <summary>
        /// Get wether the tool view should be opened maximized.
        /// </summary>
        bool StartMaximized { get; }

        /// <summary>
        /// Get wether only one application instance is allowed. If true,
        /// the plugin should call ShowHidden, if its already visible. Otherwise, SingleInstanceShown will be called.
        /// </summary>
        bool SingleInstance { get; }

        /// <summary>
        /// Get or set the signal sheet owning this tool view.
        /// </summary>
        ISignalSheet OwnerSheet { get; set; }

        /// <summary>
        /// Get wether the tool sheet is currently floating.
        /// </summary>
        bool IsFloating { get; }

        /// <summary>
        /// OnClosing is called as the view closes. SingleInstanceShown is called when a
        /// SingleInstance view is asked for again while it is already shown.
        /// </summary>
        void OnClosing();
        void SingleInstanceShown();
        
        /// <summary>
        /// DashboardOnly and ToolViewOnly restrict where the view may be hosted.
        /// </summary>
        bool DashboardOnly { get; }
        bool ToolViewOnly { get; }

        /// <summary>
        /// Get wether the tool view is pinned to the side.
        /// </summary>
        bool IsPinned { get; set; }

        /// <summary>
        /// Get the bounds of the parent rectangle. Set is for debug purposes only.
        /// </summary>
        Rectangle ParentBounds { get; set; }


        /// <summary>
        /// This function is called by the toolview manager, when the a sheet is activated.
        /// </summary>
        void SheetActivated();
    }
}
