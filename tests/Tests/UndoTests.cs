/*
 * Checks the workspace's action manager on markers and transactions. A marker added through
 * ScoreActionWrapper can be undone and redone. A new edit after an undo empties the redo history.
 * A transaction of two steps undoes and redoes as one unit, first in reverse order and then in
 * forward order. Each test opens a workspace through ToolsTests.Open, adds a notes sheet before
 * using the manager, and closes the workspace at the end, waiting on the returned task.
 */
using System;
using System.Linq;
using System.Reflection;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    // (the settings databases are process-wide)
    [Collection("PluginLoader")]
    public class UndoTests
    {
        /// <summary>
        /// Routes every call made on the proxy to the Answer delegate, passing only the MethodInfo,
        /// so the call's arguments are ignored; Answer must be set before the first call.
        /// </summary>
        public class AnswerProxy : DispatchProxy
        {
            public Func<MethodInfo, object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) => Answer(method);
        }

        [Fact]
        public void A_marker_added_through_the_score_wrapper_is_undone_and_redone_by_the_action_manager()
        {
            // The Workspace over a recording written by the program's writer (ToolsTests.Open), a sheet active on it (the
            // manager records while the active sheet is loaded)
            var workspace = ToolsTests.Open(120);
            workspace.AddNewSheet(new BraneRix.NotesEditorSheet.NotesSheetPlugin(), true);
            var scoring = workspace.Recording.Scorings.Active;
            var t0 = new DateTime(2024, 3, 1, 22, 0, 0);
            // Counts every item in the active scoring over any period, so the assertions compare
            // totals rather than looking for one marker.
            Func<int> count = () => scoring.Find(Period.Any, Period.Relation.Overlaps, Expression.All).Count;
            int before = count();

            ScoreActionWrapper.Add(workspace, new Marker(new Period(t0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            Assert.Equal(before + 1, count());
            Assert.True(workspace.ActionManager.UndoAvailable);

            workspace.ActionManager.Undo();
            Assert.Equal(before, count());
            Assert.True(workspace.ActionManager.RedoAvailable);

            workspace.ActionManager.Redo();
            // Single fails unless exactly one S2 marker exists after the redo, and the start check
            // shows the redone marker keeps the period it was added with.
            Marker back = scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.S2).ToMarkers().Single();
            Assert.Equal(t0, back.Period.From);
            workspace.Close().Wait();
        }

        [Fact]
        public void A_single_edit_after_an_undo_clears_the_redo_history()
        {
            var workspace = ToolsTests.Open(120);
            workspace.AddNewSheet(new BraneRix.NotesEditorSheet.NotesSheetPlugin(), true);
            var t0 = new DateTime(2024, 3, 1, 22, 0, 0);
            ScoreActionWrapper.Add(workspace, new Marker(new Period(t0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            workspace.ActionManager.Undo();

            ScoreActionWrapper.Add(workspace, new Marker(new Period(t0.AddMinutes(1), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S3));
            // The undone S2 add is no longer redoable once the S3 add is recorded.
            Assert.False(workspace.ActionManager.RedoAvailable);
            workspace.Close().Wait();
        }

        // Records the order of its undos; each undo adds its inverse, as the marker actions do
        class Step : HistoryAction
        {
            public string Tag;
            public System.Collections.Generic.List<string> Log;
            public override void Undo(IWorkspace w)
            {
                Log.Add(Tag);
                // The manager keeps this copy as the redo entry, so a redo runs Undo on the copy
                // and logs the same tag again.
                w.ActionManager.Add(new Step { Tag = Tag, Log = Log });
            }
        }

        [Fact]
        public void A_transaction_is_undone_and_redone_last_to_first_and_first_to_last()
        {
            var workspace = ToolsTests.Open(120);
            workspace.AddNewSheet(new BraneRix.NotesEditorSheet.NotesSheetPlugin(), true);
            var log = new System.Collections.Generic.List<string>();
            var manager = workspace.ActionManager;
            manager.BeginTransaction("two steps");
            manager.Add(new Step { Tag = "a", Log = log });
            manager.Add(new Step { Tag = "b", Log = log });
            manager.EndTransaction();

            manager.Undo();
            manager.Redo();
            manager.Undo();
            // Trace: the first Undo runs b then a, and each adds its copy; Redo replays those
            // copies as a then b; the second Undo runs b then a again.
            Assert.Equal(new[] { "b", "a", "a", "b", "b", "a" }, log);
            workspace.Close().Wait();
        }
    }
}
