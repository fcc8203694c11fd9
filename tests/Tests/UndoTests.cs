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
    public class UndoTests
    {
        /// <summary>
        /// A loaded workspace with a loaded active sheet and a recording whose scorings are real (131);
        /// no Workspace class is built yet, so the interface is answered by a proxy (test only).
        /// </summary>
        public class WorkspaceProxy : DispatchProxy
        {
            public IScorings Scorings;
            public IActionManager Actions;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "get_IsLoaded": return true;
                    case "get_ActionManager": return Actions;
                    case "get_ActiveSheet": return Answer<ISheet>(m => m.Name == "get_IsLoaded" ? (object)true : null);
                    case "get_Recording": return Answer<IRecording>(m => m.Name == "get_Scorings" ? Scorings : null);
                    default: return method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null;
                }
            }

            private static T Answer<T>(Func<MethodInfo, object> answer)
            {
                var proxy = Create<T, AnswerProxy>();
                ((AnswerProxy)(object)proxy).Answer = answer;
                return proxy;
            }
        }

        public class AnswerProxy : DispatchProxy
        {
            public Func<MethodInfo, object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) => Answer(method);
        }

        [Fact]
        public void A_marker_added_through_the_score_wrapper_is_undone_and_redone_by_the_action_manager()
        {
            var workspace = DispatchProxy.Create<IWorkspace, WorkspaceProxy>();
            var proxy = (WorkspaceProxy)(object)workspace;
            proxy.Scorings = new Scorings();
            proxy.Actions = new ActionManager(workspace);
            var t0 = new DateTime(2026, 1, 1, 22, 0, 0);
            Func<int> count = () => proxy.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All).Count;

            ScoreActionWrapper.Add(workspace, new Marker(new Period(t0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            Assert.Equal(1, count());
            Assert.True(proxy.Actions.UndoAvailable);

            proxy.Actions.Undo();
            Assert.Equal(0, count());
            Assert.True(proxy.Actions.RedoAvailable);

            proxy.Actions.Redo();
            Marker back = proxy.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers().Single();
            Assert.Equal(t0, back.Period.From);
            Assert.Equal(FullTypes.Sleep.S2, back.Key.Type);
        }
    }
}
