/*
 * Hands out the periods of a Periods collection one at a time, counting how many have been
 * returned.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class PeriodsIterator
    {
        private int counter;
        private Periods periods;

        public PeriodsIterator(Periods periods)
        {
            counter = 0;
            this.periods = periods;
        }

        public Period Next
        {
            get
            {
                // Past the end, or on a null entry, Next returns null and the counter stays put.
                var result = counter < periods.Count ? periods[counter] : null;
                if (result != null)
                {
                    counter++;
                }
                return result;
            }
        }

        public int Counter
        {
            get { return counter; }
        }

        public int TotalCount
        {
            get { return periods.Count; }
        }
    }
}
