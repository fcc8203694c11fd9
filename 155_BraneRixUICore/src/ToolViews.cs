/*
 * Tracks the tool views open in a workspace and which signal sheet owns each one, raising added
 * and removed events that listeners use to show or hide them. Views are added per sheet and
 * dropped when their sheet or the workspace closes. When another sheet becomes active, Update
 * re-homes them: unpinned views follow whether a sheet is active, floating views move to it, and
 * pinned views are moved across by removing and re-adding them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.UI;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using System.Windows.Forms;

namespace BraneRix.UI.Core
{
    public class ToolViews : IToolViewPlugins
    {
        private List<IToolViewPlugin> _toolViews;

        /// <summary>
        /// Both events carry the caller's isNew flag; Update raises them with isNew false when it
        /// moves pinned views.
        /// </summary>
        public event EventHandler<ToolViewArgs> ToolViewAdded;
        public event EventHandler<ToolViewArgs> ToolViewRemoved;

        public ToolViews()
        {
            _toolViews = new List<IToolViewPlugin>();
        }

        #region Implementation of IToolViews

        /// <summary>
        /// The list is checked for the passed instance but a clone is stored, so calling again with
        /// the same original adds another clone; only passing the stored clone reaches the branch
        /// that just changes its owner.
        /// </summary>
        public void AddView(ISignalSheet signalSheet, IToolViewPlugin viewPlugin, bool isNew, bool notify)
        {
            if (!_toolViews.Contains(viewPlugin))
            {
                #region Don't copy this line it must change when we have muliptle of these kinds of views open
                viewPlugin = (IToolViewPlugin)viewPlugin.Clone();
                viewPlugin.OwnerSheet = signalSheet;
                #endregion
                _toolViews.Add(viewPlugin);
                if (notify && ToolViewAdded != null)
                {
                    ToolViewAdded(this, new ToolViewArgs(viewPlugin, isNew));

                }
            }
            else
            {
                if (viewPlugin.OwnerSheet != signalSheet)
                {
                    viewPlugin.OwnerSheet = signalSheet;
                }
            }
        }

        /// <summary>
        /// Stores the passed view itself, with no clone. The owner is set even when the view is
        /// already listed, and the dock, bounds, maximized and pinned values are applied only when
        /// notify is set and a handler is attached.
        /// </summary>
        public void AddView(ISignalSheet signalSheet, IToolViewPlugin view, DockStyle dockLocation, System.Drawing.Rectangle bounds, bool isMaximized, bool isPinned, bool isNew, bool notify)
        {
            view.OwnerSheet = signalSheet;
            if (!_toolViews.Contains(view))
            {
                _toolViews.Add(view);
                if (notify)
                {
                    if (ToolViewAdded != null)
                    {
                        view.DockLocation = dockLocation;
                        view.ParentBounds = bounds;
                        view.IsMaximized = isMaximized;
                        view.IsPinned = isPinned;
                        ToolViewAdded(this, new ToolViewArgs(view, isNew));

                    }

                }
            }
        }

        /// <summary>
        /// A closing workspace drops every view. Otherwise this sheet's own views go, and pinned
        /// views of other sheets go too when the workspace holds exactly one signal sheet at the
        /// time of the call.
        /// </summary>
        public void RemoveViews(ISignalSheet sheet)
        {
            // Iterates over a copy because RemoveView changes the list.
            foreach (var view in _toolViews.ToArray())
            {
                if (((ISheet)sheet).Workspace.IsClosing)
                {
                    RemoveView(view, true);
                }
                else
                {
                    if (view.OwnerSheet == sheet)
                    {
                        RemoveView(view, true);
                    }
                    else
                    {
                        if (view.IsPinned)
                        {
                            if (((ISheet)sheet).Workspace.Sheets.Count(u => u is ISignalSheet) == 1)
                            {
                                //close it
                                RemoveView(view, true);
                            }
                        }
                    }
                }



            }
        }

        public void RemoveView(IToolViewPlugin view, bool notify)
        {
            // The owner is cleared last, so OnClosing and ToolViewRemoved handlers can still see
            // which sheet the view belonged to.
            _toolViews.Remove(view);
            view.OnClosing();
            if (notify && ToolViewRemoved != null)
            {
                ToolViewRemoved(this, new ToolViewArgs(view, false));
            }
            view.OwnerSheet = null;
        }

        public bool ContainsView(ISignalSheet signalSheet, IToolViewPlugin plugin)
        {
            foreach (var view in _toolViews)
            {
                // Uses reference equality, so a clone of plugin does not count.
                if (view == plugin)
                {
                    if (view.OwnerSheet == signalSheet)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public IToolViewPlugin Find(string id)
        {
            // Case-insensitive in the current culture; returns the first match or null.
            return _toolViews.Find((view) =>
                                        String.Compare(id, view.ID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        public IToolViewPlugin[] PinnedViews
        {
            get
            {
                var pinnedViews = new List<IToolViewPlugin>();
                foreach (var view in _toolViews)
                {
                    if (view.IsPinned)
                    {
                        pinnedViews.Add(view);
                    }
                }
                return pinnedViews.ToArray();
            }
        }

        public IToolViewPlugin[] GetViews(ISignalSheet sheet)
        {
            var views = new List<IToolViewPlugin>();
            foreach (var view in _toolViews)
            {
                if (view.OwnerSheet == sheet)
                {
                    views.Add(view);
                }
            }
            return views.ToArray();
        }

        public void Update(ISignalSheet sheet)
        {
            // A null sheet hides every unpinned view; pinned views stay visible either way.
            bool isVisible = false;
            if (sheet != null)
            {
                isVisible = true;
            }
            foreach (var view in _toolViews.ToArray())
            {
                if (!view.IsPinned)
                {
                    view.IsVisible = isVisible;
                }
                else
                {
                    view.IsVisible = true;
                }
                if (view.IsFloating)
                {
                    view.OwnerSheet = sheet;
                }
                // Every view is told of the activation, including when sheet is null.
                view.SheetActivated();


            }
            if (sheet != null)
            {
                IToolViewPlugin[] pinned = this.PinnedViews;
                foreach (var p in pinned)
                {
                    // A pinned view whose owner links to the newly active sheet stays where it is.
                    if (p.OwnerSheet.SheetLink != null)
                    {
                        if (sheet.SheetGuid.ToString() == p.OwnerSheet.SheetLink.SheetId)
                        {
                            continue;
                        }
                    }

                    if (!ContainsView(sheet, p))
                    {
                        // An undocked pinned view is only detached; a docked one is detached and
                        // re-added under the new sheet, so listeners see a remove and then an add.
                        if (p.DockLocation == DockStyle.None)
                        {
                            p.OwnerSheet = null;
                            if (ToolViewRemoved != null)
                            {
                                ToolViewRemoved(this, new ToolViewArgs(p, false));
                            }
                        }
                        else
                        {
                            p.OwnerSheet = null;
                            if (ToolViewRemoved != null)
                            {
                                ToolViewRemoved(this, new ToolViewArgs(p, false));
                            }
                            p.OwnerSheet = sheet;
                            if (ToolViewAdded != null)
                            {
                                ToolViewAdded(this, new ToolViewArgs(p, false));
                            }
                        }
                    }
                }
            }
            if (sheet != null)
            {
                // Looks up the views through the sheet's workspace rather than through this
                // instance.
                var views = sheet.Workspace.ToolViews.GetViews(sheet);
                // With no views the counters stay zero, so both the top and bottom docks of the
                // canvas are closed.
                if (views.Length == 0)
                {
                    int top = 0, bottom = 0;
                    foreach (var view in views)
                    {
                        if (view.DockLocation == DockStyle.Top)
                        {
                            top++;
                        }
                        if (view.DockLocation == DockStyle.Bottom)
                        {
                            bottom++;
                        }
                    }
                    if (sheet.SignalCanvas != null)
                    {
                        {
                            if (top == 0)
                            {
                                sheet.SignalCanvas.TopDockOpen = false;
                            }
                            if (bottom == 0)
                            {
                                sheet.SignalCanvas.BottomDockOpen = false;
                            }
                        }
                    }

                }
            }
        }

        public void Closing()
        {

        }

        #endregion
    }
}
