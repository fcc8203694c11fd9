/*
 * Keeps no-effort periods for the abdomen and thorax channels and uses them to classify apneas as
 * obstructive, central or mixed. Each channel's Periods collection is created on first access to
 * its getter and appended to a shared list, so only channels that were asked for take part.
 * ClassifyApnea combines the apnea span with every collection in that list, merges the pieces into
 * one span and judges where that span lies within the apnea.
 */
using System;
using System.Collections.Generic;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Phases
{
    public class EffortManager
    {
        private int m_AbdomenPeriodsIndex;
        private int m_ThoraxPeriodsIndex;
        private List<Periods> m_Periods;

        public EffortManager()
        {
            m_Periods = new List<Periods>();
            m_AbdomenPeriodsIndex = -1;
            m_ThoraxPeriodsIndex = -1;
        }

        public Periods AbdomenEffortPeriods
        {
            get
            {
                if (m_AbdomenPeriodsIndex < 0)
                {
                    m_Periods.Add(new Periods());
                    m_AbdomenPeriodsIndex = m_Periods.Count - 1;
                }
                return m_Periods[m_AbdomenPeriodsIndex];
            }
        }

        public Periods ThoraxEffortPeriods
        {
            get
            {
                if (m_ThoraxPeriodsIndex < 0)
                {
                    m_Periods.Add(new Periods());
                    m_ThoraxPeriodsIndex = m_Periods.Count - 1;
                }
                return m_Periods[m_ThoraxPeriodsIndex];
            }
        }

        public ApneaType ClassifyApnea(Apnea2 xpnea)
        {
            DateTime from = xpnea.Period.From;
            // Spans over 3 s lose their last second; an apnea running from 0 to 10 s is checked
            // from 0 to 9 s.
            DateTime to = xpnea.Period.Duration.TotalSeconds > 3.0 ? xpnea.Period.To - TimeSpan.FromSeconds(1.0) : xpnea.Period.To;
            Period apneaPeriod = new Period(from, to);
            Periods periods = GetIntersectionsFor(apneaPeriod);
            Period period1 = null;
            foreach (Period period2 in periods)
            {
                if (period1 == null)
                    period1 = period2;
                else
                {
                    Period longer = period1.Duration > period2.Duration ? period1 : period2;
                    // Joins two pieces when their gap is under 20% of the longer one, otherwise
                    // keeps the longer. With pieces of 10 s and 4 s, a 1.5 s gap merges them (1.5
                    // < 2), while a 3 s gap keeps only the 10 s piece.
                    if ((period2.From - period1.To).TotalSeconds < 0.2 * longer.Duration.TotalSeconds)
                        period1 = new Period(period1.From, period2.To);
                    else
                        period1 = longer;
                }
            }
            if (period1 != null)
            {
                TimeSpan t = TimeSpan.FromSeconds(2.0 * 3.0);
                // Obstructive when no-effort starts later than the displayed start by more than
                // its own length, as with a 3 s span starting 8 s in. Central when it reaches
                // within 6 s of the apnea end; otherwise mixed.
                return period1.From > xpnea.Display.From && period1.From - xpnea.Display.From > period1.Duration 
                    ? ApneaType.Obstructive 
                    : period1.To >= xpnea.Period.To - t 
                        ? ApneaType.Central 
                        : ApneaType.Mixed;
            }
            // With no span found at all, falls back to obstructive.
            return ApneaType.Obstructive;
        }

        private Periods GetIntersectionsFor(Period a)
        {
            Periods a1 = new Periods(a);
            foreach (Periods b in m_Periods)
                a1 = b & a1;
            return a1;
        }
    }
}
