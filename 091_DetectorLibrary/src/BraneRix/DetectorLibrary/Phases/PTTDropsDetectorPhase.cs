/*
 * Detects drops in pulse transit time by comparing, for each sample, two means. The first is the
 * mean of the most recent movingAverageDuration seconds of PTT. The second is the mean of a
 * 20-second buffer filled from a SampleDropper. The difference is fed to a threshold locator, and
 * stretches where it stays at or below minus the minimum drop are scored as PTTDrop markers. The
 * difference array has one entry per sample read, so the locator's indices can be passed straight
 * to PositionToTime.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;

namespace BraneRix.DetectorLibrary.Phases
{
	public class PTTDropsDetectorPhase : SignalAnalysisPhase
	{
		private double m_minimumPTTDrop;
		private readonly double movingAverageDuration;
		private readonly double minimumArousalDuration;
		private SampleDropper sampleDropper;
		private CircularBuffer<double> sampleBuffer;
		private CircularBuffer<double> averageLongBuffer;
		private StaticThresholdLocator pttLocator;

		public PTTDropsDetectorPhase(double minimumPTTDrop, double movingAverageDuration, double minimumArousalDuration) {
			this.movingAverageDuration = movingAverageDuration;
			this.minimumArousalDuration = minimumArousalDuration;
			// Scaled by 0.001, so a drop of 20 becomes a threshold of -0.02 in the signal's own
			// values.
			m_minimumPTTDrop = minimumPTTDrop * 0.001;
		}

		public override bool Initialize()
		{
			if (!Streams.Contains(SignalTypes.PTT)) { return false; }

			Streams.Open(SignalTypes.PTT);

			double samplingRate = Streams[SignalTypes.PTT].SamplingRate;
			// Window sizes are rounded up: at 10 Hz a 60 s average gives 600 samples, and the 20 s
			// buffer holds 200 entries.
			int longdropperLength = (int)Math.Ceiling(this.movingAverageDuration * samplingRate);
			int shortdropperLength = (int)Math.Ceiling(20.0 * samplingRate);

			sampleDropper = new SampleDropper(longdropperLength);
			sampleBuffer = new CircularBuffer<double>(shortdropperLength);
			averageLongBuffer = new CircularBuffer<double>(longdropperLength);

			// Duration limits in samples: with a 3 s arousal at 10 Hz they are 30, 150 and 15.
			pttLocator = new StaticThresholdLocator(-m_minimumPTTDrop, ThresholdOperator.LessOrEqual, (int)(minimumArousalDuration * samplingRate),
				(int)(minimumArousalDuration * samplingRate * 5.0), (int)(minimumArousalDuration * samplingRate * 0.5));
			pttLocator.PeriodFound += HandlePeriodFound;

			ConnectSessionEvents();

			return true;
		}

		private void HandlePeriodFound(object sender, EventArgs<IndexRange> e)
		{
			DateTime firstPeriod = Streams[SignalTypes.PTT].PositionToTime(e.Data.FirstIndex);
			DateTime lastPeriod = Streams[SignalTypes.PTT].PositionToTime(e.Data.LastIndex);
			// The end is pushed one sample period later so the span covers the last sample fully.
			Marker m = new Marker(new Period(firstPeriod, lastPeriod.AddSeconds(1.0 / Streams[SignalTypes.PTT].SamplingRate)), FullTypes.PTT.PTTDrop, Streams[SignalTypes.PTT].Type);
			
			ScoreMarker(m);
		}

		public override bool Process()
		{
			double[] pttSamples = Streams[SignalTypes.PTT].Read();
			
			if (pttSamples.Length > 0)
			{
				double[] difference = new double[pttSamples.Length];
				double[] sample = new double[1];
				int i = 0;
				
				foreach (double pttSample in pttSamples)
				{
					averageLongBuffer.Add(pttSample);
					sample[0] = pttSample;
					sampleBuffer.AddRange(sampleDropper.Process(sample));

					// Until the buffer is full the difference is 0. With a positive minimum drop,
					// 0 never meets the negative threshold, so nothing is found during warm-up.
					if (!sampleBuffer.IsFull)
					{
						difference[i] = 0;
					}
					else
					{
						double movingAverageCurrent = Maths.Mean(averageLongBuffer.ToBuffer());
						double movingAverageLong = Maths.Mean(sampleBuffer.ToBuffer());
						difference[i] = movingAverageCurrent - movingAverageLong;
					}

					i++;
				}

				pttLocator.Process(difference);
			}
			return !Streams.IsAtEnd;
		}

		public override void Finalizing()
		{
		}

		public override Expression ScoredMarkers
		{
			get 
			{
				return FullTypes.PTT.PTTDrop;
			}
		}

		protected override void StartSession(object sender, StreamEventArgs args)
		{
			pttLocator.Initialize(args.Position);
		}

		protected override void EndSession(object sender, StreamEventArgs args)
		{
			pttLocator.Finalize(args.Position);
		}
	}
}
