/*
 * Checks the rodent scorer's rules engine on short runs of epoch markers. Each test builds
 * back-to-back 10-second markers of the given types and runs them through an engine holding the
 * artifact-to-wake rule and an SWS–artifact–SWS pattern rule. It then compares the resulting types
 * as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.RodentDetectors;
using Xunit;

namespace Tests
{
    /// <summary>The rules the rodent sleep scorer runs over its scored epochs.</summary>
    public class RodentDetectorsTests
    {
        /// <summary>
        /// Marker i spans 10*i to 10*i+10 seconds after a fixed midnight, so three types give
        /// epochs at 0–10, 10–20 and 20–30 s.
        /// </summary>
        private static List<Marker> Epochs(params MarkerType[] types) =>
            types.Select((t, i) => new Marker(new Period(new DateTime(2020, 1, 1).AddSeconds(10 * i), new DateTime(2020, 1, 1).AddSeconds(10 * i + 10)), t)).ToList();

        private static string[] Run(List<Marker> markers)
        {
            var engine = new RodentScoring2RulesEngine();
            engine.AddRule(new RodentScoring2RuleArtifactsToWake());
            engine.AddRule(new RodentScoring2RulePattern(new[] { FullTypes.Sleep.SWS, FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS },
                FullTypes.Sleep.Artifact, FullTypes.Sleep.SWS));
            engine.ProcessMarkers(markers);
            // The types are read from the same list after ProcessMarkers, so the assertions see
            // only changes the engine makes to these markers.
            return markers.Select(m => m.Key.Type.ToString()).ToArray();
        }

        [Fact]
        public void ArtifactRunsBecomeActiveWakeAndALoneArtifactBetweenSwsBecomesSws()
        {
            var s = FullTypes.Sleep.SWS; var a = FullTypes.Sleep.Artifact; var w = FullTypes.Sleep.Wake;
            string[] got = Run(Epochs(a, a, w, s, a, s, w, a, a));
            string[] want = new[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.ActiveWake, w, s, s, s, w,
                FullTypes.Sleep.ActiveWake, FullTypes.Sleep.ActiveWake }.Select(t => t.ToString()).ToArray();
            Assert.Equal(want, got);
        }

        [Fact]
        public void APatternEndingOnTheLastEpochIsApplied()
        {
            var s = FullTypes.Sleep.SWS; var a = FullTypes.Sleep.Artifact;
            Assert.Equal(new[] { s, s, s }.Select(t => t.ToString()).ToArray(), Run(Epochs(s, a, s)));
        }
    }
}
