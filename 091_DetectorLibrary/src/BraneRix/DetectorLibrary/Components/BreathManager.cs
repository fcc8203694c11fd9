/*
 * Keeps breath periods in a DataPeriods collection and returns the reference duration of the first
 * stored breath matching a given period.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class BreathManager
    {
        private DataPeriods<BreathPeriod> m_Breaths;

        public BreathManager()
        {
            m_Breaths = new DataPeriods<BreathPeriod>();
        }
                
        public void AddBreathDuration(BreathPeriod period)
        {
            m_Breaths.Add(period);
        }

        public DataPeriods<BreathPeriod> Breaths
        {
            get
            {
                return m_Breaths;
            }
        }
        
        public double BreathDurationAt(Period period)
        {
            int i = m_Breaths.FindFirstMatchingIndex(period);

            // Any index outside 0 to Count-1 yields 0 instead of indexing the collection.
            if ((i >= 0) && (i < m_Breaths.Count))
            {
                return m_Breaths[i].ReferenceDuration;
            }

            return 0;
        }

    }
}
