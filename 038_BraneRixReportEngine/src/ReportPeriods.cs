/*
 * Splits a recording span into days, builds one ReportPeriod per day, and merges their periods and
 * statistics for multi-day reports. An Initialize overload chooses the span and signal periods.
 * ReportUtilities.GetExplicitDayPeriods cuts that span into days and sets multiDayEnclosure. Each
 * day gets a ReportPeriod of the matching workspace or statistics kind. The Get...Periods methods
 * gather one kind of period across all days, and the statistics properties index the shared
 * statistics with those gathered sets on every read.
 */
namespace BraneRix.ReportEngine
{
    using BraneRix.ComponentModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ReportPeriods
    {
        /// <summary>
        /// Holds the days in the order GetExplicitDayPeriods returned them; the Days setter
        /// replaces its contents.
        /// </summary>
        private readonly List<ReportPeriod> days;
        private ComponentModel.IWorkspace workspace;
        private ComponentModel.IStatistics statistics;
        private ComponentModel.Period multiDayEnclosure;

        public ReportPeriods()
        {
            this.days = new List<ReportPeriod>();
        }

        public ComponentModel.Periods GetDayAnalysisTimePeriods()
        {
            ComponentModel.Periods periods = new ComponentModel.Periods();
            foreach (ReportPeriod day in this.days)
            {
                periods.Add(day.AnalysisTimePeriods);
            }
            return periods;
        }

        /// <summary>
        /// The workspace wins when both are set, as in ReportPeriod, but the result here is not
        /// narrowed to non-invalid types.
        /// </summary>
        private ComponentModel.IStatistics GetStatistics()
        {
            if (this.workspace != null)
            {
                return this.workspace.ActiveStatistics;
            }
            return this.statistics;
        }

        public ComponentModel.Periods GetDayPeriods()
        {
            ComponentModel.Periods periods = new ComponentModel.Periods();
            foreach (ReportPeriod day in this.days)
            {
                periods.Add(day.Enclosure);
            }
            return periods;
        }

        public ComponentModel.Periods GetDayRestPeriods()
        {
            ComponentModel.Periods periods = new ComponentModel.Periods();
            foreach (ReportPeriod day in this.days)
            {
                periods.Add(day.RestPeriod);
            }
            return periods;
        }

        /// <summary>
        /// Gathers each day's signal gaps, then adds artifact periods of the signal's type across
        /// all day enclosures; a null signal gives an empty set.
        /// </summary>
        public ComponentModel.Periods GetInvalidAndArtifactDayPeriods(ComponentModel.ISignal signal)
        {
            ComponentModel.Periods periods = new ComponentModel.Periods();
            if (signal != null)
            {
                foreach (ReportPeriod day in this.days)
                {
                    periods.Add(day.GetInvalidPeriods(signal));
                }
                periods |= this.TotalTimeStatistics[ComponentModel.FullTypes.Signal.Artifact & signal.Type].Time.Periods;
            }
            return periods;
        }

        public ComponentModel.Period GetMultiDayEnclosure()
        {
            return this.multiDayEnclosure;
        }

        /// <summary>
        /// Reports the best day as a percentage; for example, day fractions 0.6 and 0.9 give 90.
        /// </summary>
        public double GetSignalQuality(ComponentModel.ISignal signal)
        {
            if (signal == null)
            {
                return double.NaN;
            }
            double best = double.MinValue;
            foreach (ReportPeriod day in this.days)
            {
                double quality = 100.0 * day.GetSignalQuality(signal);
                best = Math.Max(best, quality);
            }
            // With no days the loop never runs, best stays at double.MinValue, and NaN is
            // returned.
            if (best == double.MinValue)
            {
                return double.NaN;
            }
            return best;
        }

        /// <summary>
        /// With a downloader and online signals, a whole-recording view uses the enclosing span of
        /// the download periods, while a partial view keeps the active period with the download
        /// periods. Otherwise the active period is paired with periods derived from the recording's
        /// signals.
        /// </summary>
        public bool Initialize(ComponentModel.IWorkspace workspace)
        {
            if ((workspace.RecordingDownloader != null) && workspace.Recording.Signals.IsOnline(true))
            {
                if (workspace.ActivePeriod.IsWholeRecording)
                {
                    ComponentModel.Periods periods = workspace.RecordingDownloader.GetDownloadPeriods();
                    return this.Initialize(workspace, periods.Enclosing, periods);
                }
                ComponentModel.Periods downloadPeriods = workspace.RecordingDownloader.GetDownloadPeriods();
                return this.Initialize(workspace, workspace.ActivePeriod.Period, downloadPeriods);
            }
            return this.Initialize(workspace, workspace.ActivePeriod.Period, ComponentModel.SignalUtility.SignalsToPeriods(workspace.Recording.Signals));
        }

        public bool Initialize(ComponentModel.IWorkspace workspace, ComponentModel.Period period, ComponentModel.Periods signalPeriods)
        {
            this.workspace = workspace;
            // multiDayEnclosure is written through the ref argument while the day periods are
            // produced.
            ComponentModel.Period[] collection = ComponentModel.ReportUtilities.GetExplicitDayPeriods(period, signalPeriods, ref this.multiDayEnclosure);
            foreach (ComponentModel.Period period2 in collection)
            {
                ReportPeriod item = new ReportPeriod(period2, workspace, signalPeriods);
                this.days.Add(item);
            }
            // True only when at least one day period was produced.
            return (this.days.Count > 0);
        }

        /// <summary>
        /// Same flow as the workspace overload, but each day reads the given statistics and upright
        /// flag, so workspace stays null.
        /// </summary>
        public bool Initialize(ComponentModel.IStatistics statistics, ComponentModel.Period period, ComponentModel.Periods signalPeriods, bool includeUpright)
        {
            this.statistics = statistics;
            ComponentModel.Period[] collection = ComponentModel.ReportUtilities.GetExplicitDayPeriods(period, signalPeriods, ref this.multiDayEnclosure);
            foreach (ComponentModel.Period period2 in collection)
            {
                ReportPeriod item = new ReportPeriod(period2, statistics, signalPeriods, includeUpright);
                this.days.Add(item);
            }
            return (this.days.Count > 0);
        }

        public ComponentModel.IStatistics AnalysisTimeStatistics
        {
            get
            {
                return this.GetStatistics()[this.GetDayAnalysisTimePeriods()];
            }
        }

        public ComponentModel.Period[] DayPeriods
        {
            get
            {
                List<ComponentModel.Period> list = new List<ComponentModel.Period>();
                foreach (ReportPeriod period in this.days)
                {
                    // Unlike GetDayPeriods, this skips days whose enclosure is empty.
                    if (!period.Enclosure.IsEmpty)
                    {
                        list.Add(period.Enclosure);
                    }
                }
                return list.ToArray();
            }
        }

        public ReportPeriod[] Days
        {
            get
            {
                return this.days.ToArray();
            }
            set
            {
                // Clears and refills the existing list instead of swapping it, so the readonly
                // field keeps the same instance.
                this.days.Clear();
                this.days.AddRange(value);
            }
        }

        public ComponentModel.IStatistics RestPeriodStatistics
        {
            get
            {
                return this.GetStatistics()[this.GetDayRestPeriods()];
            }
        }

        public ComponentModel.IStatistics TotalTimeStatistics
        {
            get
            {
                return this.GetStatistics()[this.GetDayPeriods()];
            }
        }
    }
}
