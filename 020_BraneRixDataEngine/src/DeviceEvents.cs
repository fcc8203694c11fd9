/*
 * Keeps device event markers in memory in a MarkerContainer backed by an IData store at the
 * recording's device events path. Initialize either migrates a legacy text log or loads the
 * markers already in the store. Migration parses the log's lines into device events, converts them
 * to markers under the default scoring key and writes them to the new store. Container add, delete
 * and modify events are re-raised with this object as sender, except during bulk loading. Queries
 * go to the container. WritableDeviceEvents adds markers to both the container and the store and
 * updates LastModified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using BraneRix.Data.Sqlite;

namespace BraneRix.DataEngine
{
    public class DeviceEvents : IDeviceEvents, IMarkerQuery, IClearable, IFinder, IDisposable
    {
        private static ILog _logger = LogManager.GetLogger(typeof(DeviceEvents));
        /// <summary>
        /// True only while AddToContainer runs, so subscribers are not notified once per loaded
        /// marker.
        /// </summary>
        private bool _inUpdate;
        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;

        protected MarkerContainer Container = new MarkerContainer();
        protected IData Data;
        /// <summary>
        /// Set at construction; the writable subclass's Add methods update it.
        /// </summary>
        protected DateTime LastModified = DateTime.Now;
        protected ScoringKey ScoringKey;

        public DeviceEvents()
        {
            Container.MarkerAdded += OnMarkerAdded;
            Container.MarkerDeleted += OnMarkerDeleted;
            Container.MarkerModified += OnMarkerModified;
            // Each instance gets its own default key, used for loaded markers and for added
            // markers that have none.
            ScoringKey = CreateDefaultScoringKey();
        }

        /// <summary>
        /// Create new markers container and load markers from file
        /// </summary>
        public bool Initialize(IRecordingStorage storage)
        {
            try
            {
                // Migration happens only when the store file is absent and a legacy log exists.
                var newFile = !System.IO.File.Exists(storage.DeviceEventsPath) && System.IO.File.Exists(storage.LegacyDeviceEventsPath);

                // The lines are discarded. This read makes an unreadable legacy log throw into the
                // catch, so Initialize returns false. LoadDeviceEventsFromFile below would return
                // an empty list instead.
                if (newFile)
                    System.IO.File.ReadAllLines(storage.LegacyDeviceEventsPath);

                Data = DefaultData.Create(storage.DeviceEventsPath);

                if (newFile)
                {
                    // load integer-based file-format device events

                    var deviceEvents = LoadDeviceEventsFromFile(storage.LegacyDeviceEventsPath);
                    AddToContainer(deviceEvents.ToMarkers(ScoringKey));

                    // Writes what the container returns for Period.Any and Expression.All to the
                    // new store, persisting the migrated markers.
                    Data.Write(Container.Find(ScoreAction.Unknown, Period.Any, default(Period.Relation), Expression.All).ToMarkers());
                }
                else
                {
                    // load database-based device events
                    var paths = Load();
                    AddToContainer(paths);
                }

                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Error when loading device events.", e);
            }

            // Any failure in migration or loading is logged and reported as false.
            return false;
        }

        public static ScoringKey CreateDefaultScoringKey()
        {
            // Empty key ID; a new instance on each call.
            return new ScoringKey(string.Empty, "Device Scoring", ScoringType.Basic);
        }

        private void AddToContainer(IEnumerable<Marker> markerEnum)
        {
            // No container events are relayed until EndUpdate, so migration and loading raise no
            // MarkerAdded.
            BeginUpdate();
            foreach (var marker in markerEnum)
            {
                Container.Add(marker);
            }
            EndUpdate();
        }

        /// <summary>
        /// Load DeviceEvents log file (in the old format that used a row-id that had to be connected to device files to get the cal)
        /// </summary>
        /// <param name="path"></param>
        public static IEnumerable<DeviceEvent> LoadDeviceEventsFromFile(string path)
        {
            string[] logLines;
            try
            {
                logLines = File.ReadAllLines(path);
            }
            catch
            {
                // Any read failure yields an empty result.
                return new DeviceEvent[]{};
            }

            return LoadDeviceEventsFromLog(logLines).ToArray();
        }

        public static IEnumerable<DeviceEvent> LoadDeviceEventsFromLog(IEnumerable<string> logLines)
        {
            var deviceEvents = new List<DeviceEvent>();
            var previousTimeStamp = DateTime.MinValue;
            // Counts repeats of the same raw timestamp. Starting at -1 means a first line stamped
            // DateTime.MinValue gets an offset of 0.
            var matchIsInOrder = -1;

            foreach (var line in logLines)
            {
                (DateTime time, DeviceEventType type, string data) t;
                // Lines that fail to parse are skipped.
                if (DeviceEvent.TryParse(line, out t))
                {
                    var rawTime = t.time;
                    if (previousTimeStamp.Equals(t.time))
                    {
                        // Consecutive parsed lines with the same time are spread 1 ms apart: T, T,
                        // T, U becomes T, T+1ms, T+2ms, U. Repeats that are not adjacent are not
                        // shifted.
                        t.time = t.time.AddMilliseconds(++matchIsInOrder);
                    }
                    else
                    {
                        matchIsInOrder = 0;
                    }

                    var deviceEvent = new DeviceEvent(t.time, t.type, t.data);
                    deviceEvents.Add(deviceEvent);
                    // Stores the unshifted time, so the next raw duplicate still matches it and
                    // keeps counting.
                    previousTimeStamp = rawTime;
                }
            }
            return deviceEvents;
        }
        #region Event delegates

        private void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (!_inUpdate)
                MarkerDeleted?.Invoke(this, e);
        }

        private void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (!_inUpdate)
                MarkerAdded?.Invoke(this, e);
        }

        private void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            if (!_inUpdate)
                MarkerModified?.Invoke(this, e);
        }

        public void Dispose()
        {
            Container.MarkerAdded -= OnMarkerAdded;
            Container.MarkerDeleted -= OnMarkerDeleted;
            Container.MarkerModified -= OnMarkerModified;
            // Data is null if Initialize never reached the point of creating the store.
            Data?.Dispose();
        }

        public bool ModifiedSince(DateTime date)
        {
            // True only for a modification strictly later than date.
            return LastModified > date;
        }

        #endregion

        #region IDeviceEvents Members

        public event EventHandler Cleared;
        public event EventHandler FailedToClear;

        public bool HasLoaded => true;

        #endregion IDeviceEvents Members

        #region IMarkerIteratorBridge Members

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return Container.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return Container.PreviousIteratorAt(expression, time);
        }

        #endregion IMarkerIteratorBridge Members

        #region IMarkerQuery Members

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            return Find(ScoreAction.Unknown, new Periods(period), relation, expression);
        }

        public IFindResult Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression)
        {
            // Stays null when periods is empty, so null is returned.
            IFindResult resultAccum = null;

            foreach (var period in periods.Select(p => Container.Find(action, p, relation, expression)))
            {
                if (resultAccum == null)
                    resultAccum = period;
                else
                    resultAccum.DirtyMergeWith(period);
            }
            return resultAccum;
        }

        public IFindResult Find(ScoreAction action, Period period, Period.Relation relation, Expression expression)
        {
            return Container.Find(action, period, relation, expression);
        }

        public MarkerKey[] MarkerKeys => Container.MarkerKeys;

        #endregion

        #region IClearable Members

        public void Close()
        {
            Dispose();
        }

        #endregion

        private void BeginUpdate()
        {
            _inUpdate = true;
        }

        private void EndUpdate()
        {
            _inUpdate = false;
        }

        private IEnumerable<Marker> Load()
        {
            if (Data == null)
                return null;

            var markersInData = Data.All<Marker>().ConvertTo<Marker>();
            foreach (var marker in markersInData)
            {
                // Every loaded marker gets this instance's default key, replacing any key it
                // carried.
                marker.Properties.ScoringKey = ScoringKey;
            }
            return markersInData;
        }

        protected void Open()
        {
        }
    }
    public class WritableDeviceEvents : DeviceEvents, IAddMarkers
    {


        #region IAddMarkers Members

        public bool Add(Marker marker)
        {
            // The marker is written before a missing scoring key is filled in; Load assigns the
            // default key on reload anyway.
            Data?.Write(marker);

            if (marker.Properties.ScoringKey == null)
                marker.Properties.ScoringKey = ScoringKey;
            // MarkerAdded is relayed here, since no bulk update is in progress.
            Container.Add(marker);

            LastModified = DateTime.Now;
            return true;
        }

        public void Add(IEnumerable<Marker> markers)
        {
            // Materialized once, so the same instances get keys, enter the container and are
            // written.
            var allMarkers = markers.ToList();
            foreach (var marker in allMarkers)
            {
                if (marker.Properties.ScoringKey == null)
                    marker.Properties.ScoringKey = ScoringKey;
            }
            Container.Add(allMarkers);
            Data.Write(allMarkers);

            LastModified = DateTime.Now;
        }
        #endregion IAddMarkers Members
    }
}
