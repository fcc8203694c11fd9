/*
 * Keeps one Periods collection per effort signal in a shared list and classifies an apnea by its
 * longest combined period. Each property adds its empty collection to the list on first read, so
 * only collections that have been read take part. GetUnions folds every collection with the &
 * operator of Periods, starting from the apnea window that ClassifyApnea has trimmed.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class EffortManager
    {
        private int _abdominalIndex;
        private int _thoracicIndex;
        private List<Periods> _effortPeriodsPerSignal;

        public EffortManager()
        {
            _effortPeriodsPerSignal = new List<Periods>();
            _abdominalIndex = -1;
            _thoracicIndex = -1;
        }

        /// <summary>
        /// Gets the periods of abdominal movement as measured by Abdomen.
        /// </summary>
        /// <value>The periods of Abdomen movement.</value>
        public Periods AbdomenEffortPeriods
        {
            get
            {
                if (_abdominalIndex < 0)
                {
                    _effortPeriodsPerSignal.Add(new Periods());
                    _abdominalIndex = _effortPeriodsPerSignal.Count - 1;
                }

                return _effortPeriodsPerSignal[_abdominalIndex];
            }
        }

        /// <summary>
        /// Gets the periods of thoracic movement as measured by Thorax.
        /// </summary>
        /// <value>The periods of Thorax movement.</value>
        public Periods ThoraxEffortPeriods
        {
            get
            {
                if (_thoracicIndex < 0)
                {
                    _effortPeriodsPerSignal.Add(new Periods());
                    _thoracicIndex = _effortPeriodsPerSignal.Count - 1;
                }

                return _effortPeriodsPerSignal[_thoracicIndex];
            }
        }

        /// <summary>
        /// Classifies the Apnea as Central, Obstructive or Mixed depending on the presence of
        /// abdominal and/or Thorax movement during the apnea event.
        /// </summary>
        /// <param name="xpnea">The apnea event to classify.</param>
        /// <returns>The classification of the apnea.</returns>
        public ApneaType ClassifyApnea(Apnea2 xpnea)
        {
            // Apneas longer than 3 s lose their last second before combining.
            var start = xpnea.Period.From;
            var end = xpnea.Period.Duration.TotalSeconds > 3
                ? xpnea.Period.To - TimeSpan.FromSeconds(1)
                : xpnea.Period.To;

            var xpneaPeriod = new Period(start, end);

            var unions = GetUnions(xpneaPeriod);
            Period maxNoEffortPeriod = null;
            // Neighbouring periods merge when their separation is under 20% of the longer one's
            // duration; otherwise the longer survives. Example: after an accumulated 10 s period,
            // a 5 s period 1.5 s later merges (1.5 < 2), while one 3 s later leaves the 10 s
            // period.
            foreach (var period in unions)
            {
                if (maxNoEffortPeriod == null)
                {
                    maxNoEffortPeriod = period;
                    continue;
                }

                var sepTime = period.From - maxNoEffortPeriod.To;
                var v = maxNoEffortPeriod.Duration > period.Duration ? maxNoEffortPeriod : period;
                if (sepTime.TotalSeconds < 0.2 * v.Duration.TotalSeconds)
                {
                    maxNoEffortPeriod = new Period(maxNoEffortPeriod.From, period.To);
                }
                else
                {
                    maxNoEffortPeriod = v;
                }
            }

            if (maxNoEffortPeriod == null)
            {
                return ApneaType.Obstructive;
            }

            // A longest period that starts later than Display.From by more than its own length is
            // Obstructive. One that reaches within 6 s of the untrimmed end is Central. Anything
            // else is Mixed.
            var delayAssumed = TimeSpan.FromSeconds(2 * 3.0);

            if (maxNoEffortPeriod.From > xpnea.Display.From
                && maxNoEffortPeriod.From - xpnea.Display.From > maxNoEffortPeriod.Duration)
            {
                return ApneaType.Obstructive;
            }

            if (maxNoEffortPeriod.To >= xpnea.Period.To - delayAssumed)
            {
                return ApneaType.Central;
            }

            return ApneaType.Mixed;
        }

        private Periods GetUnions(Period xpneaPeriod)
        {
            var result = new Periods(xpneaPeriod);
            foreach (var periods in _effortPeriodsPerSignal)
            {
                result = periods & result;
            }

            return result;
        }
    }
}
