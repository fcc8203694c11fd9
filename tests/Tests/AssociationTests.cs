/*
 * Tests for marker association rules, which scan the markers of a scoring and return relabelled
 * copies as MarkerChangeByRule entries, and for the rule manager wrapped around a live scoring.
 * Each rule test places markers at second offsets from a fixed start in one automatic scoring,
 * wraps the scoring's query in one hour of Statistics and runs a rule's BatchProcess over it. The
 * manager test disables every rule and then checks that a marker can still be added to the active
 * scoring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Associations.Core.Models;
using Associations.Core.Rules;
using Associations.Engine;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using Xunit;

namespace Tests
{
    // the settings databases are process-wide too
    [Collection("PluginLoader")]
    public class AssociationTests
    {
        /// <summary>
        /// Fixed start. Markers are placed by second offsets from it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        /// <summary>
        /// For example, At(100, 20, type) spans 100 s to 120 s after T0.
        /// </summary>
        private static Marker At(double fromSeconds, double seconds, MarkerType type) =>
            new Marker(new Period(T0 + TimeSpan.FromSeconds(fromSeconds), TimeSpan.FromSeconds(seconds)), type);

        /// <summary>Statistics over one automatic scoring holding the given markers (one hour of recording).</summary>
        private static IStatistics Stats(params Marker[] markers)
        {
            var scorings = new Scorings();
            var key = new ScoringKey("tech", "auto", ScoringType.Automatic, T0);
            // New returns the scoring, which is cast to IAddMarkers to fill it.
            var adder = (IAddMarkers)scorings.New(key);
            foreach (var m in markers)
                adder.Add(m);
            // The group holds only this scoring, so the statistics see only these markers.
            IMarkerQuery query = scorings.Queries.Open(new ScoringGroup(key));
            return new BraneRix.Statistics.Statistics(query, null, null, new Period(T0, TimeSpan.FromHours(1)), null);
        }

        [Fact]
        public void Respiratory_rule_relabels_an_arousal_starting_within_the_window_after_an_apnea()
        {
            // Apnea 100-120 s; the window reaches 5 s past its end. The arousal at 123 s lies in it, the one at 200 s does not.
            IStatistics stats = Stats(
                At(100, 20, FullTypes.Apnea.Obstructive),
                At(123, 5, FullTypes.Arousal.Default),
                At(200, 5, FullTypes.Arousal.Default));

            // With 5 the window closes at 120 + 5 = 125 s. The arousal starting at 123 s is inside
            // it and is the only one changed.
            List<MarkerChangeByRule> changes = AssociatedRule.RespiratoryArousalAssociatedRule(5).BatchProcess(stats);

            MarkerChangeByRule change = Assert.Single(changes);
            Assert.Equal(T0 + TimeSpan.FromSeconds(123), change.OldMarker.Period.From);
            Assert.True(change.IsDifferent);
            Assert.True(change.NewMarker.Key.Type.Matches(FullTypes.Arousal.Respiratory));
        }

        [Fact]
        public void Limb_movement_rule_relabels_only_an_arousal_within_half_a_second_of_a_movement()
        {
            // Movement 300-302 s: the arousal at 302.3 s is 0.3 s after it, the one at 310 s is 8 s after it.
            IStatistics stats = Stats(
                At(300, 2, FullTypes.LimbMovement.Default),
                At(302.3, 4, FullTypes.Arousal.Default),
                At(310, 4, FullTypes.Arousal.Default));

            // With 0.5 the window after the movement's end at 302 s closes at 302.5 s: 302.3 is
            // inside it and 310 is not.
            List<MarkerChangeByRule> changes = AssociatedRule.LMArousalAssociatedRule(0.5).BatchProcess(stats);

            MarkerChangeByRule change = Assert.Single(changes);
            Assert.Equal(T0 + TimeSpan.FromSeconds(302.3), change.OldMarker.Period.From);
            Assert.True(change.NewMarker.Key.Type.Matches(FullTypes.Arousal.LimbMovement));
        }

        [Fact]
        public void Change_event_rule_relabels_every_default_arousal_as_spontaneous()
        {
            IStatistics stats = Stats(At(50, 5, FullTypes.Arousal.Default), At(900, 5, FullTypes.Arousal.Default));

            // This rule takes no window: both default arousals are relabelled, even though they
            // are far apart.
            List<MarkerChangeByRule> changes = ChangeEventRule.SpontaneousArousalChangeEventRule.BatchProcess(stats);

            Assert.Equal(2, changes.Count);
            Assert.All(changes, c => Assert.True(c.NewMarker.Key.Type.Matches(FullTypes.Arousal.Spontaneous)));
        }

        [Fact]
        public void Rule_manager_with_every_rule_disabled_lets_a_marker_be_added()
        {
            var scorings = new Scorings();
            var key = new ScoringKey("tech", "auto", ScoringType.Automatic, T0);
            scorings.New(key);
            IStatistics stats = new BraneRix.Statistics.Statistics(scorings.Queries.Open(new ScoringGroup(key)), null, null, new Period(T0, TimeSpan.FromHours(1)), null);
            // The manager is disposed at the end of the block. With all its rules disabled, adding
            // the arousal is expected to succeed.
            using (var manager = new AssociationRuleManager(stats, scorings))
            {
                manager.Rules.ForEach(r => r.Enabled = false);
                Assert.True(scorings.Active.Add(At(100, 5, FullTypes.Arousal.Default)));
            }
        }

    }
}
