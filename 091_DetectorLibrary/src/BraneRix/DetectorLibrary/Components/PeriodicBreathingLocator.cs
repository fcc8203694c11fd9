/*
 * Detects breathing amplitude patterns from a stream of samples. Samples go to an
 * XpneaInputProcessor, and each marker it raises becomes a range holding its peak-to-peak
 * amplitude. Ranges that are long enough and have a high enough relative amplitude are added to a
 * RangeTracker. After each accepted marker and at Finalize, the tracker's three queues are drained
 * into LocalMaximumFound, CrescendoDecrescendoFound and CheyneStokesFound, or cleared when nobody
 * listens. Calls go Initialize, then Process repeatedly, then Finalize.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public class PeriodicBreathingLocator : ISamplesProcessor
    {
        #region Events

        public event EventHandler<EventArgs<DataIndexRange<double>>> BreathFound;
        public event EventHandler<EventArgs<DataIndexRange<double>>> LocalMaximumFound;
        public event EventHandler<EventArgs<DataIndexRange<double>>> CrescendoDecrescendoFound;
        public event EventHandler<EventArgs<DataIndexRange<double>>> CheyneStokesFound;

        #endregion

        /// <summary>
        /// Thresholds are in samples, converted from seconds in the constructor.
        /// </summary>
        private readonly int maxPeriodForCheyneStokes;
        private readonly int minBreathingInterruptionForCheyneStokes;
        private readonly int maxPaLengthForCrescendo;
        private readonly int minBreathPeriodLength;
        private RangeTracker classificationComposer;
        private ReferenceHistory relativeAmplitudeHistory;
        private XpneaInputProcessor xpneaProcessor;

        public PeriodicBreathingLocator(double samplingRate)
        {
            // Example at 10 Hz: 100, 250, 1200 and 8 samples; the casts truncate toward zero.
            minBreathPeriodLength = (int)(10 * samplingRate);
            minBreathingInterruptionForCheyneStokes = (int)(25 * samplingRate);
            maxPeriodForCheyneStokes = (int)(120 * samplingRate);
            maxPaLengthForCrescendo = (int)(0.8 * samplingRate);

            classificationComposer = new RangeTracker(samplingRate);
            relativeAmplitudeHistory = new ReferenceHistory(600, 11, 7);

            xpneaProcessor = new XpneaInputProcessor(samplingRate);
            xpneaProcessor.MarkerFound += XpneaProcessor_MarkerFound;
        }

        public void Initialize(int startIndex)
        {
            xpneaProcessor.Initialize(startIndex);
        }

        public void Finalize(int stopIndex)
        {
            // The processor's final markers and the tracker's Finish come first, so their ranges
            // are already in the queues when they are drained.
            xpneaProcessor.Finalize(stopIndex);
            classificationComposer.Finish(stopIndex);
            FlushCrescendoDecrescendoHistory();
        }

        public void Process(double[] samples)
        {
            xpneaProcessor.Process(samples);
        }

        private void XpneaProcessor_MarkerFound(object sender, XpneaInputEventArgs e)
        {
            var current = new DataIndexRange<double>(e.Input.PeakToPeak, e.Input.FirstIndex, e.Input.LastIndex);
            // Markers spanning no more than 0.8 s of samples are ignored entirely.
            if (current.Count > maxPaLengthForCrescendo)
            {
                AddPCDCandidate(current);
                // Drained after every accepted marker, so listeners get results while streaming
                // rather than only at Finalize.
                FlushCrescendoDecrescendoHistory();
            }
        }

        void AddPCDCandidate(DataIndexRange<double> current)
        {
            // Only positive amplitudes enter the history, and a candidate is added only when the
            // history's Ratio then exceeds 0.15.
            if (current.Value > 0)
            {
                relativeAmplitudeHistory.Add(current.Value);
                if (relativeAmplitudeHistory.Ratio > 0.15)
                {
                    // Older tracked ranges are purged relative to the candidate's start before it
                    // is compared against them.
                    PurgeTooShortPotentialCS(current.FirstIndex);
                    AddCrescendoDecrescendoCandidate(current);
                }
            }
        }

        void FlushCrescendoDecrescendoHistory()
        {
            // With no subscriber the queue is cleared, so undelivered ranges are discarded rather
            // than kept.
            if (LocalMaximumFound != null)
            {
                while (classificationComposer.GetFinishedRanges().Count > 0)
                {
                    var history = classificationComposer.GetFinishedRanges().Dequeue();
                    LocalMaximumFound(this, new EventArgs<DataIndexRange<double>>(history));
                }
            }
            else
            {
                classificationComposer.GetFinishedRanges().Clear();
            }

            if (CrescendoDecrescendoFound != null)
            {
                while (classificationComposer.GetClosedRanges().Count > 0)
                {
                    var history = classificationComposer.GetClosedRanges().Dequeue();
                    CrescendoDecrescendoFound(this, new EventArgs<DataIndexRange<double>>(history));
                }
            }
            else
            {
                classificationComposer.GetClosedRanges().Clear();
            }

            if (CheyneStokesFound != null)
            {
                while (classificationComposer.GetReceivedRanges().Count > 0)
                {
                    var cheyne = classificationComposer.GetReceivedRanges().Dequeue();
                    CheyneStokesFound(this, new EventArgs<DataIndexRange<double>>(cheyne));
                }
            }
            else
            {
                classificationComposer.GetReceivedRanges().Clear();
            }
        }

        void AddCrescendoDecrescendoCandidate(DataIndexRange<double> candidate)
        {
            var paCandidate = new RangeHolder(candidate);
            paCandidate.IsNew = true;

            // Walks tracked ranges newest first; the candidate stays new only if it is larger than
            // every earlier range reached before the gap limit.
            foreach (var localMax in classificationComposer.Reversed())
            {
                // A gap longer than minBreathingInterruptionForCheyneStokes stops the walk, and
                // older ranges are not compared.
                if (paCandidate.Current.FirstIndex - localMax.Current.LastIndex > minBreathingInterruptionForCheyneStokes)
                {
                    break;
                }

                if (paCandidate.Current.Value > localMax.Current.Value)
                {
                    // An earlier range that the candidate exceeds loses its new status only when
                    // CairnReferenced is set.
                    if (localMax.CairnReferenced)
                    {
                        localMax.IsNew = false;
                    }
                }
                else
                {
                    // An earlier range at least as large marks the candidate as not new and ends
                    // the walk.
                    paCandidate.IsNew = false;
                    break;
                }
            }

            // BreathFound fires for every candidate, before it is added to the tracker.
            if (BreathFound != null)
            {
                BreathFound(this, new EventArgs<DataIndexRange<double>>(paCandidate.Current));
            }

            classificationComposer.AddItem(paCandidate);
        }

        void PurgeTooShortPotentialCS(int disqualifyingIndex)
        {
            if (!classificationComposer.HasItems())
            {
                return;
            }

            // Example at 10 Hz: if the last range ended 100 or more samples before the new
            // candidate, the tracker is flushed instead of trimmed.
            if (disqualifyingIndex - classificationComposer.Last().Current.LastIndex >= minBreathPeriodLength)
            {
                classificationComposer.FlushAll();
                return;
            }

            while (classificationComposer.HasItems())
            {
                // Otherwise ranges are dropped from the front while their end lies more than
                // maxPeriodForCheyneStokes samples (1200 at 10 Hz) before the index.
                if (disqualifyingIndex - classificationComposer.First().Current.LastIndex <= maxPeriodForCheyneStokes)
                {
                    break;
                }

                classificationComposer.RemoveFirst();
            }
        }
    }
}
