/*
 * Splits the recorded time into days and feeds each day's belt breathing streams and polysomnogram
 * selection stream, in 120-second chunks, to a SingleBodySourceCalculator. It stores one status
 * and one coherence value per day. Initialize filters the streams, collects the belt sampling
 * rates and builds the day list. Each Process call handles one day and reports whether more days
 * remain. Finalizing publishes the collected entries to the recording info, or a single error
 * entry spanning all time if none were collected. Initialize must get past its stream check before
 * Process or IsDone is used, because days is only assigned after that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Status;
using BraneRix.DetectorLibrary.Components;

namespace Lorvitor.Detectors.SingleBodySource
{
    public class SingleBodySourceDetectorPhase : SignalAnalysisPhase
    {
        private readonly IRecordingInfo recordingInfo;
        private readonly List<SingleBodySourcePeriodInfo> singleBodySourcePeriodInfos = new List<SingleBodySourcePeriodInfo>();
        /// <summary>
        /// Fallback result: one entry from DateTime.MinValue to DateTime.MaxValue with the
        /// insufficient-streams status and coherence 0.0. It is used when inputs are missing or no
        /// day produced a result.
        /// </summary>
        private readonly List<SingleBodySourcePeriodInfo> singleBodyErrorSourcePeriodInfos = new List<SingleBodySourcePeriodInfo>()
        {
            new SingleBodySourcePeriodInfo(
                new Period(
                    DateTime.MinValue, DateTime.MaxValue),
                SingleBodySourceStatus.InsufficeintInputStreams, 0.0)
        };

        /// <summary>
        /// Sampling rate of the selection stream, passed to the calculator separately from the belt
        /// rates.
        /// </summary>
        private double displayRate;
        private Days days;
        /// <summary>
        /// Maps belt stream name to sampling rate. It only ever holds the belt streams that are
        /// present, never the selection stream.
        /// </summary>
        private readonly Dictionary<string, double> declaredRates = new Dictionary<string, double>();
        /// <summary>
        /// Index of the next day Process will handle; a value equal to days.Count means all days
        /// are done.
        /// </summary>
        private int currentDayIndex;

        public SingleBodySourceDetectorPhase(IRecordingInfo recordingInfo)
        {
            this.recordingInfo = recordingInfo;
        }

        #region Overrides of AnalysisPhaseBase
        public override bool Initialize()
        {
            // && binds tighter than ||, so the check fails when both belt streams are absent, or
            // when the selection stream is absent whatever the belts. For example,
            // RipBreathingCorrected plus PolysomnogramSelection passes.
            if (!this.Streams.Contains("RipBreathingCorrected") && !this.Streams.Contains("RipBreathingCorrectedThorax") ||
                !this.Streams.Contains("PolysomnogramSelection"))
            {
                // When recordingInfo is null, the failure shows only through the false return
                // value.
                if (this.recordingInfo != null)
                {
                    this.recordingInfo.SingleBodySourceInfo = this.singleBodyErrorSourcePeriodInfos;
                }

                return false;
            }

            var periods = new Periods();
            // The sampling rate is read before the stream is filtered.
            this.displayRate = this.Streams["PolysomnogramSelection"].SamplingRate;
            // Low-pass with cut-off 10, no high-pass and no powerline filter; each belt stream
            // present gets the same filter below.
            this.Streams["PolysomnogramSelection"].ApplyButterworthFilter(low: null, high: 10, applyPowerlineFilter: false);
            // Periods are combined with |=, so the day range covers any time in which at least one
            // input stream has a session.
            periods |= this.Streams["PolysomnogramSelection"].Source.Sessions.ToPeriods();

            if (this.Streams.Contains("RipBreathingCorrected"))
            {
                this.Streams["RipBreathingCorrected"].ApplyButterworthFilter(low: null, high: 10, applyPowerlineFilter: false);
                declaredRates.Add("RipBreathingCorrected", this.Streams["RipBreathingCorrected"].SamplingRate);
                periods |= this.Streams["RipBreathingCorrected"].Source.Sessions.ToPeriods();
            }

            if (this.Streams.Contains("RipBreathingCorrectedThorax"))
            {
                this.Streams["RipBreathingCorrectedThorax"].ApplyButterworthFilter(low: null, high: 10, applyPowerlineFilter: false);
                declaredRates.Add("RipBreathingCorrectedThorax", this.Streams["RipBreathingCorrectedThorax"].SamplingRate);
                periods |= this.Streams["RipBreathingCorrectedThorax"].Source.Sessions.ToPeriods();
            }

            // The intersection clips the union to the phase Period, and a null Period counts as
            // unbounded so the whole union is kept. Days.From then yields the entries that Process
            // walks by index.
            this.days = Days.From(periods & (this.Period ?? new Period(DateTime.MinValue, DateTime.MaxValue)));
            this.currentDayIndex = 0;
            return true;
        }

        public override bool Process()
        {
            // Each call handles exactly one day, and a call after the last day returns false
            // without doing any work.
            if (currentDayIndex < days.Count)
            {
                var dayPeriod = this.days[this.currentDayIndex];

                // The reader covers only this day's bounds, in 120-second windows, the same 120
                // given to the calculator below.
                var synchronousStreamReader = SynchronousStreamReader.CreateFromStreams(this.Streams,
                                                                TimeSpan.FromSeconds(120),
                                                                dayPeriod.From,
                                                                dayPeriod.To);


                // A new calculator is created per day, so results never carry over from one day to
                // the next.
                var singleBodySourceCalculator = new SingleBodySourceCalculator(declaredRates, this.displayRate, 120.0); 
                
                while (!synchronousStreamReader.IsAtEnd)
                {
                    List<SingleBodySourceCalculator.EpochData> epochDatas;
                    var startTimes = synchronousStreamReader.NextStartTimes();
                    var data = synchronousStreamReader.ReadSamples();

                    epochDatas = new List<SingleBodySourceCalculator.EpochData>();
                    foreach (var readSample in startTimes)
                    {
                        // A stream becomes an epoch only if it has both a start time and samples
                        // in this chunk; otherwise it is skipped for this chunk.
                        if (data.ContainsKey(readSample.Key))
                        {
                            epochDatas.Add(
                                new SingleBodySourceCalculator.EpochData(readSample.Value, data[readSample.Key],
                                                                         readSample.Key));
                        }
                    }

                    // Passes the belt epochs (the calculator's rates are keyed by the belt streams) and the
                    // selection epoch, or null when there is none, as the pulse-side signal.
                    singleBodySourceCalculator.Process(epochDatas.Where(_data => _data.Label != "PolysomnogramSelection").ToList(),
                        epochDatas.FirstOrDefault(_data => _data.Label == "PolysomnogramSelection"));
                }

                // Records the calculator's state after every chunk of the day has been processed.
                this.singleBodySourcePeriodInfos.Add(
                new SingleBodySourcePeriodInfo(
                    dayPeriod,
                    status: singleBodySourceCalculator.Result,
                    coherence: singleBodySourceCalculator.NumericalResult
                    ));
                ++this.currentDayIndex;

                // Returns true while days remain. With 3 days, the three calls return true, true,
                // false.
                return this.currentDayIndex < this.days.Count;
            }

            return false;
        }

        public override void Finalizing()
        {
            if (this.recordingInfo != null)
            {
                // If no day was processed, for example because the intersection was empty, the
                // error entry is published instead of an empty list.
                this.recordingInfo.SingleBodySourceInfo = this.singleBodySourcePeriodInfos.Any() ? this.singleBodySourcePeriodInfos :
                                                                                                this.singleBodyErrorSourcePeriodInfos;
            }
        }
        #endregion

        #region Implementation of ISleepScorer
        public override bool IsDone
        {
            get { return this.currentDayIndex >= this.days.Count; }
        }

        public override Expression ScoredMarkers
        {
            get { return null; }
        }
        #endregion

    }
}
