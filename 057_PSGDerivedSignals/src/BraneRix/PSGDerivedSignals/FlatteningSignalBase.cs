/*
 * Derives a flattening-index level from an airflow source. SetSignals picks the airflow channel.
 * ProcessSession streams it in chunks of up to 10000 samples through a BreathLocator, whose
 * reported ranges are collected in validSamples by SamplesInRangeFoundHandler. Each kept breath is
 * scored by FlatteningIndexCalculator, averaged with recent breaths, limited in how far it may
 * move from the previous breath, and written as a flat run of samples over that breath at the 5 Hz
 * output rate. Gaps between close breaths are filled with the previous level, and a long pause
 * restarts the averaging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDerivedSignals
{
    public class FlatteningSignalBase : CachedFileDerivedSignal, ISignalsProvider
    {
        private string _label;
		/// <summary>
		/// Largest change the written level may make from one breath to the next; bigger moves are
		/// clamped to this step.
		/// </summary>
		private const double _baseLineJumpAvoidanceThreshold = 0.1;
        private SignalType _signalType;
        double _signalSamplingRate = 1;
        private string _signalID;
		/// <summary>
		/// Capacity of the circular buffer whose mean gives each breath's written level.
		/// </summary>
		private int _averagingCount;
		private bool _windowMode;

		/// <summary>
		/// Breath ranges reported by the locator and not yet scored; cleared after each chunk is
		/// handled, so a range is scored only once.
		/// </summary>
		private List<SamplesInRange> validSamples = new List<SamplesInRange>();


		/// <summary>
		/// averagingCount sizes the smoothing buffer, signalType is the output type and is also
		/// used to detect an existing copy, and windowMode is passed on to
		/// FlatteningIndexCalculator.
		/// </summary>
		public FlatteningSignalBase(int averagingCount, SignalType signalType, string id, string label, bool windowMode)
        {
           
            _label = label;
            _signalID = id;
            _signalType = signalType;
			_averagingCount = averagingCount;
			_windowMode = windowMode;


        }

        public override string GetSignalID()
        {
            return _signalID;
        }


        protected override void PopulateProperties(PropertyBag properties)
        {

        }

        protected override void ApplyProperties(PropertyBag properties)
        {
        }

        public override SignalType Type
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        public override string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public override string Units
        {
            get { return string.Empty; }
        }

        public override double PhysicalMaximum
        {
            get { return 10; }
        }

        public override double PhysicalMinimum
        {
            get { return -10; }
        }

        /// <summary>
        /// Returns false when signals is null, when the output type is already present, or when
        /// neither airflow type is found; otherwise it attaches the airflow signal as input and
        /// returns true.
        /// </summary>
        public bool SetSignals(ISignals signals)
        {
            if (signals != null)
            {
                if (ContainsDerivedType(signals))
                    return false;

                // The alternative-pressure airflow is preferred, and the nominal-pressure airflow
                // is the fallback.
                var airflow = signals[SignalTypes.ThermistorAndAlternativeNominalPressure];
                if (airflow == null) 
                    airflow = signals[SignalTypes.ThermistorAndNominalPressure];
                if (airflow != null)
                {
                    Add(airflow);
                    _signalSamplingRate = airflow.SamplingRate;
					

                    return true;
                }
      
            }
            return false;
        }

        private bool ContainsDerivedType(ISignals signals)
        {
           return signals[_signalType] != null;
           
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.ProcessedFile);
            // Output runs at 5 samples per second, so every per-breath sample count below is
            // seconds times 5.
            SetSamplingRate(5);
            return true;
        }

        protected override void ProcessSession(ISession session)
        {
            long processedSamples = 0;

            DateTime sessionStart = session.StartTime;
            TimeSpan interval = TimeSpan.FromSeconds(1.0 / SamplingRate);
            double timeInterval = 1.0 / session.SamplingRate;


            var fi = new FlatteningIndexCalculator(0.3, 6, session.SamplingRate, 0.2, 0.3, _windowMode);
      
            var breathLocator = new BreathLocator(BreathLocator.ValidationRule.MinimumPeakTimeDifference, session.SamplingRate, 0.3, 6, 1);
            // The handler only stores ranges; they are scored in the loop below, after Process
            // returns.
            breathLocator.SamplesInRangeFound += SamplesInRangeFoundHandler;
             
            var buffer = new BraneRix.SignalProcessing.CircularBuffer<double>(_averagingCount);

            // previousBreathStart is set from breathEnd, so it holds the end of the last written
            // breath; previousAverage is the level written for that breath, and NaN means there is
            // no level to compare with yet.
            DateTime previousBreathStart = DateTime.MinValue;
			DateTime startTime = DateTime.MinValue;
            double previousAverage = double.NaN;
            double flattening = 0;

			while (true)
			{
               
                if (Cancel)
                    return;

                long samplesAvailable = session.NumberOfSamples - processedSamples;
                // Reads at most 10000 samples per pass; cancellation is checked between the
                // chunks.
                var samples = session.ReadSamples(processedSamples, Math.Min(samplesAvailable, 10000), ReadOptions.None);
                processedSamples = processedSamples + samples.Length;
                if (samples.Length > 0)
                {
                    if (Cancel)
                        return;

                    breathLocator.Process(samples);

                    if (Cancel)
                        return;


					DateTime endTime = session.IndexToDate(processedSamples);
					if (endTime > session.StopTime)
					{
						endTime = session.StopTime;
					}

					foreach (SamplesInRange valid in validSamples)
					{
						// flattening is passed by ref and receives the score for this range; a NaN
						// score or an empty range writes nothing.
						fi.Process(valid, ref flattening);

                        if (!double.IsNaN(flattening) && valid.Count > 0)
                        {

							var startIndex = session.IndexToDate(valid.FirstIndex);
							var stopIndex = session.IndexToDate(valid.LastIndex);
							// The first scored breath fixes startTime, the origin of the output
							// grid for the rest of the session.
							if (startTime == DateTime.MinValue)
							{
								startTime = startIndex;
							}

							TimeSpan startSpan = startIndex - startTime;
							TimeSpan stopSpan = stopIndex - startTime;

							// Breath bounds are rounded onto the output grid relative to
							// startTime. For example, a breath from startTime+2.0 s to +3.4 s at 5
							// Hz gives startSecond 10, breathStop 17 and breathDuration 7 samples.
							var startSecond = (long)Math.Round(startSpan.TotalSeconds * SamplingRate);
							var breathStop = (long)Math.Round(stopSpan.TotalSeconds * SamplingRate);
							var breathDuration = breathStop - startSecond;
							DateTime breathStart = startTime.AddSeconds(startSecond / SamplingRate);
							DateTime breathEnd = startTime.AddSeconds(breathStop / SamplingRate);


							if (previousBreathStart != DateTime.MinValue)
							{
								// When breaths are under 15 s apart, the samples between the
								// previous end and this start are written with the previous level.
								// For example, an end at grid 17 and a start at 25 give 8 filler
								// samples.
								if ((startIndex - previousBreathStart).TotalSeconds < 15)
								{
									TimeSpan prevBreathSpan = previousBreathStart - startTime;
                                    var prevStopToNextBreath = (long)Math.Round(prevBreathSpan.TotalSeconds * SamplingRate);
                                    long sampleDistanceToBreath = startSecond - prevStopToNextBreath;

									// fill gap
									if (sampleDistanceToBreath > 0)
									{
										WriteBaseValue(previousAverage, previousBreathStart, sampleDistanceToBreath);
									}
								}
								else
								{
									// After a pause of 15 s or more, 3 s of the old level (15
									// samples at 5 Hz) are written after the last breath.
									// Averaging then starts afresh, so the next level is not
									// clamped against the old one.
									WriteBaseValue(previousAverage, previousBreathStart, (long)(3 * SamplingRate));  // write 3 seconds of base value

									// started again, flush buffer and previous average
									buffer = new BraneRix.SignalProcessing.CircularBuffer<double>(_averagingCount);
									previousAverage = double.NaN;
								}
							}

							buffer.Add(flattening);
							double avg = BraneRix.SignalProcessing.Maths.Mean(buffer.ToBuffer());

							// if we have an average value, compare value to avoid jump -> correct if jump too large
							if (!double.IsNaN(previousAverage))
							{
								var diff = previousAverage - avg;
								// Clamp example: with a previous level of 0.5 and a new mean of
								// 0.8, diff is -0.3, which exceeds 0.1, so avg becomes 0.5 + 0.1 =
								// 0.6. A mean of 0.45 (diff 0.05) is kept as it is.
								if (Math.Abs(diff) > _baseLineJumpAvoidanceThreshold)
								{
									avg = previousAverage - Math.Sign(diff) * _baseLineJumpAvoidanceThreshold;		// correct by adding/subtracting difference
								}
							}

							// Each breath is written as a flat run of its level across its own
							// duration.
							WriteBaseValue(avg, breathStart, breathDuration);

							previousBreathStart = breathEnd;
							previousAverage = avg;
						}
                    }

               
                    validSamples.Clear();
                   
                }
                else
                {
                    if (Cancel)
                        return;

                    // With no new samples, an online session is polled again after 300 ms; an
                    // offline session means all data has been read, and processing ends.
                    if (SessionOnline(session))
                    {
                        System.Threading.Thread.Sleep(300);
                        if (Cancel)
                            return;
                    }
                    else break;
                }

            }

        }

		/// <summary>
		/// Writes breathDuration copies of avg starting at breathStart; a duration of zero writes
		/// an empty block.
		/// </summary>
		private void WriteBaseValue(double avg, DateTime breathStart, long breathDuration)
		{
			double[] averages = new double[breathDuration];
			for (int i = 0; i < averages.Length; i++)
			{
				averages[i] = avg;	// write average value to base line
			}

			WriteSamples(breathStart, averages);
		}

        void SamplesInRangeFoundHandler(object sender, SamplesInRangeEventArgs e)
        {
			// Keeps only ranges whose highest value lies above both the first and last values,
			// that is, ranges with a peak inside them.
			if (e.Value.FirstValue < e.Value.HighestValue 
				&& e.Value.LastValue < e.Value.HighestValue)
			{
                validSamples.Add(e.Value);
			}
        }



    }
}
