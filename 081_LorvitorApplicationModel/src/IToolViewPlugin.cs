/*
 * Plugin for a dockable view. It builds its Control through CreateUI, either for one signal sheet
 * or for a whole workspace. The host can read or set its docking, floating, maximizing and pinning
 * state. PropertyBag properties carry per-view and global settings, Clone returns an untyped copy,
 * and VisibleChanged and Closing let the host follow its lifetime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public interface IToolViewPlugin : IPlugin
    {
        event EventHandler VisibleChanged;
        event EventHandler Closing;

        DockStyle DockLocation { get; set; }
        Control Control { get; }
        Control CreateUI(ISignalSheet sheet);
        Control CreateUI(IWorkspace workspace);
        PropertyBag Properties { get; set; }
        PropertyBag GlobalProperties { get; }
        Size DefaultSize { get; }
        bool Initialized { get; set; }
        bool IsVisible { get; set; }
        bool StartFloating { get; }
        bool CanMaximize { get; }
        bool IsMaximized { get; set; }
        bool StartMaximized { get; }
        bool SingleInstance { get; }
        ISignalSheet OwnerSheet { get; set; }
        bool IsFloating { get; }
        void OnClosing();
        void SingleInstanceShown();
        bool DashboardOnly { get; }
        bool ToolViewOnly { get; }
        bool IsPinned { get; set; }
        Rectangle ParentBounds { get; set; }
        void SheetActivated();
        object Clone();
        void EnableStartFloating();
        void DisableStartFloating();
    }
}
