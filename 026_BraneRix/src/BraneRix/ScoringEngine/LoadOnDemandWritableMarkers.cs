/*
 * Load-on-demand markers whose IsReadOnly is backed by a settable field that starts false, in
 * place of the base class's fixed true, whose setter throws.
 */
using System;

namespace BraneRix.ScoringEngine
{
    public class LoadOnDemandWritableMarkers : LoadOnDemandMarkers
    {
        private bool m_IsReadOnly;

        public LoadOnDemandWritableMarkers(BraneRix.ComponentModel.IMarkerLoader loader, BraneRix.ComponentModel.ScoringKey scoringKey)
            : base(loader, scoringKey)
        {
        }

        public bool ModifiedSince(DateTime date)
        {
            return true;
        }

        public void Close()
        {
            // Do nothing, automatically closed.
        }

        public override bool IsReadOnly
        {
            get
            {
                return m_IsReadOnly;
            }
            set
            {
                m_IsReadOnly = value;
            }
        }
    }
}
