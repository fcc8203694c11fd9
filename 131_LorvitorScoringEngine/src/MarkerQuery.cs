/*
 * Combines several marker sources for a scoring group into one query in which higher layers hide
 * overlapping markers from lower ones. The order is the active manual container, the other manual
 * containers, then automatic, then imported; device markers are merged in without trimming.
 * LayeredMarkerQuery builds trimmed caches of the lower layers at construction, then follows
 * events from the active, automatic and device queries to keep those caches current and re-raise
 * changes. MarkerQueries opens and caches one container per key and sorts a group's keys into
 * layers for LayeredMarkerQuery. It also builds TypedMarkerQuery wrappers that limit a query and
 * its events to one marker type, and it closes everything it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.ScoringEngine
{
    public class LayeredMarkerQuery : IMarkerQuery
    {
        /// <summary>
        /// Caches of each lower layer after trimming against every layer above it; Find and the
        /// event handlers read and change them, and none of them are ever null after construction.
        /// </summary>
        private readonly Content _content;
        private IFindResult _cachedManualAdd;
        private IFindResult _cachedManualRemove;
        private IFindResult _cachedAutomatic;
        private IFindResult _cachedImported;

        internal class Content
        {
            public IMarkerQuery Active { get; set; }
            public IMarkerQuery Device { get; set; }
            public IMarkerQuery[] Manual { get; set; }
            public IMarkerQuery[] Automatic { get; set; }
            public IMarkerQuery[] Imported { get; set; }
        }

        /// <summary>
        /// Caches must exist before Wire, because the event handlers read and update them.
        /// </summary>
        internal LayeredMarkerQuery(Content content)
        {
            _content = content;
            UpdateCache();
            Wire();
        }

        private void UpdateCache()
        {
            //if the query has removed anything in the manual groups we need to reevaluate
            IFindResult activeAdded;
            // With no Active query, empty containers stand in so the trimming steps below need no
            // null checks.
            IFindResult activeRemoved;
            if (_content.Active == null)
            {
                activeAdded = new EventContainer();
                activeRemoved = new EventContainer();
            }
            else
            {
                var container = (IMarkerContainer) _content.Active;
                activeAdded = container.Find();
                activeRemoved = container.Find(ScoreAction.Removed, Period.Any, Period.Relation.Overlaps, Expression.All);
            }

            // The order matters: the automatic cache is trimmed against the manual caches, and the
            // imported cache against both, so each must already be built.
            CacheManual(activeAdded, activeRemoved);
            CacheAutomatic(activeAdded, activeRemoved);
            CacheImported(activeAdded, activeRemoved);
        }

        private void CacheImported(IFindResult activeAdded, IFindResult activeRemoved)
        {
            _cachedImported = new EventContainer();//gather up all imported groups.

            if (_content.Imported == null)
            {
                return;//if there are no imported groups we are done
            }

            foreach (IMarkerQuery group in _content.Imported)
            {
                _cachedImported.DirtyMergeWith(group.Find());
            }

            // Imported is the lowest layer, so anything overlapping an active, manual or automatic
            // marker, added or removed, is dropped.
            IFindResult[] removedTrumpingItems = { activeRemoved, _cachedManualRemove };
            IFindResult[] addedTrumpingItems = { activeAdded, _cachedManualAdd, _cachedAutomatic };
            TrimLowerLayerResult(addedTrumpingItems, removedTrumpingItems, ref _cachedImported);
        }

        private void CacheAutomatic(IFindResult activeAdded, IFindResult activeRemoved)
        {
            _cachedAutomatic = new EventContainer();

            if (_content.Automatic == null)
            {
                return;
            }

            foreach (IMarkerQuery group in _content.Automatic)
            {
                _cachedAutomatic.DirtyMergeWith(group.Find());
            }

            IFindResult[] removedTrumpingItems = { activeRemoved, _cachedManualRemove };
            IFindResult[] addedTrumpingItems = { activeAdded, _cachedManualAdd };
            TrimLowerLayerResult(addedTrumpingItems, removedTrumpingItems, ref _cachedAutomatic);
        }

        /// <summary>
        /// Changes findResult in place, removing every marker that overlaps any marker in the
        /// higher added or removed results.
        /// </summary>
        private void TrimLowerLayerResult(IEnumerable<IFindResult> higherAdded, IEnumerable<IFindResult> higherRemoved, ref IFindResult findResult)
        {
            foreach (var group in higherRemoved)
            {
                findResult.RemoveRelated(group, Period.Relation.Overlaps);
            }

            foreach (var group in higherAdded)
            {
                findResult.RemoveRelated(group, Period.Relation.Overlaps);
            }
        }

        private void CacheManual(IFindResult activeAdded, IFindResult activeRemoved)
        {
            _cachedManualAdd = new EventContainer();
            _cachedManualRemove = new EventContainer();

            if (_content.Manual == null)
            {
                return;//if there are no manual groups we are done
            }

            // Walks the manual queries from last to first, so a query at a lower index is applied
            // later and its removals cancel adds gathered from higher indices.
            for (int i = _content.Manual.Length - 1; i >= 0; i--)
            {
                var query = _content.Manual[i];
                var container = (IMarkerContainer)query;
                var added = container.Find();
                var removed = container.Find(ScoreAction.Removed, Period.Any, Period.Relation.Overlaps, Expression.All);

                // Removals from this query are applied before its own adds are merged, so a query
                // does not cancel its own adds.
                _cachedManualAdd.RemoveMatching(removed);
                _cachedManualAdd.DirtyMergeWith(added);
                _cachedManualRemove.DirtyMergeWith(removed);
            }

            // Active outranks every manual query; when Active is also in Manual, as Open arranges,
            // this also strips the active container's own markers, which Find adds separately.
            _cachedManualAdd.RemoveMatching(activeRemoved);
            _cachedManualAdd.RemoveMatching(activeAdded);
            _cachedManualRemove.RemoveMatching(activeAdded);
        }

        /// <summary>
        /// Only the active, automatic and device queries are followed; other manual queries and
        /// imported queries are not subscribed, so their caches keep the state from construction.
        /// Every query that raises Cleared must also implement IClearable, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private void Wire()
        {
            if (_content.Active != null)
            {
                _content.Active.MarkerAdded += OnActiveMarkerAdded;
                _content.Active.MarkerDeleted += OnActiveMarkerDeleted;
                _content.Active.MarkerModified += OnActiveMarkerModified;
                ((IClearable) _content.Active).Cleared += OnCleared;
            }

            if (_content.Automatic != null)
            {
                foreach (IMarkerQuery group in _content.Automatic)
                {
                    group.MarkerAdded += OnAutoMarkerAdded;
                    ((IClearable) group).Cleared += OnCleared;
                }
            }

            if (_content.Device != null)
            {
                _content.Device.MarkerAdded += OnDeviceMarkerAdded;
            }
        }

        /// <summary>
        /// Must mirror Wire handler for handler, or this object stays attached to the underlying
        /// queries after Close.
        /// </summary>
        private void UnWire()
        {
            if (_content.Active != null)
            {
                _content.Active.MarkerAdded -= OnActiveMarkerAdded;
                _content.Active.MarkerDeleted -= OnActiveMarkerDeleted;
                _content.Active.MarkerModified -= OnActiveMarkerModified;
                ((IClearable) _content.Active).Cleared -= OnCleared;
            }

            if (_content.Automatic != null)
            {
                foreach (IMarkerQuery group in _content.Automatic)
                {
                    group.MarkerAdded -= OnAutoMarkerAdded;
                    ((IClearable) group).Cleared -= OnCleared;
                }
            }

            if (_content.Device != null)
            {
                _content.Device.MarkerAdded -= OnDeviceMarkerAdded;
            }
        }

        private void OnCleared(object sender, EventArgs e)
        {
            Cleared?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// A new automatic marker is hidden when it overlaps anything the active query added or
        /// removed, or anything in the manual caches. With no Active query nothing counts as
        /// hidden; Open only leaves Active null when there are no manual queries at all.
        /// </summary>
        private bool IsHiddenByHigher(Marker marker)
        {
            if (_content.Active != null)
            {
                if (!_content.Active.Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression()).IsEmpty)
                {
                    return true;
                }

                if (!((IMarkerContainer) _content.Active).Find(ScoreAction.Removed, marker.Period, Period.Relation.Overlaps, marker.OverlapExpression()).IsEmpty)
                {
                    return true;
                }

                if (!_cachedManualAdd.Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression()).IsEmpty)
                {
                    return true;
                }

                if (!_cachedManualRemove.Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression()).IsEmpty)
                {
                    return true;
                }
            }

            return false;
        }

        private void RaiseMarkerAdded(MarkerEventArgs e)
        {
            MarkerAdded?.Invoke(this, e);
        }

        private void RaiseMarkerDeleted(MarkerEventArgs e)
        {
            MarkerDeleted?.Invoke(this, e);
        }

        protected void RaiseMarkerModified(MarkerModifiedEventArgs e)
        {
            MarkerModified?.Invoke(this, e);
        }

        //Evt handlers for events fired from container
        private void OnDeviceMarkerAdded(object sender, MarkerEventArgs e)
        {
            // Device markers are passed on unchecked, matching Find, which merges the device layer
            // without trimming.
            MarkerAdded?.Invoke(this, e);
        }

        private void OnAutoMarkerAdded(object sender, MarkerEventArgs e)
        {
            // Automatic markers under a higher layer are neither cached nor announced.
            if (IsHiddenByHigher(e.Marker))
            {
                return;
            }

            // Automatic outranks imported, so overlapping imported markers leave the cache before
            // the new marker is added.
            DeleteOverlappingFrom(_cachedImported, e.Marker);
            _cachedAutomatic.Add(e.Marker);
            MarkerAdded?.Invoke(this, e);
        }

        /// <summary>
        /// Lower-layer markers overlapping the deleted active marker are removed from their caches,
        /// and their deletions are raised before the active deletion itself.
        /// </summary>
        private void OnActiveMarkerDeleted(object sender, MarkerEventArgs e)
        {
            var deleted = DeleteFromLowerLayers(e.Marker);
            RaiseDeleted(deleted);
            RaiseMarkerDeleted(e);
        }

        /// <summary>
        /// Overlapping markers in the lower caches are removed and announced as deleted before the
        /// new active marker is announced.
        /// </summary>
        private void OnActiveMarkerAdded(object sender, MarkerEventArgs e)
        {
            var deleted = DeleteFromLowerLayers(e.Marker);
            RaiseDeleted(deleted);
            RaiseMarkerAdded(e);
        }

        private void OnActiveMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            var deleted = DeleteFromLowerLayers(e.Marker);
            RaiseDeleted(deleted);
            //RaiseMarkerModified aka active modified marker should be raised last as the unions, the calculations and the channel cache 
            //listens to this event and will update after the delete and add events that can occur because of overlapping changes.
            RaiseMarkerModified(e);
        }


        /// <summary>
        /// Touches the manual add, automatic and imported caches but not the manual remove cache,
        /// and returns every marker taken out, in that layer order.
        /// </summary>
        private Marker[] DeleteFromLowerLayers(Marker marker)
        {
            var list = new List<Marker>();
            list.AddRange(DeleteOverlappingFrom(_cachedManualAdd, marker));
            list.AddRange(DeleteOverlappingFrom(_cachedAutomatic, marker));
            list.AddRange(DeleteOverlappingFrom(_cachedImported, marker));

            return list.ToArray();
        }

        private Marker[] DeleteOverlappingFrom(IFindResult cache, Marker added)
        {
            // Overlap uses the added marker's period together with its OverlapExpression, the same
            // test as IsHiddenByHigher.
            var markers = cache.Find(added.Period, Period.Relation.Overlaps, added.OverlapExpression()).ToMarkers();
            foreach (Marker marker in markers)
            {
                cache.Remove(marker);
            }
            return markers;
        }

        private void RaiseDeleted(Marker[] markers)
        {
            // With no subscribers the loop is skipped, so no event arguments are built.
            if (MarkerDeleted == null)
            {
                return;
            }

            foreach (Marker marker in markers)
            {
                RaiseMarkerDeleted(new MarkerEventArgs(marker));
            }
        }

        /// <summary>
        /// Null layers are skipped, so the result may be empty; it lists manual, then automatic,
        /// then imported queries.
        /// </summary>
        private IMarkerQuery[] GatherManualAutomaticAndImportedQueries()
        {
            var list = new List<IMarkerQuery>();

            if (_content.Manual != null)
            {
                list.AddRange(_content.Manual);
            }

            if (_content.Automatic != null)
            {
                list.AddRange(_content.Automatic);
            }

            if (_content.Imported != null)
            {
                list.AddRange(_content.Imported);
            }

            return list.ToArray();
        }

        #region ScoringFinder public API
        public MarkerKey[] MarkerKeys
        {
            get
            {
                // The set drops duplicates, such as the active container's keys, which also appear
                // through Manual when Open built the content. Device keys are not included.
                HashSet<MarkerKey> set = new HashSet<MarkerKey>();
                if (_content.Active != null)
                {
                    foreach (var markerKey in _content.Active.MarkerKeys)
                    {
                        set.Add(markerKey);
                    }
                }

                foreach (var markerKey in GatherManualAutomaticAndImportedQueries().SelectMany(q => q.MarkerKeys))
                {
                    set.Add(markerKey);
                }
                return set.ToArray();
            }
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // The active query is asked directly rather than cached, so active results are always
            // current; the other layers come from the trimmed caches.
            var result = _content.Active != null ? _content.Active.Find(period, relation, expression) : new EventContainer();

            result.DirtyMergeWith(_cachedManualAdd.Find(period, relation, expression));
            result.DirtyMergeWith(_cachedAutomatic.Find(period, relation, expression));
            result.DirtyMergeWith(_cachedImported.Find(period, relation, expression));

            // The device layer is merged as is, so its markers may overlap markers from any other
            // layer.
            if (_content.Device != null)
            {
                result.DirtyMergeWith(_content.Device.Find(period, relation, expression));
            }

            return result;
        }

        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        #endregion

        #region IClearable
        /// <summary>
        /// Cleared is re-raised from OnCleared when the active query or any automatic query clears.
        /// </summary>
        public event EventHandler Cleared;
        public event EventHandler FailedToClear;
        #endregion

        #region IMarkerIterator Members
        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            // Iteration runs over this combined view, not over any single layer.
            return AdvancedIterator.NextIteratorAt(this, expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return AdvancedIterator.PreviousIteratorAt(this, expression, time);
        }
        #endregion

        public bool HasLoaded
        {
            get
            {
                List<IMarkerQuery> itemsToCheck = new List<IMarkerQuery>();
                if (_content.Active != null)
                {
                    itemsToCheck.Add(_content.Active);
                }
                itemsToCheck.AddRange(GatherManualAutomaticAndImportedQueries());
                if (_content.Device != null)
                {
                    itemsToCheck.Add(_content.Device);
                }
                // True only when every present layer, device included, has loaded; with no layers
                // at all the empty list makes this true.
                return itemsToCheck.All(mq => mq.HasLoaded);
            }
        }

        public void Close()
        {
            // Only detaches the event handlers; the underlying containers stay open and are closed
            // by MarkerQueries.
            UnWire();
        }
    }

    public class MarkerQueries : IMarkerQueries
    {
        /// <summary>
        /// Source of the basic containers, looked up by key.
        /// </summary>
        private readonly ScoringContainer _database;

        /// <summary>
        /// One container per key, so repeated opens of a key return the same instance and Close
        /// closes each once.
        /// </summary>
        private readonly Dictionary<ScoringKey, IMarkerQuery> _basicQueries;
        /// <summary>
        /// Typed and layered wrappers created by the Open overloads, kept so they can be closed one
        /// by one or all together.
        /// </summary>
        private readonly List<IMarkerQuery> _derivedQueries;
        private readonly IMarkerQuery _deviceEvents;

        public MarkerQueries(ScoringContainer database, IMarkerQuery deviceEvents)
        {
            _database = database;
            _basicQueries = new Dictionary<ScoringKey, IMarkerQuery>();
            _derivedQueries = new List<IMarkerQuery>();
            _deviceEvents = deviceEvents;
        }

        /// <summary>
        /// Asks the database, not the cache, so a key can be reported present before it has been
        /// opened.
        /// </summary>
        public bool Contains(ScoringKey key)
        {
            return _database.Exists(key);
        }

        /// <summary>
        /// Closes the basic containers, then the wrappers, then the device query if one was
        /// supplied.
        /// </summary>
        public void Close()
        {
            foreach (IMarkerQuery query in _basicQueries.Values)
            {
                query.Close();
            }

            foreach (IMarkerQuery query in _derivedQueries)
            {
                query.Close();
            }

            _deviceEvents?.Close();
        }

        public IMarkerQuery Open(ScoringKey key)
        {
            if (_basicQueries.ContainsKey(key))
            {
                return _basicQueries[key];
            }

            // A key not in the database gives null rather than an exception, and nothing is cached
            // for it.
            if (!_database.Exists(key))
            {
                return null;
            }
            var container = _database[key];
            _basicQueries.Add(key, container);
            return container;
        }

        public IMarkerQuery Open(IMarkerQuery query, MarkerType type)
        {
            // Every call builds a new wrapper, even for the same query and type, and each one is
            // tracked until closed.
            var typedQuery = new TypedMarkerQuery(query, type);
            _derivedQueries.Add(typedQuery);
            return typedQuery;
        }

        public IMarkerQuery Open(IScoringGroup group)
        {
            var content = new LayeredMarkerQuery.Content();

            if (_deviceEvents != null)
            {
                content.Device = _deviceEvents;
            }

            // With no group, the device query alone is returned, which may be null, and no layered
            // query is created or tracked.
            if (group == null)
            {
                return content.Device;
            }

            //if we have a group we need to sort the keys by type into lists
            var manuals = new List<IMarkerQuery>();
            var automatics = new List<IMarkerQuery>();
            var imports = new List<IMarkerQuery>();

            var keys = group.ScoringKeys;
            // Keys are walked from last to first. For keys [M1, A1, M2], M2 becomes Active and
            // Manual is [M2, M1], so CacheManual applies M1 then M2 and the later key wins. Keys
            // whose container cannot be opened are skipped.
            for (int i = keys.Length - 1; i >= 0; i--)
            {
                var key = keys[i];
                var container = Open(key);
                if (container != null)
                {
                    switch (key.Type)
                    {
                        case ScoringType.Manual:
                            // The first manual key met, which is the last one in the group,
                            // becomes Active and is also kept in Manual.
                            if ((content.Active == null))
                            {
                                content.Active = container;
                                manuals.Add(container);
                            }
                            else
                            {
                                manuals.Add(container);
                            }
                            break;
                        case ScoringType.Imported:
                            imports.Add(container);
                            break;
                        case ScoringType.Automatic:
                            automatics.Add(container);
                            break;
                        case ScoringType.Device:
                            // A Device key replaces the device events passed to the
                            // constructor. If several keys are Device, the one nearest the
                            // front of the list wins.
                            content.Device = container;
                            break;
                        // A key type outside the four handled here throws rather than being
                        // ignored.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            if (manuals.Count > 0)
            {
                content.Manual = manuals.ToArray();
            }

            if (automatics.Count > 0)
            {
                content.Automatic = automatics.ToArray();
            }

            if (imports.Count > 0)
            {
                content.Imported = imports.ToArray();
            }

            // Empty layers stay null, which the layered query treats as absent.
            var derived = new LayeredMarkerQuery(content);
            _derivedQueries.Add(derived);
            return derived;
        }

        /// <summary>
        /// Only wrappers this object created are closed here; basic containers and the device query
        /// stay open until Close().
        /// </summary>
        public void Close(IMarkerQuery query)
        {
            if (!_derivedQueries.Contains(query))
            {
                return;
            }

            _derivedQueries.Remove(query);
            query.Close();
        }
    }

    /// <summary>
    /// Shows only the markers of one type from a base query, narrowing both queries and forwarded
    /// events.
    /// </summary>
    internal class TypedMarkerQuery : IMarkerQuery
    {
        private readonly IMarkerQuery _baseQuery;
        private readonly MarkerType _type;

        #region Public API
        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;

        public event EventHandler Cleared;

        public event EventHandler FailedToClear;

        internal TypedMarkerQuery(IMarkerQuery baseQuery, MarkerType type)
        {
            // Builds its own MarkerType from the argument.
            _type = new MarkerType(type);
            _baseQuery = baseQuery;
            // Subscribes in the constructor, so Close must be called to detach from the base
            // query.
            _baseQuery.MarkerAdded += OnMarkerAdded;
            _baseQuery.MarkerDeleted += OnMarkerDeleted;
            _baseQuery.MarkerModified += OnMarkerModified;
        }

        public void Close()
        {
            _baseQuery.MarkerAdded -= OnMarkerAdded;
            _baseQuery.MarkerDeleted -= OnMarkerDeleted;
            _baseQuery.MarkerModified -= OnMarkerModified;
        }

        public MarkerKey[] MarkerKeys
        {
            // Keys are limited to this type and are returned only when Find on this typed query
            // yields at least one marker.
            get { return _baseQuery.MarkerKeys.Where(key => _type.IsTheSameTypeAs(key.Type)).Where(key => this.Find().Count > 0).ToArray(); }
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // The caller's expression is ANDed with the type, so the base query only returns
            // markers of this type.
            return _baseQuery.Find(period, relation, expression & _type);
        }

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _baseQuery.NextIteratorAt(expression & _type, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _baseQuery.PreviousIteratorAt(expression & _type, time);
        }

        #endregion

        public bool HasLoaded => _baseQuery.HasLoaded;

        private void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            // Events for markers of another type are dropped; the same filter guards the added and
            // modified handlers.
            if (!_type.IsTheSameTypeAs(e.Marker.Key.Type))
            {
                return;
            }
            RaiseMarkerDeleted(e);
        }

        private void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (!_type.IsTheSameTypeAs(e.Marker.Key.Type))
            {
                return;
            }
            RaiseMarkerAdded(e);
        }

        private void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            if (!_type.IsTheSameTypeAs(e.Marker.Key.Type))
            {
                return;
            }
            RaiseMarkerModified(e);
        }

        protected void RaiseMarkerAdded(MarkerEventArgs e)
        {
            MarkerAdded?.Invoke(this, e);
        }

        protected void RaiseMarkerDeleted(MarkerEventArgs e)
        {
            MarkerDeleted?.Invoke(this, e);
        }

        protected void RaiseMarkerModified(MarkerModifiedEventArgs e)
        {
            MarkerModified?.Invoke(this, e);
        }
    }
}
