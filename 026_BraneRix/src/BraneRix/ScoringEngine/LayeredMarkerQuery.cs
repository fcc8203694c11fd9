/*
 * Presents one marker library plus several layers of other marker queries as a single
 * IMarkerQuery, so that finds, keys and load state cover the whole stack. At construction the
 * Banishing, Removed and Banished layers are read once into four containers, each trimmed against
 * the library's own markers, its Remove-action markers and the containers built before it, so the
 * load steps must run in a fixed order. Find merges the library result with three of those
 * containers and the Break query, while the fourth container only masks. Events from the library,
 * the Removed layers and Break are re-raised with this object as sender, after dropping layer
 * markers that overlap the change, and Close unhooks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ScoringEngine.Core;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
    /// <summary>
    /// Library must also implement IMarkerContainer, IFinder and IClearable, Banishing entries
    /// IMarkerContainer and IFinder, Removed entries IFinder and IClearable, and Banished entries
    /// and Break IFinder; the casts throw InvalidCastException otherwise, at construction or at
    /// first use.
    /// </summary>
    public class LayeredMarkerQuery : IClearable, IFinder, BraneRix.ComponentModel.IMarkerQuery
    {
        private QuerySources source;
        /// <summary>
        /// Markers from the Banishing layers, merged last layer first, minus those matched by
        /// Remove-action markers of the library or of a lower-index layer; merged into every Find
        /// result.
        /// </summary>
        private IFindResult banishedAdded;
        /// <summary>
        /// Markers from the Banished layers, minus matches in the library, banishedAdded and
        /// removedAdded, and minus anything overlapping Remove-action markers of the library or
        /// removedMasked.
        /// </summary>
        private IFindResult banishedMasked;
        /// <summary>
        /// Markers from the Removed layers, trimmed like banishedMasked except that it is not
        /// masked by itself; it also grows when a Removed layer raises MarkerAdded for a marker
        /// that isObscured lets through.
        /// </summary>
        private IFindResult removedAdded;
        /// <summary>
        /// Remove-action markers of all Banishing layers, minus those matching a library marker;
        /// Find never returns these, they only mask other layers and feed isObscured.
        /// </summary>
        private IFindResult removedMasked;
        /// <summary>
        /// Handler lists behind the custom event accessors; null while nobody subscribes, which
        /// every raise path checks.
        /// </summary>
        private EventHandler<MarkerEventArgs> markerAdded;
        private EventHandler<MarkerEventArgs> markerDeleted;
        private EventHandler<MarkerEventArgs> markerModified;
        private EventHandler cleared;

        /// <summary>
        /// Builds the layer containers once from the given sources; later changes in Banishing or
        /// Banished layers are not seen, since wireEvents hooks only Library, Removed and Break.
        /// </summary>
        internal LayeredMarkerQuery(QuerySources source)
        {
            this.source = source;
            loadBanished();
            wireEvents();
        }

        /// <summary>
        /// Loads all markers from other eventLibraries that would be banished by markers in this library
        /// </summary>
        private void loadBanished()
        {
            // first get this eventlibraries found results
            IFindResult banishedResult;
            IFindResult removedResult;
            // Without a library both results are empty containers, so the layers below are merged
            // without any trimming by the library.
            if (source.Library == null)
            {
                banishedResult = new EventContainer();
                removedResult = new EventContainer();
            }
            else
            {
                IMarkerContainer library = (IMarkerContainer)source.Library;
                banishedResult = ((IFinder)library).Find();
                // The library's Remove-action markers over any period and every expression; these
                // later strip matching or overlapping layer markers.
                removedResult = library.Find(ScoreAction.Remove, (Periods)Period.Any, Period.Relation.Overlaps, Expression.All);
            }

            // Order matters: loadBanishedAdded creates banishedAdded and removedMasked,
            // loadRemovedAdded uses both as masks, and loadBanishedMasked uses all three, so run
            // out of order the mask arrays would hold null.
            loadBanishedAdded(banishedResult, removedResult);
            loadRemovedAdded(banishedResult, removedResult);
            loadBanishedMasked(banishedResult, removedResult);
        }

        /// <summary>
        /// Builds banishedMasked, the lowest layer: every Banished query's markers minus those
        /// matching the library, banishedAdded or removedAdded, and minus those overlapping
        /// Remove-action markers of the library or of the Banishing layers.
        /// </summary>
        private void loadBanishedMasked(IFindResult thisBanishedResult, IFindResult thisRemovedResult)
        {
            banishedMasked = new EventContainer();

            // With no Banished layers the container stays empty and no trimming runs.
            if (source.Banished == null)
            {
                return;
            }

            foreach (IMarkerQuery library in source.Banished)
            {
                banishedMasked.DirtyMergeWith(((IFinder)library).Find());
            }

            IFindResult[] linkedLibraryFound = new[] { thisRemovedResult, removedMasked };
            IFindResult[] linkedEventLibrariesFound = new IFindResult[] { thisBanishedResult, banishedAdded, removedAdded };

            loadRemovedMasked(linkedEventLibrariesFound, linkedLibraryFound, ref banishedMasked);
        }

        /// <summary>
        /// Builds removedAdded from every Removed query, then trims it by exact match against the
        /// library and banishedAdded and by overlap against the library's Remove markers and
        /// removedMasked.
        /// </summary>
        private void loadRemovedAdded(IFindResult thisBanishedResult, IFindResult thisRemovedResult)
        {
            removedAdded = new EventContainer();

            if (source.Removed == null)
            {
                return;
            }

            foreach (IMarkerQuery library in source.Removed)
            {
                removedAdded.DirtyMergeWith(((IFinder)library).Find());
            }

            IFindResult[] linkedLibraryFound = new[] { thisRemovedResult, removedMasked };
            IFindResult[] linkedEventLibrariesFound = new IFindResult[] { thisBanishedResult, banishedAdded };

            loadRemovedMasked(linkedEventLibrariesFound, linkedLibraryFound, ref removedAdded);
        }

        /// <summary>
        /// Trims target in two passes: first it drops markers that RemoveMatching pairs with an
        /// entry of the first list, then anything whose period overlaps an entry of the second
        /// list. Example: a library Remove marker spanning 10 to 20 drops a layer marker spanning
        /// 15 to 30, while a plain library marker drops only a matching one.
        /// </summary>
        private void loadRemovedMasked(IEnumerable<IFindResult> linkedEventLibrariesFinds, IEnumerable< IFindResult> linkedLibraryFinds, ref IFindResult target)
        {
            foreach (IFindResult found in linkedEventLibrariesFinds)
            {
                target.RemoveMatching(found);
            }
            foreach (IFindResult found in linkedLibraryFinds)
            {
                target.RemoveRelated(found, Period.Relation.Overlaps);                
            }
        }

        /// <summary>
        /// Walks Banishing from last to first, so a lower-index layer's Remove markers strip
        /// markers merged from higher-index layers but not the reverse. Example with [A, B]: B's
        /// markers are merged, then A's Remove markers drop matching B markers, then A's markers
        /// are merged. Remove markers from every layer accumulate in removedMasked.
        /// </summary>
        private void loadBanishedAdded(IFindResult thisBanishedResult, IFindResult thisRemovedResult)
        {
            banishedAdded = new EventContainer();
            removedMasked = new EventContainer();

            // Both containers exist before this early return, so the later load steps and
            // isObscured never find them null.
            if (source.Banishing == null)
            {
                return;
            }

            // loop through the banishing eventLibraries
            for (int eventLibraryIndex = source.Banishing.Length - 1; eventLibraryIndex >= 0; eventLibraryIndex--)
            {
                // get the banishing library
                IMarkerContainer builder = (IMarkerContainer)source.Banishing[eventLibraryIndex];

                // and its found results
                IFindResult banishingFoundResult = ((IFinder)builder).Find();
                IFindResult banishingRemovedResult = builder.Find(ScoreAction.Remove, (Periods)Period.Any, Period.Relation.Overlaps, Expression.All);

                // remove the banished found by the banishing eventLibrary from the found of the library
                banishedAdded.RemoveMatching(banishingRemovedResult);

                // add the markers found by the banishing eventLibrary
                banishedAdded.DirtyMergeWith(banishingFoundResult);

                removedMasked.DirtyMergeWith(banishingRemovedResult);
            }

            // remove the banished found by this eventLibrary
            banishedAdded.RemoveMatching(thisRemovedResult);

            // then mask the markers that this eventLibrary banish
            removedMasked.RemoveMatching(thisBanishedResult);
        }
        #region Event Firing
        /// <summary>
        /// Fires the MarkerAdded event.
        /// </summary>
        /// <param name="e">Provides the marker added.</param>
        private void onMarkerAdded(MarkerEventArgs e)
        {
            if (markerAdded != null)
            {
                markerAdded(this, e);
            }
        }

        /// <summary>
        /// Tells whether a marker from a Removed layer would be hidden: true as soon as anything
        /// overlapping its period and overlap expression exists in the library, the library's
        /// Remove markers, banishedAdded or removedMasked, checked in that order. With no library
        /// it returns false without checking the two containers.
        /// </summary>
        private bool isObscured(Marker marker)
        {
            if (source.Library != null)
            {
                IFindResult results = ((IFinder)source.Library).Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression());
                if (!results.IsEmpty)
                {
                    return true;
                }
                results = ((IMarkerContainer)source.Library).Find(ScoreAction.Remove, (Periods)marker.Period, Period.Relation.Overlaps, marker.OverlapExpression());
                if (!results.IsEmpty)
                {
                    return true;
                }
                results = ((IFinder)banishedAdded).Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression());
                if (!results.IsEmpty)
                {
                    return true;
                }
                results = ((IFinder)removedMasked).Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression());
                if (!results.IsEmpty)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fires the markerModified event
        /// </summary>
        /// <param name="e"></param>
        protected void RaiseMarkerModified(MarkerEventArgs e)
        {
            if (markerModified != null)
            {
                markerModified(this, e);
            }
        }
        #endregion

        #region Library Events
        /// <summary>
        /// Handles the library event markerAdded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void library_MarkerAdded(object sender, MarkerEventArgs e)
        {
            // A new library marker takes precedence over overlapping layer markers: they are
            // removed from all three visible containers and reported as deleted before the add is
            // forwarded with this as sender.
            Marker[] removed;
            removed = removeRelated(banishedAdded, e.Marker);
            removed = removed.Concat(removeRelated(removedAdded, e.Marker)).ToArray();
            removed = removed.Concat(removeRelated(banishedMasked, e.Marker)).ToArray();

            fireMarkerDeleted(removed);
            onMarkerAdded(e);
        }

        private void removedEventLibrary_MarkerAdded(object sender, MarkerEventArgs e)
        {
            // A hidden marker is ignored entirely: it is not stored and no event is raised.
            if (isObscured(e.Marker))
            {
                return;
            }
            // Overlapping banished markers are dropped here and reported as deleted before the add.
            fireMarkerDeleted(removeRelated(banishedMasked, e.Marker));
            // Stored so later Find calls return it; e is re-raised unchanged with this as sender.
            removedAdded.Add(e.Marker);
            if (markerAdded != null)
            {
                markerAdded(this, e);
            }
        }

        private void library_MarkerRemoved(object sender, MarkerEventArgs e)
        {
            // Same removal as on add, so deleting a library marker also drops overlapping layer
            // markers, and those deletions are reported before the library deletion itself.
            Marker[] removed;
            removed = removeRelated(banishedAdded, e.Marker);
            removed = removed.Concat(removeRelated(removedAdded, e.Marker)).ToArray();
            removed = removed.Concat(removeRelated(banishedMasked, e.Marker)).ToArray();

            fireMarkerDeleted(removed);
            fireMarkerDeleted(e);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Finds markers in the given container that overlap marker in period and overlap
        /// expression, removes each one and returns them for reporting. The parameter hides the
        /// field of the same name.
        /// </summary>
        private Marker[] removeRelated(IFindResult source, Marker marker)
        {
            Marker[] locations;
            IFindResult related = ((IFinder)source).Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression());
            locations = related.ToMarkers();
            foreach (Marker location in locations)
            {
                source.Remove(location);
            }
            return locations;
        }

        private void fireMarkerDeleted(Marker[] removed)
        {
            // The markers were already removed by removeRelated; without subscribers there is only
            // nothing to report.
            if (markerDeleted == null)
            {
                return;
            }
            foreach (Marker location in removed)
            {
                fireMarkerDeleted(new MarkerEventArgs(location));
            }
        }
        #endregion



        private void fireMarkerDeleted(MarkerEventArgs e)
        {
            if (markerDeleted != null)
            {
                markerDeleted(this, e);
            }
        }

        #region IFinder Members

        /// <summary>
        /// Gets all MarkerKeys of the library and the layered queries.
        /// </summary>
        /// <returns>marker keys found.</returns>        
        public MarkerKey[] MarkerKeys
        {
            get
            {
                // combine all marker keys from the library and other eventLibraries
                HashSet<MarkerKey> markerKeys = new HashSet<MarkerKey>();
                // The set drops duplicate keys across the library and the Banishing, Removed and
                // Banished layers; Break keys are not included, and the array follows set order,
                // not layer order.
                if (source.Library != null)
                {
                    foreach (var markerKey in source.Library.MarkerKeys)
                    {
                        markerKeys.Add(markerKey);
                    }
                } 
                var eventLibraries = getMarkerQueries();
                foreach(var markerKey in eventLibraries.SelectMany(c => c.MarkerKeys))
                {
                    markerKeys.Add(markerKey);
                }
                return markerKeys.ToArray();
            }
        }

        /// <summary>
        /// Finds all ScoringEvents in the library that overlap the
        /// given period
        /// </summary>
        /// <param name="period">period overlap</param>
        /// <returns>IFindResults object containing the found locations</returns>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            // Without a library the result starts as an empty container; the visible layer
            // containers and Break are merged in, while removedMasked stays out because it only
            // masks.
            IFindResult results = (source.Library != null) ? ((IFinder)source.Library).Find(period, relation, expression) : new EventContainer();

            results.DirtyMergeWith(((IFinder)banishedAdded).Find(period, relation, expression));
            results.DirtyMergeWith(((IFinder)removedAdded).Find(period, relation, expression));
            results.DirtyMergeWith(((IFinder)banishedMasked).Find(period, relation, expression));

            if (source.Break != null)
            {
                results.DirtyMergeWith(((IFinder)source.Break).Find(period, relation, expression));
            }

            return results;
        }




        #endregion

        #region IHaveMarkerEvents Members
        public event EventHandler<MarkerEventArgs> MarkerAdded
        {
            // Custom accessors keep the list in a private field that the raise paths read before
            // invoking with this as sender.
            add { markerAdded = (EventHandler<MarkerEventArgs>)Delegate.Combine(markerAdded, value); }
            remove { markerAdded = (EventHandler<MarkerEventArgs>)Delegate.Remove(markerAdded, value); }
        }

        public event EventHandler<MarkerEventArgs> MarkerDeleted
        {
            add { markerDeleted = (EventHandler<MarkerEventArgs>)Delegate.Combine(markerDeleted, value); }
            remove { markerDeleted = (EventHandler<MarkerEventArgs>)Delegate.Remove(markerDeleted, value); }
        }

        public event EventHandler<MarkerEventArgs> MarkerModified
        {
            add { markerModified = (EventHandler<MarkerEventArgs>)Delegate.Combine(markerModified, value); }
            remove { markerModified = (EventHandler<MarkerEventArgs>)Delegate.Remove(markerModified, value); }
        }
        #endregion
        #region IClearable Members

        public event EventHandler Cleared
        {
            add { cleared = (EventHandler)Delegate.Combine(cleared, value); }
            remove { cleared = (EventHandler)Delegate.Remove(cleared, value); }
        }        
        #endregion        
        #region Initial Wiring
        private void wireEvents()
        {
            // hook into the markerAdded and markerDeleted events of the library
            if (source.Library != null)
            {
                // Library adds and deletes each trim overlapping layer markers; its Cleared is
                // re-raised through Clear.
                source.Library.MarkerAdded += new EventHandler<MarkerEventArgs>(library_MarkerAdded);
                
                // hook into deletions and clear to clear all
                source.Library.MarkerDeleted += new EventHandler<MarkerEventArgs>(library_MarkerRemoved);
                ((IClearable)source.Library).Cleared += new EventHandler(Clear);

            }

            // hook into any removed events
            if (source.Removed != null)
            {
                foreach (IMarkerQuery eventLibrary in source.Removed)
                {
                    // Only Removed layers are hooked for adds; a new marker from them still passes
                    // the isObscured check first.
                    eventLibrary.MarkerAdded += new EventHandler<MarkerEventArgs>(removedEventLibrary_MarkerAdded);

                    // hook into square clear to clear all
                    ((IClearable)eventLibrary).Cleared += new EventHandler(Clear);
                }
            }
            
            // hook in to the builer to get all events during a build
            if (source.Break != null)
            {
                // Break adds are forwarded as they are, with no trimming of layer containers.
                source.Break.MarkerAdded += Library_MarkerAdded;
            }
        }

        private void removeEvents()
        {
            // unhook all events of the library
            if (source.Library != null)
            {
                // Unsubscribing by method group removes the handlers added in wireEvents, because
                // delegates with the same target and method compare equal.
                source.Library.MarkerAdded -= library_MarkerAdded;
                source.Library.MarkerDeleted -= library_MarkerRemoved;

                // unhook from square clear
                ((IClearable)source.Library).Cleared -= Clear;
            }

            // unhook from any removed library events
            if (source.Removed != null)
            {
                foreach (IMarkerQuery eventLibrary in source.Removed)
                {
                    eventLibrary.MarkerAdded -= removedEventLibrary_MarkerAdded;

                    // unhook from square clear
                    ((IClearable)eventLibrary).Cleared -= Clear;
                }
            }
            

            // unhook from the builder
            if (source.Break != null)
            {
                source.Break.MarkerAdded -= Library_MarkerAdded;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Re-raises a source clear with this as sender and a fresh EventArgs; the layer containers
        /// are not emptied here.
        /// </summary>
        private void Clear(object sender, EventArgs e)
        {
            if (cleared != null)
            {
                cleared(this, new EventArgs());
            }
        }

        private void Library_MarkerAdded(object sender, MarkerEventArgs e)
        {
            if (markerAdded != null)
            {
                markerAdded(this, e);
            }
        }
        #endregion



        public BraneRix.ComponentModel.IMarkerIterator NextIteratorAt(BraneRix.ComponentModel.Expression expression, DateTime time)
        {
            // Hands this layered query, not the library alone, to the iterator factory.
            return MarkerIterator.CreateNext(this, expression, time);
        }



        public BraneRix.ComponentModel.IMarkerIterator PreviousIteratorAt(BraneRix.ComponentModel.Expression expression, DateTime time)
        {
            return MarkerIterator.CreatePrevious(this, expression, time);
        }

        /// <summary>
        /// Returns true if all markerCollection in the query hasLoaded. returns false otherwise.
        /// </summary>
        public bool HasLoaded
        {
            get
            {
                // All over an empty list is true, so a query with no library, layers or Break
                // reports itself loaded.
                List<IMarkerQuery> queries = new List<IMarkerQuery>();

                if (source.Library != null)
                {
                    queries.Add(source.Library);
                }
                queries.AddRange(getMarkerQueries());
                if (source.Break != null)
                {
                    queries.Add(source.Break);
                }

                // return if all are loaded
                return queries.All(c => c.HasLoaded);
            }
        }

        public void Close()
        {
            // Only unhooks the source events; the containers and sources are kept.
            removeEvents();
        }

        private IMarkerQuery[] getMarkerQueries()
        {
            // Layers in Banishing, Removed, Banished order, leaving out Library and Break; a new
            // array is built on each call.
            List<IMarkerQuery> queries = new List<IMarkerQuery>();
            if (source.Banishing != null)
            {
                queries.AddRange(source.Banishing);
            }
            if (source.Removed != null)
            {
                queries.AddRange(source.Removed);
            }
            if (source.Banished != null)
            {
                queries.AddRange(source.Banished);
            }

            return queries.ToArray();

        }

        /// <summary>
        /// Holder for the queries to layer; any slot may stay null to mean that the layer is
        /// absent, which every use site checks, but entries inside the arrays are used without a
        /// null check.
        /// </summary>
        internal sealed class QuerySources
        {
            private IMarkerQuery library;
            private IMarkerQuery breakQuery;
            private IMarkerQuery[] banishing;
            private IMarkerQuery[] removed;
            private IMarkerQuery[] banished;

            public QuerySources()
            {
            }

            public IMarkerQuery Library
            {
                get { return library; }
                set { library = value; }
            }

            public IMarkerQuery Break
            {
                get { return breakQuery; }
                set { breakQuery = value; }
            }

            public IMarkerQuery[] Banishing
            {
                get { return banishing; }
                set { banishing = value; }
            }

            public IMarkerQuery[] Removed
            {
                get { return removed; }
                set { removed = value; }
            }

            public IMarkerQuery[] Banished
            {
                get { return banished; }
                set { banished = value; }
            }
        }
    }
}
