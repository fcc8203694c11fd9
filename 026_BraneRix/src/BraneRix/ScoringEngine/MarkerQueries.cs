/*
 * Opens and keeps marker queries for a scoring container. Single-key opens are cached by key,
 * while typed and layered opens are recorded in a list. Opening a scoring group opens each of its
 * keys through the cached single-key path and sorts the results into layers by scoring type, with
 * the optional zero baseline placed first. Close(IMarkerQuery) releases only recorded typed or
 * layered queries, while Close() releases the cached, recorded and zero-baseline queries together.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.ScoringEngine
{
    /// <summary>
    /// Manages multiple 'MarkerQuery' instances based on 'ScoringKey'.
    /// Ensures only 1 query exists for each 'ScoringKey'.
    /// </summary>
    public class MarkerQueries : IMarkerQueries
    {
        private readonly ScoringContainer m_ScoringContainer;
        private readonly Dictionary<ScoringKey, IMarkerQuery> m_QueryByKey;
        private readonly List<IMarkerQuery> m_LayeredQueries;
        private readonly IMarkerQuery m_ZeroBaseline;

        internal MarkerQueries(ScoringContainer scoringContainer, IMarkerQuery zeroBaseline)
        {
            m_ScoringContainer = scoringContainer;
            m_QueryByKey = new Dictionary<ScoringKey, IMarkerQuery>();
            m_LayeredQueries = new List<IMarkerQuery>();
            m_ZeroBaseline = zeroBaseline;
        }

        /// <summary>
        /// Asks the scoring container directly, so a key counts as present even if it was never
        /// opened here.
        /// </summary>
        public bool Contains(ScoringKey key)
        {
            return m_ScoringContainer.Exists(key);
        }

        public void Close()
        {
            foreach (IMarkerQuery query in m_QueryByKey.Values)
                query.Close();
            foreach (IMarkerQuery query in m_LayeredQueries)
                query.Close();
            if (m_ZeroBaseline != null)
                m_ZeroBaseline.Close();
        }

        /// <summary>
        /// A cached key returns the same instance on every call. A key the container lacks returns
        /// null and is not cached, so a later call checks the container again.
        /// </summary>
        public IMarkerQuery Open(ScoringKey key)
        {
            if (m_QueryByKey.ContainsKey(key))
                return m_QueryByKey[key];
            if (!m_ScoringContainer.Exists(key))
                return null;

            IMarkerContainer container = m_ScoringContainer[key];
            m_QueryByKey.Add(key, container);

            return container;
        }

        public IMarkerQuery Open(IMarkerQuery query, MarkerType type)
        {
            TypedMarkerQuery typeQuery = new TypedMarkerQuery(query, type);
            m_LayeredQueries.Add(typeQuery);

            return typeQuery;
        }

        public IMarkerQuery Open(IScoringGroup group)
        {
            LayeredMarkerQuery.QuerySources layers = new LayeredMarkerQuery.QuerySources();
            // When given, the zero baseline is the first layer, and it is also what a null group
            // yields.
            if (m_ZeroBaseline != null)
                layers.Append(m_ZeroBaseline);

            if (group == null)
                return layers.ToMarkerQuery();

            IMarkerQuery query;
            List<IMarkerQuery> bl = new List<IMarkerQuery>();
            List<IMarkerQuery> d = new List<IMarkerQuery>();
            List<IMarkerQuery> s = new List<IMarkerQuery>();

            ScoringKey[] keys = group.ScoringKeys;
            // Going from the back makes the last Baseline key in the group the primary baseline.
            // For example, keys [A Baseline, B Event, C Baseline] are visited as C, B, A, so C
            // becomes Baseline, B is appended, and A goes to Baselines.
            for (int i = keys.Length - 1; i >= 0; i--) //start at the back 
            {
                ScoringKey key = keys[i];
                query = Open(key);
                // Keys the scoring container lacks yield null and are skipped.
                if (query != null)
                {
                    switch (key.Type)
                    {
                        case ScoringType.Baseline:
                            // only set the baseline if none was set yet
                            if (layers.Baseline == null)
                                layers.Baseline = query;
                            else
                                bl.Add(query);
                            break;

                        case ScoringType.Difference:
                            d.Add(query);
                            break;

                        case ScoringType.Stream:
                            s.Add(query);
                            break;

                        case ScoringType.Event:
                            layers.Append(query);
                            break;

                        // Any scoring type other than these four throws and ends the whole open.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            // An empty list leaves its layer property unassigned rather than setting it to an
            // empty array.
            if (bl.Count > 0)
                layers.Baselines = bl.ToArray();
            if (d.Count > 0)
                layers.Differences = d.ToArray();
            if (s.Count > 0)
                layers.Streams = s.ToArray();

            LayeredMarkerQuery layeredQuery = new LayeredMarkerQuery(layers);
            m_LayeredQueries.Add(layeredQuery);

            return layeredQuery;
        }

        /// <summary>
        /// Queries from Open(ScoringKey) are not in the list and return here untouched, so a cached
        /// per-key query stays open until Close().
        /// </summary>
        public void Close(IMarkerQuery query)
        {
            if (!m_LayeredQueries.Contains(query))
                return;

            m_LayeredQueries.Remove(query);
            query.Close();
        }
    }
}
