/*
 * Walks a Periods collection forward one item at a time. Next returns the element at Counter and
 * advances, or returns null past the end without advancing. There is no reset, and TotalCount
 * reads the live collection count on each call.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class PeriodsIterator
    {
        private int counter;
        private Periods periods;

        public PeriodsIterator(Periods periods)
        {
            this.counter = 0;
            this.periods = periods;
        }

        public int Counter
        {
            get
            {
                return counter;
            }
        }

        public int TotalCount
        {
            get
            {
                return periods.Count;
            }
        }

        public Period Next
        {
            get
            {
                Period next = (counter < periods.Count) ? periods[counter] : null;
                // A null element stored in periods also stops the advance, so Next keeps returning
                // null from then on.
                if (next != null)
                {
                    counter++;
                }
                return next;
            }
        }
    }
}
