/*
 * Derives the report periods for one day (an enclosing period): data periods whose statistics are
 * not marked invalid, a rest period, and in-bed analysis periods. It also gives a quality figure
 * for each signal. Statistics come from a workspace's active statistics or from a supplied
 * IStatistics, depending on the constructor. GetValidStatistics hides that choice. UpdatePeriods
 * stores the three period sets, while the statistics properties index the valid statistics again
 * on each read.
 */
namespace BraneRix.ReportEngine
{
    using BraneRix.ComponentModel;
    using System;

    public class ReportPeriod
    {
        private ComponentModel.Period enclosure;
        private ComponentModel.Period restPeriod;
        private ComponentModel.Periods dataPeriods;
        private ComponentModel.Periods analysisTimePeriods;
        private ComponentModel.Periods signalPeriods;
        private ComponentModel.IStatistics statistics;
        private ComponentModel.IWorkspace workspace;
        private bool includeUpright;

        /// <summary>
        /// Workspace-backed form: statistics stays null, so GetValidStatistics reads
        /// ActiveStatistics, and the upright flag comes from the recording info. Every field is set
        /// before UpdatePeriods because it reads enclosure, signalPeriods and includeUpright.
        /// </summary>
        public ReportPeriod(ComponentModel.Period enclosure, ComponentModel.IWorkspace workspace, ComponentModel.Periods signalPeriods)
        {
            this.statistics = null;
            this.workspace = workspace;
            this.enclosure = enclosure;
            this.signalPeriods = signalPeriods;
            this.includeUpright = workspace.Recording.Info.IncludeUprightPosition;
            this.UpdatePeriods();
        }

        /// <summary>
        /// Statistics-backed form: workspace stays null, so GetValidStatistics falls back to the
        /// supplied statistics.
        /// </summary>
        public ReportPeriod(ComponentModel.Period enclosure, ComponentModel.IStatistics statistics, ComponentModel.Periods signalPeriods, bool includeUpright)
        {
            this.workspace = null;
            this.statistics = statistics;
            this.enclosure = enclosure;
            this.signalPeriods = signalPeriods;
            this.includeUpright = includeUpright;
            this.UpdatePeriods();
        }

        /// <summary>
        /// Inverts the signal's own periods over the enclosing span of the data periods, so the
        /// returned set is the span not covered by the signal.
        /// </summary>
        public ComponentModel.Periods GetInvalidPeriods(ComponentModel.ISignal signal)
        {
            ComponentModel.Periods validPeriods = ComponentModel.Extensions.ToPeriods(signal);
            return validPeriods.Invert(this.dataPeriods.Enclosing);
        }

        /// <summary>
        /// Both branches index first by this day's enclosure and then by every type except Invalid.
        /// </summary>
        private ComponentModel.IStatistics GetValidStatistics()
        {
            if (this.workspace != null)
            {
                return this.workspace.ActiveStatistics[this.enclosure][!ComponentModel.FullTypes.Signal.Invalid];
            }
            return this.statistics[this.enclosure][!ComponentModel.FullTypes.Signal.Invalid];
        }

        public double GetSignalQuality(ComponentModel.ISignal signal)
        {
            // A null signal or a day without data periods yields NaN rather than a quality figure.
            if ((signal == null) || this.dataPeriods.IsEmpty)
            {
                return double.NaN;
            }
            // The invalid set starts as the signal's gaps combined with signalPeriods, then gains
            // artifact or invalid statistics of this signal's type inside the analysis periods.
            ComponentModel.Periods invalidPeriods = this.GetInvalidPeriods(signal) & this.signalPeriods;
            ComponentModel.Periods analysisPeriods = (new ComponentModel.Periods(this.workspace.GetAnalysisPeriods()) & this.enclosure).Enclosing & this.signalPeriods;
            invalidPeriods |= this.workspace.ActiveStatistics[analysisPeriods][ComponentModel.FullTypes.Signal.Artifact & signal.Type | ComponentModel.FullTypes.Signal.Invalid].Time.Periods;
            // One minus the invalid share of analysis time; for example, 1800 s invalid over 7200
            // s of analysis gives 1 - 0.25 = 0.75.
            return (1.0 - (invalidPeriods.Duration.TotalSeconds / analysisPeriods.Duration.TotalSeconds));
        }

        public void UpdatePeriods()
        {
            this.dataPeriods = this.GetValidStatistics().Time.Periods;
            this.restPeriod = ComponentModel.ReportUtilities.GetRestPeriod(this.dataPeriods.Enclosing, this.GetValidStatistics()[this.signalPeriods], this.includeUpright);
            this.analysisTimePeriods = ComponentModel.ReportUtilities.GetInBedPeriods(this.enclosure, this.GetValidStatistics()[this.signalPeriods], this.includeUpright);
            // The in-bed periods are combined with signalPeriods only when that set exists and is
            // not empty.
            if ((this.signalPeriods != null) && !this.signalPeriods.IsEmpty)
            {
                this.analysisTimePeriods &= this.signalPeriods;
            }
        }

        public ComponentModel.Period Enclosure
        {
            get
            {
                return this.enclosure;
            }
            // Setting the enclosure does not recompute the stored periods; UpdatePeriods has to be
            // called afterwards.
            set
            {
                this.enclosure = value;
            }
        }

        public ComponentModel.Periods AnalysisTimePeriods
        {
            get
            {
                return this.analysisTimePeriods;
            }
        }

        public ComponentModel.IStatistics AnalysisTimeStatistics
        {
            get
            {
                return this.GetValidStatistics()[this.AnalysisTimePeriods];
            }
        }

        public ComponentModel.Periods DataPeriods
        {
            get
            {
                return this.dataPeriods;
            }
        }

        public ComponentModel.Period RestPeriod
        {
            get
            {
                return this.restPeriod;
            }
        }

        public ComponentModel.IStatistics RestPeriodStatistics
        {
            get
            {
                return this.GetValidStatistics()[this.RestPeriod];
            }
        }

        public ComponentModel.IStatistics TotalTimeStatistics
        {
            get
            {
                return this.GetValidStatistics()[this.Enclosure];
            }
        }
    }
}
