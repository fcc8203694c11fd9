/*
 * Tracks when a marker query last changed. Any added, deleted, modified or cleared event stamps
 * the current time and marks the change as new, and ModifiedSince compares a caller's date against
 * that stamp.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{

    public class QueryChangeListener
    {
        private DateTime m_LastChanged;
        private bool m_IsNew;


        private IMarkerQuery m_Query;

        public QueryChangeListener(IMarkerQuery sourceQuery)
        {
            // Reset runs before subscribing, so a new listener reports itself as changed. The
            // source query must also implement IClearable, or the cast below throws.
            Reset();
            Set(sourceQuery);

            Query.MarkerAdded += (m, e) => Reset();
            Query.MarkerDeleted += (m, e) => Reset();
            Query.MarkerModified += (m, e) => Reset();
            ((IClearable)Query).Cleared += (m, e) => Reset();
        }

        public IMarkerQuery Query
        {
            get { return m_Query; }
        }

        private void Set(IMarkerQuery query)
        {
            m_Query = query;
        }

        private void Reset()
        {
            m_LastChanged = DateTime.Now;
            m_IsNew = true;
        }

        public bool ModifiedSince(DateTime date)
        {
            if (m_LastChanged > date)
                return true;
            // An exact match reports true once per change. For example, after a change stamped T,
            // ModifiedSince(T) returns true, then false on the next call with T.
            if (m_LastChanged == date)
            {
                bool buffer = m_IsNew;
                m_IsNew = false;
                return buffer; 
            }

            return false;
        }
    }
}
