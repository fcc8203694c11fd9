using System;
using System.Reflection;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    // The marker search box: MarkerSearchModel with MarkerSearchController over a made scoring; the
    // recording, sheet and time axis are proxies answering only what the search asks (test only).
    public class MarkerSearchTests
    {
        static T Proxy<T>(Func<MethodInfo, object> answer)
        {
            var proxy = DispatchProxy.Create<T, UndoTests.AnswerProxy>();
            ((UndoTests.AnswerProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        [Fact]
        public void The_search_box_finds_markers_by_their_type_in_a_made_scoring_and_steps_through_them()
        {
            var t0 = new DateTime(2026, 1, 1, 22, 0, 0);
            var scorings = new Scorings();
            scorings.Active.Add(new Marker(new Period(t0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            scorings.Active.Add(new Marker(new Period(t0.AddSeconds(60), TimeSpan.FromSeconds(10)), FullTypes.Arousal.Default));
            scorings.Active.Add(new Marker(new Period(t0.AddSeconds(120), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            var axis = Proxy<ITimeAxis>(m => m.Name == "get_Low" ? (object)t0.AddHours(-1) : null);
            // A workspace with nothing loaded: no signal completions, no active period (the search spans the recording).
            var periods = new BraneRix.Statistics.Periods.PeriodsManager(new Lorvitor.ComponentModel.PeriodInfo());
            var workspace = Proxy<IWorkspace>(m => m.Name == "get_IsLoaded" ? (object)false : m.Name == "get_Periods" ? periods : null);
            var sheet = Proxy<ISignalSheet>(m => m.Name == "get_TimeAxis" ? axis : m.Name == "get_Workspace" ? workspace : null);
            var recording = Proxy<IRecording>(m => m.Name == "get_Scorings" ? scorings : null);
            var model = new MarkerSearchModel(null, recording, sheet);
            var controller = new MarkerSearchController(model);

            Assert.Contains(FullTypes.Sleep.S2, model.Completions);
            controller.Find("Sleep-S2");
            Assert.Equal(SearchType.Marker, model.CurrentSearchType);
            Assert.Equal(t0, ((Marker)model.FoundItem).Period.From);
            Assert.True(model.NextEnabled);

            controller.Next();
            Assert.Equal(t0.AddSeconds(120), ((Marker)model.FoundItem).Period.From);
            Assert.False(model.NextEnabled);
            // A type the scoring does not hold finds nothing.
            controller.Find("Sleep-S4");
            Assert.Null(model.FoundItem);
            // Jumping to the first or last hit then does nothing.
            controller.First();
            controller.Last();
            Assert.Null(model.FoundItem);
        }
    }
}
