using System;
using System.Linq;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Locates periodic breathing.
    /// </summary>
    public class PeriodicBreathingLocator : ISamplesProcessor
    {
        private readonly int maximumTimeBetweenXpneaBeginnings;
        private readonly int minimumDurationOfHyperpneaAfterXpnea;
        private readonly int minimumTimeBetweenBreaths;
        private readonly int minimumBreathingPeriod;
        private readonly int minimumDurationOfWave;
        private ReverseItemSequence xpneaSeqs;
        private ReferenceHistory referenceHistory;
        private XpneaInputProcessor xpneaDetector;

        /// <summary>
        /// Occurs when it detected a complete breath. 
        /// Breath is defined as portion of signal between maximum point, which has maximum amplitude and minimum point,
        /// which has minimum amplitude and between these two points.
        /// A similar measure of breathing level is tidal volume.
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> BreathFound;
        /// <summary>
        /// Occurs when local maximum is found.
        /// Local maximum is defined by at least two points surrounding it with less amplitude 
        /// from the left side and with same or less amplitude from the right side.
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> LocalMaximumFound;
        /// <summary>
        /// Occurs when crescendo-decrescendo sequence is found.
        /// It is defined as series of 2 or more breaths where preceding breath has less amplitude than the following
        /// and preceding breath has greater or equal amplitude than the following.
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> CrescendoDecrescendoFound;
        /// <summary>
        /// Occurs when Cheyne-Stokes is found.
        /// It is defined as sequence of crescendo-decrescendo sequences and/or hyperpneas and/or apneas.
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> CheyneStokesFound;

        /// <summary>
        /// Processes found breath. Checks if it's big enough and tries to find local maximums.
        /// </summary>
        /// <param name="breath"></param>
        private void ProcessFoundBreath(DataIndexRange<double> breath)
        {
            // Breaths with no positive peak-to-peak value never reach the reference history, so
            // they cannot lower its ratio.
            if (breath.Value > 0d)
            {
                referenceHistory.Add(breath.Value);
                // The breath is stored in the history first and judged afterwards, so a breath
                // counts toward the reference it is tested against.
                if (referenceHistory.Ratio > 0.15)
                {
                    // Old segments must be flushed before the new breath is compared, otherwise
                    // the backward scan would reach breaths that are too old.
                    ProcessFoundBreath(breath.FirstIndex);
                    FireBreathAndFindLocalMaximum(breath);
                }
            }
        }

        /// <summary>
        /// Processes sequences collected in the breath sequence 
        /// and fires local maximum, crescendo-decrescendo and cheyne-stokes events.
        /// </summary>
        private void FireSequencesEvents()
        {
            // When nobody listens, the queue is cleared instead of drained, so results that were
            // never delivered do not pile up between calls.
            if (LocalMaximumFound != null)
            {
                while (xpneaSeqs.GetEmittedRanges().Count > 0)
                {
                    DataIndexRange<double> localMaximum = xpneaSeqs.GetEmittedRanges().Dequeue();
                    LocalMaximumFound(this, new EventArgs<DataIndexRange<double>>(localMaximum));
                }
            }
            else
            {
                xpneaSeqs.GetEmittedRanges().Clear();
            }
            if (CrescendoDecrescendoFound != null)
            {
                while (xpneaSeqs.GetClosedRanges().Count > 0)
                {
                    DataIndexRange<double> completeCS = xpneaSeqs.GetClosedRanges().Dequeue();
                    CrescendoDecrescendoFound(this, new EventArgs<DataIndexRange<double>>(completeCS));
                }
            }
            else
            {
                xpneaSeqs.GetClosedRanges().Clear();
            }
            if (CheyneStokesFound != null)
            {
                while (xpneaSeqs.GetPendingEvents().Count > 0)
                {
                    DataIndexRange<double> completeCS = xpneaSeqs.GetPendingEvents().Dequeue();
                    CheyneStokesFound(this, new EventArgs<DataIndexRange<double>>(completeCS));
                }
            }
            else
            {
                xpneaSeqs.GetPendingEvents().Clear();
            }
        }

        /// <summary>
        /// Fires the found breath and compares it with the preceding breaths, 
        /// deselecting preceding breaths that are smaller than this one.
        /// </summary>
        /// <param name="breath"></param>
        private void FireBreathAndFindLocalMaximum(DataIndexRange<double> breath)
        {
            // Each breath is presumed to be a local maximum until an earlier, equal or larger
            // breath within reach disproves it.
            SelectedRange foundSequence = new SelectedRange(breath);
            //Pre-assume valid sequence
            foundSequence.SetSelected(true); 

            //In order to minimize number of checks we start checking from the back of list (thus 
            //from the latest breaths to the earliest.
            int lastBreathToLastCrescIndexDiff;
            // The sequence enumerates from the latest breath back to the earliest, so the scan can
            // stop at the first breath that is too far away.
            foreach (SelectedRange sequence in xpneaSeqs.AsEnumerable())
            {
                //Stop when the distance to the earlier breath is too huge
                lastBreathToLastCrescIndexDiff = foundSequence.GetRange().FirstIndex - sequence.GetRange().LastIndex;
                // At 10 Hz the reach is 250 samples; beyond that distance an earlier breath is
                // neither deselected nor able to deselect.
                if (lastBreathToLastCrescIndexDiff > minimumDurationOfHyperpneaAfterXpnea)
                {
                    break; 
                }

                //Check the amplitudes
                if (foundSequence.GetRange().Value > sequence.GetRange().Value)
                {
                    if (sequence.IsSelected())
                    {
                        sequence.SetSelected(false);
                    }
                }
                else
                {
                    // An earlier breath of equal or larger amplitude wins; a tie therefore
                    // deselects the new breath.
                    foundSequence.SetSelected(false);
                    break;
                }
            }

            //Fire breath event and store this sequence
            if (BreathFound != null)
            {
                BreathFound(this, new EventArgs<DataIndexRange<double>>(foundSequence.GetRange()));
            }
            // The breath is stored even when it is deselected, so later breaths still compare
            // against it.
            xpneaSeqs.AddSegment(foundSequence);
        }

        /// <summary>
        /// Checks the breath list whether it has some old entries that needs to be fired.
        /// </summary>
        /// <param name="FirstBreath">The first index of newly created breath.</param>
        /// <remarks>
        /// Detected breath is not processed immediatelly, since it must be determined whether the breath
        /// is a parth of a sequence of breaths or just a single one.
        /// </remarks>
        private void ProcessFoundBreath(int FirstBreath)
        {
            //Check if there's something in the list
            if (xpneaSeqs.HasSegments())
            {
                //Check if the breath is too far from the last stored breath
                if (FirstBreath - xpneaSeqs.LastSegment().GetRange().LastIndex >= minimumTimeBetweenBreaths)
                {
                    // A gap of at least minimumTimeBetweenBreaths ends the run, and every stored
                    // segment is flushed before the new breath is added.
                    xpneaSeqs.FlushAll();
                    return;
                }

                //Remove the earliest entries that are more than two minutes away
                while (xpneaSeqs.HasSegments())
                {
                    // Segments are dropped from the front until the oldest one ends within
                    // maximumTimeBetweenXpneaBeginnings (1200 samples at 10 Hz) of the new breath.
                    if (FirstBreath - xpneaSeqs.FirstSegment().GetRange().LastIndex <= maximumTimeBetweenXpneaBeginnings)
                    {
                        //ok
                        break;
                    }
                    xpneaSeqs.FlushFirst();
                }
            }
        }

        private bool IsValid(List<DataIndexRange<double>> times)
        {
            //First one has lower breath than the last one?
            return (times[times.Count - 1].Value >= times[0].Value);
        }

        private bool IsLess(double first, double second)
        {
            return second <= first;
        }

        #region ISamplesProcessor Members

        public void Initialize(int startIndex)
        {
            xpneaDetector.Initialize(startIndex);
        }

        public void Finalize(int stopIndex)
        {
            xpneaDetector.Finalize(stopIndex);
            // Complete is called before the final fire, so that sequences still open at the end
            // are emitted too.
            xpneaSeqs.Complete();
            FireSequencesEvents();
        }

        public void Process(double[] samples)
        {
            xpneaDetector.Process(samples);
        }

        #endregion

        public PeriodicBreathingLocator(double samplingRate)
        {
            // All window lengths are in samples; for example, at 10 Hz this gives 1200, 250, 100,
            // 600 and 8.
            maximumTimeBetweenXpneaBeginnings = (int)(120 * samplingRate); // from table: 2 mins
            minimumDurationOfHyperpneaAfterXpnea = (int)(25 * samplingRate);
            minimumTimeBetweenBreaths = (int)(10 * samplingRate);
            minimumBreathingPeriod = (int)(60 * samplingRate); // from table ... 1 min
            minimumDurationOfWave = (int)(0.8 * samplingRate);

            xpneaSeqs = new ReverseItemSequence(samplingRate);
            referenceHistory = new ReferenceHistory(600, 11, 7);

            xpneaDetector = new XpneaInputProcessor(samplingRate);
            xpneaDetector.MarkerFound += delegate (object sender, XpneaInputEventArgs e)
            {
                DataIndexRange<double> xpnea = new DataIndexRange<double>(e.Input.PeakToPeak, e.Input.FirstIndex, e.Input.LastIndex);
                // Waves no longer than 0.8 s in samples are ignored, together with their sequence
                // events.
                if (xpnea.Count > minimumDurationOfWave)
                {
                    ProcessFoundBreath(xpnea);
                    FireSequencesEvents();
                }
            };
        }
    }
}
