/*
 * Turns the R-tops marked in each block of samples into heart-rate values that ValueAt can look up
 * by time. Process runs in a fixed order. It marks tops into the V and T lists and computes an
 * interval and rate for each top in both lists. A top is marked Valid only inside a run of 20
 * consecutive valid intervals, and tops that are not Valid are removed. The list whose extreme
 * values weigh more is then appended to rTopsToUse. rTopsKept shares the V and T lists, so its
 * calls work on the same nodes this class edits.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.DetectorLibrary.Components
{
    public class HeartRateCalculator2
    {
        /// <summary>
        /// Receives the V and T lists in MarkStartsAndStops and also provides the positions used by
        /// verifiedTopsEndPosition.
        /// </summary>
        private RTopsCalculator rTopsCalculator;
        private RTopsKept rTopsKept;
        private DateTime recordingStart;
        private LinkedList<RTop> rTopsV;
        private LinkedList<RTop> rTopsT;
        /// <summary>
        /// Process only appends to this list, so it grows with each call, and ValueAt searches all
        /// of it.
        /// </summary>
        private LinkedList<RTop> rTopsToUse;
        private int minInterval;
        private int maxInterval;
        private double samplingRate;
        private int minimumIntervalsValidated;
        /// <summary>
        /// Length of the current run of consecutive valid intervals on V; it is passed by ref, so
        /// it carries over between Process calls and drops to 0 when a run breaks.
        /// </summary>
        private int numberOfValidIntervalsOnV;
        private int numberOfValidIntervalsOnT;
        private int startIndex;

        #region constructors
        public HeartRateCalculator2(DateTime startTime, double inputSamplingRate, int inputStartIndex)
        {
            this.samplingRate = inputSamplingRate;
            recordingStart = startTime;
            rTopsV = new LinkedList<RTop>();
            rTopsT = new LinkedList<RTop>();
            rTopsToUse = new LinkedList<RTop>();
            // With samplingRate 250, minInterval = 750 samples and maxInterval = 60 samples;
            // ComputeIntervals accepts an interval only from maxInterval up to minInterval, so
            // minInterval is the larger bound.
            minInterval = (int)(inputSamplingRate * 60.0 / 20.0);
            maxInterval = (int)(inputSamplingRate * 60.0 / 250.0) ;
            // A run must reach this many consecutive valid intervals before its tops are marked
            // Valid.
            minimumIntervalsValidated = 20;
            numberOfValidIntervalsOnV = 0;
            numberOfValidIntervalsOnT = 0;
            startIndex = inputStartIndex;
            // Gets the same list instances, so anything it keeps or adds appears directly in
            // rTopsV and rTopsT.
            rTopsKept = new RTopsKept(rTopsV, rTopsT);
            // The fourth argument equals minInterval; the fifth is five seconds' worth of samples.
            rTopsCalculator = new RTopsCalculator(1.5, 2.5, 2.5, (int)(inputSamplingRate* 60.0 / 20.0), (int)(inputSamplingRate * 5));
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// Calculator of the heart rate
        /// </summary>
        public void Process(double[] samples)
        {
            bool KeepTopsEnabled = false;
            
            rTopsCalculator.MarkStartsAndStops(rTopsV, rTopsT, samples, samples.Length);
            
            rTopsKept.AddKeptItems();

            // Intervals are computed after deletion, so they span the neighbours that remain;
            // verifyTsAndMarksThemValid then reads the ValidComputedValue flags set here, so these
            // calls must stay in this order.
            int numberOfTsRemoved = rTopsCalculator.DeleteTTops(rTopsT, false);
            ComputeIntervals(rTopsT);

            if (!KeepTopsEnabled)
            {
                rTopsKept.KeepEndItems(numberOfTsRemoved, false);
            }
            verifyTsAndMarksThemValid(rTopsT, ref numberOfValidIntervalsOnT, false);

            int numberOfVsRemoved = rTopsCalculator.DeleteTTops(rTopsV, true);
            ComputeIntervals(rTopsV);
            if (!KeepTopsEnabled)
            {
                rTopsKept.KeepEndItems(numberOfVsRemoved, true);
            }
            verifyTsAndMarksThemValid(rTopsV, ref numberOfValidIntervalsOnV, true);

            // The unfinished run length is the same count that verifyTsAndMarksThemValid skips
            // over at the start of the next call.
            if (numberOfValidIntervalsOnT < this.minimumIntervalsValidated && !KeepTopsEnabled)
            {
                rTopsKept.KeepEndItems(numberOfValidIntervalsOnT, false);
            }
            if (numberOfValidIntervalsOnV < this.minimumIntervalsValidated && !KeepTopsEnabled)
            {
                rTopsKept.KeepEndItems(numberOfValidIntervalsOnV, true);
            }

            // Removes every top left unmarked by verifyTsAndMarksThemValid, except the last node
            // of each list, which the loop never reaches.
            eliminateInvalidIntervalLines(rTopsV);
            eliminateInvalidIntervalLines(rTopsT);

            if ((rTopsV.Count == 0) && (rTopsT.Count == 0))
            {
                Math.Min(verifiedTopsEndPosition(true), verifiedTopsEndPosition(false));
                return;
            }

            // T extremes are negated before the comparison; for example, T extremes that sum to
            // -30 against V extremes that sum to 20 give 30 > 20, so T is used. An empty V list
            // also selects T.
            if (((-sumAll(rTopsT)) > sumAll(rTopsV)) || rTopsV.Count == 0)
            {
                foreach (RTop rTop2check in rTopsT)
                {
                    rTopsToUse.AddLast(rTop2check);
                }
            }
            else
            {
                foreach (RTop rTop2check in rTopsV)
                {
                    rTopsToUse.AddLast(rTop2check);
                }
            }
        }
        #endregion processing methods

        #region Other public Methods
        public double ValueAt(DateTime time)
        {
            TimeSpan timeDiff = time - recordingStart;
            // Converts the time to a sample index; for example, startIndex 1000, rate 250 and 2 s
            // after recordingStart give 1500.
            double indexPosition = startIndex + (this.samplingRate * timeDiff.TotalSeconds);

            foreach (RTop rTopTocheck in this.rTopsToUse)
            {
                // Ranges are half-open [Start, Stop); the first matching top with a valid value
                // wins, and a match without a valid value keeps the search going.
                if (indexPosition >= rTopTocheck.Start && indexPosition < rTopTocheck.Stop)
                {
                    if (rTopTocheck.ValidComputedValue == true)
                    {
                        return rTopTocheck.ComputedValue;
                    }
                }
            }

            return Double.NaN;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Each node from the second to the one before last gets the interval from the previous
        /// top's Start to its own Stop; the first and last nodes are left unchanged, and lists of 0
        /// or 1 items are skipped.
        /// </summary>
        private void ComputeIntervals(LinkedList<RTop> rTopsToLookAt)
        {
            double interval, computedValue;
            LinkedListNode<RTop> actualPositon = rTopsToLookAt.First;
            if (actualPositon != rTopsToLookAt.Last)
            {
                for (LinkedListNode<RTop> verifPosition = actualPositon.Next; verifPosition != rTopsToLookAt.Last; verifPosition = verifPosition.Next)
                {
                    interval = verifPosition.Value.Stop - actualPositon.Value.Start;
                    if (interval > this.minInterval || interval < maxInterval)
                    {
                        verifPosition.Value.ValidComputedValue = false;
                    }
                    else
                    {
                        // With rate 250 and an interval of 200 samples, this gives 60 × 250 / 200
                        // = 75 per minute and a duration of 0.8 s.
                        computedValue = 60.0 * this.samplingRate / interval ;
                        verifPosition.Value.IntervalLength = (int)interval;
                        verifPosition.Value.IntervalLengthDuration = interval / this.samplingRate;
                        verifPosition.Value.ComputedValue = computedValue;
                        verifPosition.Value.ValidComputedValue = true;
                    }
                    // Keeps actualPositon exactly one node behind verifPosition.
                    actualPositon = actualPositon.Next;
                }
            }
        }

        /// <summary>
        /// Eliminate marks with invalid interval lenghts in a rTop List
        /// </summary>
        /// <param name="rTopsToLookAt">LinkedList<RTop> containing the marks</param>
        private void eliminateInvalidIntervalLines(LinkedList<RTop> rTopsToLookAt)
        {
            LinkedListNode<RTop> actualPosition = rTopsToLookAt.First;
            while (actualPosition != rTopsToLookAt.Last)
            {
                if (actualPosition.Value.Valid == false)
                {
                    LinkedListNode<RTop> positionToRemove = actualPosition;
                    // The loop advances before Remove because a removed node no longer links to
                    // the rest of the list.
                    actualPosition = actualPosition.Next;
                    rTopsToLookAt.Remove(positionToRemove); ;
                }
                else
                {
                    actualPosition = actualPosition.Next;
                }
            }
        }

        private void verifyTsAndMarksThemValid(LinkedList<RTop> rTopsToVerify, ref int numberOfValid, bool Vtop)
        {
            LinkedListNode<RTop> rTopPosition = rTopsToVerify.First;
            // A run carried over from the previous call already covers that many leading nodes, so
            // those nodes are skipped rather than counted again.
            if (numberOfValid < minimumIntervalsValidated)
            {
                for (int preloadValid = 0; preloadValid < numberOfValid; preloadValid++)
                {
                    if (rTopPosition != rTopsToVerify.Last)
                    {
                        rTopPosition = rTopPosition.Next;
                    }
                }
            }

            while (rTopPosition != rTopsToVerify.Last)
            {
                // Once a run has reached the threshold, each further valid interval is marked
                // Valid at once, and an invalid one ends the run.
                if (numberOfValid == minimumIntervalsValidated)
                {
                    if (rTopPosition.Value.ValidComputedValue == true)
                    {
                        rTopPosition.Value.Valid = true;
                    }
                    else
                    {
                        numberOfValid = 0;
                    }

                }
                else if (rTopPosition.Value.ValidComputedValue == true)
                {
                    numberOfValid = numberOfValid + 1;
                    // We have reached minimum intervals validation => we mark the lines validated.
                    if (numberOfValid == minimumIntervalsValidated)
                    {
                        // Walks back from the current node over the 20 nodes of the run, marks
                        // each one Valid and flags the earliest as StartOfSequence.
                        LinkedListNode<RTop> markLineAsValid = rTopPosition;
                        for (int minimumToValidate = 0; minimumToValidate < this.minimumIntervalsValidated; minimumToValidate++)
                        {
                            markLineAsValid.Value.Valid = true;
                            if (minimumToValidate == minimumIntervalsValidated - 1)
                            {
                                markLineAsValid.Value.StartOfSequence = true;
                            }
                            markLineAsValid = markLineAsValid.Previous;
                        }
                    }
                }
                else
                {
                    numberOfValid = 0;
                }
                rTopPosition = rTopPosition.Next;
            }

            // A partial run is dropped when the verified end lies more than minInterval samples
            // beyond the last top's extreme.
            if (numberOfValid > 0 && numberOfValid != minimumIntervalsValidated && (verifiedTopsEndPosition(Vtop) - rTopsToVerify.Last.Value.ExtremePosition) > this.minInterval)
            {
                numberOfValid = 0;
            }
        }

        int verifiedTopsEndPosition(bool Vtop)
        {
            // With kept items, the verified end is one sample before the first kept top; otherwise
            // the calculator supplies it.
            if (rTopsKept.NumberOfKeptItems(Vtop) > 0)
            {
                return rTopsKept.GetPositionOfFirstTop(Vtop) - 1;
            }
            return rTopsCalculator.LastIndexNotInTop(Vtop);
        }

        double sumAll(LinkedList<RTop> rTopsToSum)
        {
            // Returns 0.0 for an empty list.
            double result = 0.0;
            foreach (RTop rTopToSum in rTopsToSum)
            {
                result = result + rTopToSum.ExtremeValue;
            }
            return result;
        }
        #endregion
    }
}
