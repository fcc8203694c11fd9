/*
 * Holds the markers of a recording's device events in an in-memory MarkerContainer backed by a
 * database file, and answers marker queries against that container. Initialize must run first: it
 * opens the database and fills the container from it. When only a legacy text file exists,
 * Initialize instead parses that file and writes its stage markers into the database. Container
 * events are re-raised to subscribers with this object as sender, except while a bulk load has
 * them suppressed. Dispose detaches the container handlers, and Close closes the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.Data;
using Lorvitor.ScoringEngine.Core;
using BraneRix.Data.Sqlite;

namespace BraneRix.DataEngine
{
    public class DeviceEvents : IClearable, IDeviceEvents, IFinder, IMarkerQuery, IDisposable
    {
        private bool _supressEvents = false;

        protected IData _data;
        protected MarkerContainer _container = new MarkerContainer();
        protected DateTime _lastModifed = DateTime.Now;
        protected ScoringKey _scoringKey;

        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerEventArgs> MarkerModified;
        public event EventHandler Cleared;

        public DeviceEvents()
        {
            _container.MarkerAdded += new EventHandler<MarkerEventArgs>(MarkerContainer_MarkerAdded);
            _container.MarkerDeleted += new EventHandler<MarkerEventArgs>(MarkerContainer_MarkerDeleted);
            _container.MarkerModified += new EventHandler<MarkerEventArgs>(MarkerContainer_MarkerModified);

            // Every marker loaded later is given this default scoring key.
            _scoringKey = CreateDefaultScoringKey();
        }

        public bool Initialize(RecordingLocation location)
        {
            try
            {
                bool loadLegacyFormat = false;

                // The legacy file is used only when the new-format file does not exist yet.
                if (!File.Exists(location.DeviceEventsPath) && File.Exists(location.LegacyDeviceEventsPath))
                    loadLegacyFormat = true;

                // Reading the legacy file here means an unreadable file fails Initialize, through
                // the catch below, before a database file is created.
                if (loadLegacyFormat)
                    File.ReadAllLines(location.LegacyDeviceEventsPath);

                _data = Data.Sqlite.DefaultData.Create(location.DeviceEventsPath);

                if (loadLegacyFormat)
                {
                    IEnumerable<DeviceEvent> events = LoadDeviceEventsFromFile(location.LegacyDeviceEventsPath);

                    AddMarkers(events.ToMarkers(_scoringKey));

                    // Only the markers found for ScoreAction.Stage over all time are written to
                    // the new database.
                    _data.Write(_container.Find(ScoreAction.Stage, (Periods)Period.Any, Period.Relation.InOrOverlap, Expression.All).ToMarkers());
                }
                else
                {
                    IEnumerable<Marker> markers = Load();

                    AddMarkers(markers);
                }

                return true;
            }
            catch { }

            // Any exception while opening or loading ends up here and reports failure. The
            // container may already hold some markers at that point.
            return false;
        }

        public static ScoringKey CreateDefaultScoringKey()
        {
            return new ScoringKey(string.Empty, Strings.DefaultScoringKey, ScoringType.Auto);
        }

        private void AddMarkers(IEnumerable<Marker> markers)
        {
            // Suppression keeps bulk loading from raising MarkerAdded once per marker.
            SetSupressEvents();
            foreach (Marker marker in markers)
            {
                _container.Add(marker);
            }
            ClearSupressEvents();
        }

        public static IEnumerable<DeviceEvent> LoadDeviceEventsFromFile(string path)
        {
            List<DeviceEvent> list = new List<DeviceEvent>();
            try
            {
                // Each line is parsed on its own, and lines that yield null are skipped. An
                // exception returns whatever was parsed before it, which is empty if the file
                // cannot be read.
                string[] lines = File.ReadAllLines(path);

                foreach (string line in lines)
                {
                    DeviceEvent item = DeviceEvent.FromString(line);
                    if (item != null)
                        list.Add(item);
                }
            }
            catch { }

            return list;
        }

        private void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            // Events are dropped, not queued, while suppression is on, and also when nobody has
            // subscribed.
            if (!_supressEvents && this.MarkerAdded != null)
                this.MarkerAdded(this, e);
        }

        private void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (!_supressEvents && this.MarkerDeleted != null)
                this.MarkerDeleted(this, e);
        }

        private void OnMarkerModified(object sender, MarkerEventArgs e)
        {
            if (!_supressEvents && this.MarkerModified != null)
                this.MarkerModified(this, e);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Removal works with new delegate instances because delegates with the same target and
            // method compare equal.
            _container.MarkerAdded -= new EventHandler<MarkerEventArgs>(MarkerContainer_MarkerAdded);
            _container.MarkerDeleted -= new EventHandler<MarkerEventArgs>(MarkerContainer_MarkerDeleted);
            _container.MarkerModified -= new EventHandler<MarkerEventArgs>(MarkerContainer_MarkerModified);
        }

        #endregion

        #region IStageEvents Members

        public bool ModifiedSince(DateTime date)
        {
            // True only when the last modification time is later than the given date.
            return _lastModifed > date;
        }

        #endregion

        #region IFinder Members

        public bool HasLoaded
        {
            // Always true, since markers are loaded in Initialize rather than on demand.
            get { return true; }
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _container.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _container.PreviousIteratorAt(expression, time);
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // Single-period queries always search stage markers.
            return Find(ScoreAction.Stage, new Periods(period), relation, expression);
        }

        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            IFindResult result = null;

            // Results for each period are merged into the first one, and an empty Periods
            // collection returns null.
            foreach (IFindResult r in from p in periods select Find(action, p, relation, expression))
            {
                if (result == null)
                    result = r;
                else
                    result.DirtyMergeWith(r);
            }

            return result;
        }

        public IFindResult Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
        {
            return _container.Find(action, (Periods)period, relation, expression);
        }

        public MarkerKey[] MarkerKeys
        {
            get { return _container.MarkerKeys; }
        }

        #endregion

        public void Close()
        {
            // Does nothing when Initialize never created the database.
            if (_data != null)
                _data.CloseAll();
        }

        public IEnumerable<Marker> Load()
        {
            // Returns null before Initialize has created the database.
            if (_data == null)
                return null;

            Marker[] markers = _data.All<Marker>().ConvertTo<Marker>();

            // Stored markers get the current scoring key, overwriting any key they carried.
            foreach (Marker marker in markers)
                marker.Properties.ScoringKey = _scoringKey;

            return markers;
        }

        private void SetSupressEvents()
        {
            _supressEvents = true;
        }

        private void ClearSupressEvents()
        {
            _supressEvents = false;
        }

        private void MarkerContainer_MarkerAdded(object sender, MarkerEventArgs e) { OnMarkerAdded(sender, e); }
        private void MarkerContainer_MarkerDeleted(object sender, MarkerEventArgs e) { OnMarkerDeleted(sender, e); }
        private void MarkerContainer_MarkerModified(object sender, MarkerEventArgs e) { OnMarkerModified(sender, e); }

        protected void Open()
        {
        }
    }
}
