/*
 * Registry of tool views kept per signal sheet. Views are added with or without explicit dock,
 * bounds, maximized and pinned state, removed one at a time or for a whole sheet, and found by id,
 * by sheet or as the pinned set. Both AddView overloads require isNew and notify, while RemoveView
 * defaults notify to true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
    public interface IToolViewPlugins
    {
        event EventHandler<ToolViewArgs> ToolViewAdded;
        event EventHandler<ToolViewArgs> ToolViewRemoved;

        void AddView(ISignalSheet signalSheet, IToolViewPlugin view, bool isNew, bool notify);
        void AddView(ISignalSheet signalSheet, IToolViewPlugin view, DockStyle dockStyle, Rectangle bounds, bool isMaximized, bool isPinned, bool isNew, bool notify);
        void RemoveView(IToolViewPlugin view, bool notify = true);
        bool ContainsView(ISignalSheet signalSheet, IToolViewPlugin view);
        IToolViewPlugin Find(string id);
        IToolViewPlugin[] GetViews(ISignalSheet signalSheet);
        IToolViewPlugin[] PinnedViews { get; }
        void Closing();
        void RemoveViews(ISignalSheet sheet);
        void Update(ISignalSheet sheet);
    }
}
