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
            Func<int> count = () => scoring.Find(Period.Any, Period.Relation.Overlaps, Expression.All).Count;
            int before = count();

            ScoreActionWrapper.Add(workspace, new Marker(new Period(t0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            Assert.Equal(before + 1, count());
            Assert.True(workspace.ActionManager.UndoAvailable);

            workspace.ActionManager.Undo();
            Assert.Equal(before, count());
            Assert.True(workspace.ActionManager.RedoAvailable);

            workspace.ActionManager.Redo();
            Marker back = scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.S2).ToMarkers().Single();
            Assert.Equal(t0, back.Period.From);
            workspace.Close().Wait();
        }
    }
}
