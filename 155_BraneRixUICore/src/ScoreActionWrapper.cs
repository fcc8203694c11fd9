using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using BraneRix.UI.Core.Actions;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Adds, removes and modifies markers in the workspace's active scoring and records each change as an
    /// undo action in the workspace's ActionManager (as OneDaySleepPlot and EventActionView do by hand:
    /// the action first, then the change). Undoing an action calls back in here, so the inverse change is
    /// recorded into the undo transaction and becomes the redo.
    /// </summary>
    public static class ScoreActionWrapper
    {
        public static void Add(IWorkspace workspace, Marker marker)
        {
            Add(workspace, new[] { marker });
        }

        public static void Add(IWorkspace workspace, IEnumerable<Marker> markers)
        {
            var list = markers.ToList();
            if (list.Count == 0) return;
            workspace.ActionManager.Add(new AddMarkerAction(list.Select(m => m.Copy()).ToList()));
            foreach (var marker in list)
                workspace.Recording.Scorings.Active.Add(marker);
        }

        public static void Remove(IWorkspace workspace, Marker marker)
        {
            Remove(workspace, new[] { marker });
        }

        public static void Remove(IWorkspace workspace, IEnumerable<Marker> markers)
        {
            var list = markers.ToList();
            if (list.Count == 0) return;
            workspace.ActionManager.Add(new RemoveMarkerAction(new EventContainer(list.Select(m => m.Copy()).ToList())));
            foreach (var marker in list)
                workspace.Recording.Scorings.Active.Remove(marker);
        }

        public static void Modify(IWorkspace workspace, Marker original, Marker modified)
        {
            Modify(workspace, new[] { (original, modified) });
        }

        public static void Modify(IWorkspace workspace, IEnumerable<(Marker original, Marker modified)> markers)
        {
            var list = markers.ToList();
            if (list.Count == 0) return;
            workspace.ActionManager.Add(new ModifyMarkerAction(list.Select(p => (p.original.Copy(), p.modified.Copy())).ToList()));
            foreach (var pair in list)
                workspace.Recording.Scorings.Active.Modify(pair.original, pair.modified);
        }
    }
}
