/*
 * Exercises the scoring engine: markers added to scorings and found again through queries, saved
 * to and reloaded from a SQLite file, and kept in time order by the marker and staging containers.
 * It also covers manual replacement, wake-critical markers, group switching and iterator lifetime.
 * Most tests build 30-second epoch markers from a fixed start with Stage and read them back with
 * Find over a period and relation.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;
using Xunit;

namespace Tests
{
    public class ScoringTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);
        private static readonly TimeSpan Epoch = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Epoch n starts n×30 s after T0 and lasts one epoch; Stage(2, S2) covers 60 to 90 s.
        /// </summary>
        private static Marker Stage(int epoch, MarkerType type) => new Marker(new Period(T0 + TimeSpan.FromTicks(Epoch.Ticks * epoch), Epoch), type);

        [Fact]
        public void Markers_added_to_a_scoring_come_back_from_a_marker_query()
        {
            var scorings = new Scorings();
            var key = new ScoringKey("tech", "first", ScoringType.Automatic, T0);
            IScoring scoring = scorings.New(key);
            var adder = (IAddMarkers)scoring;
            adder.Add(Stage(0, FullTypes.Sleep.Wake));
            adder.Add(Stage(1, FullTypes.Sleep.S2));
            adder.Add(Stage(2, FullTypes.Sleep.S2));

            IMarkerQuery query = scorings.Queries.Open(new ScoringGroup(key));
            Marker[] s2 = query.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.S2).ToMarkers();

            // Only the two S2 epochs come back, starting 30 and 60 s after T0.
            Assert.Equal(new[] { T0 + Epoch, T0 + Epoch + Epoch }, s2.Select(m => m.Period.From));
            Assert.Equal(3, query.Find(Period.Any, Period.Relation.Overlaps, Expression.All).Count);
            // Only the marker that starts within the asked window.
            Assert.Equal(T0, query.Find(new Period(T0, Epoch), Period.Relation.StartsIn, Expression.All).First.Period.From);
        }

        [Fact]
        public void Markers_of_a_scoring_saved_to_a_sqlite_file_come_back_after_reloading()
        {
            // A unique file name in the temp folder; the finally deletes it after both stores have
            // been disposed.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N") + ".ndb");
            var key = new ScoringKey("tech", "first", ScoringType.Manual, T0);
            // The arousal starts with epoch 1 and lasts 12 s, so it overlaps the S2 marker of
            // another type.
            Marker[] saved = { Stage(0, FullTypes.Sleep.Wake), Stage(1, FullTypes.Sleep.S2), new Marker(new Period(T0 + Epoch, TimeSpan.FromSeconds(12)), FullTypes.Arousal.Default) };
            try
            {
                using (var data = BraneRix.Data.Sqlite.DefaultData.Create(path))
                {
                    var controller = new BraneRix.DataEngine.ScoringsController(new Scorings(), new BraneRix.DataEngine.Sqlite.SqliteScoringWriter(data), "rec");
                    controller.New(key);
                    foreach (Marker marker in saved)
                        ((IAddMarkers)controller.Scorings[key]).Add(marker);
                    Assert.True(controller.SaveActiveGroupAs("night"));
                }

                var reloaded = new Scorings();
                // Opening the same path again gives a fresh store over the saved file; reloaded
                // starts empty, so every marker found came from the file.
                using (var data = BraneRix.Data.Sqlite.DefaultData.Create(path))
                {
                    reloaded.Load(new BraneRix.DataEngine.Sqlite.SqliteScoringReader(data), System.Threading.CancellationToken.None);
                    Marker[] back = reloaded.Queries.Open(key).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers();

                    // Each marker is reduced to type, start ticks and duration ticks, and both
                    // sides are sorted, so storage order does not matter.
                    Assert.Equal(saved.Select(m => m.Key.Type + "@" + m.Period.From.Ticks + "+" + m.Period.Duration.Ticks).OrderBy(x => x),
                        back.Select(m => m.Key.Type + "@" + m.Period.From.Ticks + "+" + m.Period.Duration.Ticks).OrderBy(x => x));
                }
            }
            finally { System.IO.File.Delete(path); }
        }

        [Fact]
        public void After_the_active_groups_keys_change_markers_go_to_its_unsaved_manual_scoring()
        {
            var scorings = new Scorings();
            scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            var automatic = new ScoringKey("tech", "auto", ScoringType.Automatic, T0);
            scorings.New(automatic);

            // The active group starts with both scorings; removing the automatic one leaves only
            // the manual one.
            Assert.True(((IScoringGroup)scorings.Active).Remove(automatic));
            Assert.True(((IAddMarkers)scorings.Active).Add(Stage(0, FullTypes.Sleep.S2)));
            // No second manual scoring is made for the marker.
            Assert.Single(((IScoringGroup)scorings.Active).ScoringKeys);
        }

        [Fact]
        public void A_manual_scoring_replaces_an_overlapping_marker_of_the_same_type()
        {
            var scorings = new Scorings();
            var key = new ScoringKey("tech", "manual", ScoringType.Manual, T0);
            var scoring = (IAddMarkers)scorings.New(key);
            scoring.Add(new Marker(new Period(T0, TimeSpan.FromSeconds(20)), FullTypes.Sleep.S2));
            // The second S2 marker, 10–30 s, overlaps the first, 0–20 s; only the later one is
            // left.
            scoring.Add(new Marker(new Period(T0 + TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(20)), FullTypes.Sleep.S2));

            Marker[] markers = scorings.Queries.Open(key).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers();

            Assert.Single(markers);
            Assert.Equal(T0 + TimeSpan.FromSeconds(10), markers[0].Period.From);
        }

        [Fact]
        public void Marker_container_keeps_time_order_through_inserts_and_deletes()
        {
            // The container keeps each signal/type's markers in a left-leaning red-black tree keyed by start.
            var container = new MarkerContainer();
            // A fixed seed gives the same shuffled insert order on every run.
            var random = new Random(7);
            int[] epochs = Enumerable.Range(0, 300).OrderBy(_ => random.Next()).ToArray();
            foreach (int e in epochs)
                container.Add(Stage(e, FullTypes.Sleep.S2));
            // Every third epoch, 100 of 300, is removed through a new but equal marker, so Remove
            // matches by value rather than by instance.
            foreach (int e in epochs.Where(e => e % 3 == 0))
                container.Remove(Stage(e, FullTypes.Sleep.S2));

            Marker[] left = container.Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers();

            Assert.Equal(200, left.Length);
            Assert.Equal(Enumerable.Range(0, 300).Where(e => e % 3 != 0).Select(e => Stage(e, FullTypes.Sleep.S2).Period.From),
                left.Select(m => m.Period.From));
            // A window in the middle finds exactly the markers that start in it.
            var window = new Period(T0 + TimeSpan.FromTicks(Epoch.Ticks * 100), TimeSpan.FromTicks(Epoch.Ticks * 10));
            // The window spans epochs 100 to 110; 102, 105 and 108 were removed, and 110 starts
            // right at the window's end and is not found, so the end is exclusive.
            Assert.Equal(new[] { 100, 101, 103, 104, 106, 107, 109 }.Select(e => Stage(e, FullTypes.Sleep.S2).Period.From),
                container.Find(window, Period.Relation.StartsIn, Expression.All).ToMarkers().Select(m => m.Period.From));
        }

        [Fact]
        public void Staging_container_splits_runs_and_finds_one_stage_by_epoch()
        {
            // Built with the epoch length, so Add takes only a start time and a stage.
            var staging = new StagingContainer(Epoch);
            for (int e = 0; e < 10; e++)
                staging.Add(T0 + TimeSpan.FromTicks(Epoch.Ticks * e), FullTypes.Sleep.Wake);
            for (int e = 4; e < 7; e++)
                staging.Add(T0 + TimeSpan.FromTicks(Epoch.Ticks * e), FullTypes.Sleep.S2);

            StagingResult s2 = staging.Find(new Period(T0, TimeSpan.FromTicks(Epoch.Ticks * 10)), Period.Relation.Overlaps, FullTypes.Sleep.S2);
            StagingResult wake = staging.Find(new Period(T0, TimeSpan.FromTicks(Epoch.Ticks * 10)), Period.Relation.Overlaps, FullTypes.Sleep.Wake);

            Assert.Equal(3, s2.Count);
            Assert.All(s2.ToMarkers(), m => Assert.Equal(FullTypes.Sleep.S2, m.Key.Type));
            Assert.Equal(new[] { 4, 5, 6 }.Select(e => T0 + TimeSpan.FromTicks(Epoch.Ticks * e)), s2.ToMarkers().Select(m => m.Period.From));
            // The later S2 entries replace Wake in epochs 4–6: 10 − 3 = 7 wake epochs remain.
            Assert.Equal(7, wake.Count);
        }
        [Fact]
        public void A_revision_written_to_a_database_record_reads_back_its_fields()
        {
            var keys = new[] { new ScoringKey("tech", "first", ScoringType.Manual, T0), new ScoringKey("tech", "auto", ScoringType.Automatic, T0) };
            // Arguments: group name, version 3, owner, empty comments, creation time, two scoring
            // keys and a false deleted flag, each checked on the copy read back.
            var revision = new Revision("night", 3, "tech", new ScoringCommentsByCategory(), T0, keys, false);
            // The record is laid out by the revision's own schema, filled by WriteTo and read into
            // an empty Revision.
            var record = new Lorvitor.ComponentModel.Record(((IDbSerializable)revision).GetSchema());
            ((IDbSerializable)revision).WriteTo(record);

            var back = new Revision();
            ((IDbSerializable)back).ReadFrom(record);

            Assert.Equal(3, back.Version);
            Assert.Equal("tech", back.Owner);
            Assert.Equal(T0, back.DateCreated);
            Assert.Equal("night", back.Content.Name);
            Assert.False(back.Content.IsDeleted);
            // (The keys go to the record's relations for the database writer and come back as child
            // rows only through the database.)
        }
        [Fact]
        public void A_wake_critical_marker_counts_only_when_it_starts_inside_wake()
        {
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            scoring.Add(Stage(0, FullTypes.Sleep.Wake));
            scoring.Add(Stage(1, FullTypes.Sleep.S2));
            // WakeCriticalMarkerDefinitions is a process-wide static setting, so it is saved here
            // and restored in the finally for other tests.
            string[] before = Lorvitor.ComponentModel.Constants.Settings.WakeCriticalMarkerDefinitions;
            Lorvitor.ComponentModel.Constants.Settings.WakeCriticalMarkerDefinitions = new[] { FullTypes.Arousal.Default.Name.AsFilterDefinition() };
            try
            {
                // Epoch 0 is wake from T0 to T0 + 30 s, so an arousal at 10 s starts inside it.
                Assert.True(scorings.Active.MarkerIsWakeCriticalAndStartsInWake(FullTypes.Arousal.Default, T0 + TimeSpan.FromSeconds(10)));
                // Starting where wake ends is touching wake, not inside it.
                Assert.False(scorings.Active.MarkerIsWakeCriticalAndStartsInWake(FullTypes.Arousal.Default, T0 + Epoch));
                // S2 is not among the definitions set above, so it fails even inside wake.
                Assert.False(scorings.Active.MarkerIsWakeCriticalAndStartsInWake(FullTypes.Sleep.S2, T0 + TimeSpan.FromSeconds(10)));
            }
            finally
            {
                Lorvitor.ComponentModel.Constants.Settings.WakeCriticalMarkerDefinitions = before;
            }
        }

        [Fact]
        public void Clearing_markers_loaded_on_demand_tells_their_listeners()
        {
            var loader = Answering<IMarkerLoader>.Make(new System.Collections.Generic.Dictionary<string, object> { ["Load"] = new MarkerContainer() });
            var markers = new LoadOnDemandMarkers(loader, 1);
            int cleared = 0;
            markers.Cleared += (sender, e) => cleared++;

            markers.Clear();
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void A_failed_save_of_the_modified_set_keeps_it_instead_of_switching_sets()
        {
            // The fake writer answers Add from this dictionary; changing the entry later makes
            // subsequent writes report failure.
            var writer = new System.Collections.Generic.Dictionary<string, object> { ["Add"] = true };
            var controller = new BraneRix.DataEngine.ScoringsController(new Scorings(), Answering<IScoringWriter>.Make(writer), "rec");
            var key = new ScoringKey("tech", "manual", ScoringType.Manual, T0);
            controller.New(key);
            Assert.True(controller.SaveActiveGroupAs("day"));
            Assert.True(controller.SaveActiveGroupAs("night"));
            // a scoring added to the set modifies it
            controller.New(new ScoringKey("tech", "auto", ScoringType.Automatic, T0));
            writer["Add"] = false;

            var ui = new BraneRix.SignalSheets.ScoringsUIController();
            ui.Initialize(controller);
            // the user answers Yes to saving the changes to "night" first, and the save fails
            ui.Inputs.SaveActiveScoring = System.Windows.Forms.DialogResult.Yes;
            // ActivateGroup first tries to save the modified night group; the failing write makes
            // it return false.
            Assert.False(ui.ActivateGroup("day"));
            Assert.Equal("night", controller.Scorings.Active.Group.Name);
            Assert.True(controller.Scorings.Active.Group.IsModified);
        }

        // An iterator its caller has dropped is freed although the query it walks lives on.
        [Fact]
        public void An_iterator_dropped_by_its_caller_is_not_kept_alive_by_its_marker_query()
        {
            var scorings = new Scorings();
            var key = new ScoringKey("tech", "first", ScoringType.Automatic, T0);
            ((IAddMarkers)scorings.New(key)).Add(Stage(0, FullTypes.Sleep.Wake));
            IMarkerQuery query = scorings.Queries.Open(new ScoringGroup(key));
            WeakReference dropped = null;
            var found = false;
            // The iterator is created and checked on a separate thread, so no local of this method
            // holds a strong reference to it when the collection runs.
            var thread = new System.Threading.Thread(() => found = (dropped = new WeakReference(query.NextIteratorAt(Expression.All, T0))).IsAlive);
            thread.Start();
            thread.Join();
            Assert.True(found);

            // Collect, wait for finalizers, collect again, so anything freed only after
            // finalization is also gone.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.False(dropped.IsAlive);
            // Keeps the query reachable until after the check, so the iterator's collection is not
            // explained by the query being collected.
            GC.KeepAlive(query);
        }
    }
}
