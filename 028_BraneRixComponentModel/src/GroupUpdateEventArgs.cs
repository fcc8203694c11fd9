/*
 * Event arguments that carry the IRevision passed at construction, exposed read-only through
 * Revision.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class GroupUpdateEventArgs : EventArgs
    {
        public GroupUpdateEventArgs(IRevision revision)
        {
            _scope = revision;
        }

        private IRevision _scope;

        public IRevision Revision
        {
            get { return _scope; }
        }
    }
}
