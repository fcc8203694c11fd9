/*
 * Derives a respiration rate at one sample per second from a filtered belt signal. ProcessSession
 * walks the session in chunks of up to 600 s, clipped to the source's data periods. ProcessPeriod
 * feeds each period's samples into a BlockLine, and every ready block shifts a 20 s window. The
 * mean spacing of that window's local extrema gives a rate, and the last three rates are averaged
 * before one sample is written. InitializeBuffers must run before ProcessPeriod, and writeTime
 * carries over across periods and polls.
 */
using System;
using System.Threading;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;

namespace BraneRix.PSGDerivedSignals
{
	public class RespRate2Signal : CachedFileDerivedSignal, ISignalsProvider
	{
		private string label;

		private SignalType signalType;

		private ISignal source;

		private BlockLine blockLine;

		private CircularBuffer<double> blockWindow;

		private CircularBuffer<double> rateHistory;

		private SampleDropper sampleDropper;

		private DateTime writeTime;

		private int minimumInterval;

		public RespRate2Signal()
		{
			signalType = SignalType.Parse(StringResolver.ResolveString(-848571410));
			label = Strings.RespRate;
			SetSourceType(SourceType.Derived);
		}

		public override string GetSignalID()
		{
			return StringResolver.ResolveString(-848571426);
		}

		protected override void PopulateProperties(PropertyBag properties)
		{
		}

		protected override void ApplyProperties(PropertyBag properties)
		{
		}

		public override SignalType Type
		{
			get
			{
				return signalType;
			}
			set
			{
				signalType = value;
			}
		}

		public override string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}

		public override string Name
		{
			get
			{
				return Strings.RespRate;
			}
		}

		public override string Units
		{
			get
			{
				return Strings.Unit_RespirationPerMinute;
			}
		}

		public override double PhysicalMaximum => 1000.0;

		public override double PhysicalMinimum => -1000.0;

		/// <summary>
		/// Prefers RIPSum and falls back to ThoraxBeltAC; the chosen signal is wrapped in
		/// SignalDisplayFilter with 0.1 and 1.0, stored as source and registered with Add. Returns
		/// false when a signal of this type already exists or neither input is present.
		/// </summary>
		public bool SetSignals(ISignals signals)
		{
			if (signals != null)
			{
				if (HasExistingSignal(signals))
				{
					return false;
				}
				ISignal iSignal = signals[SignalTypes.RIPSum];
				if (iSignal == null)
				{
					iSignal = signals[SignalTypes.ThoraxBeltAC];
				}
				if (iSignal != null)
				{
					ISignal iSignal2 = iSignal;
					iSignal2 = new SignalDisplayFilter(iSignal2, 0.1, 1.0, false, false, false, false);
					source = iSignal2;
					Add(iSignal2);
					return true;
				}
			}
			return false;
		}

		private bool HasExistingSignal(ISignals signals)
		{
			return signals[signalType] != null;
		}

		protected override bool OnInitialize()
		{
			SetSourceType(SourceType.Derived);
			SetSamplingRate(1.0);
			return true;
		}

		/// <summary>
		/// Sizes are in source samples: at 25 Hz the block is 25 samples, the window 500, and
		/// minimumInterval is (int)7.5 = 7.
		/// </summary>
		private void InitializeBuffers()
		{
			blockLine = new BlockLine((int)Math.Round(source.SamplingRate));
			blockWindow = new CircularBuffer<double>((int)Math.Round(20.0 * source.SamplingRate));
			sampleDropper = new SampleDropper((int)Math.Round(10.0 * source.SamplingRate));
			rateHistory = new CircularBuffer<double>(3);
			minimumInterval = (int)(0.3 * source.SamplingRate);
		}

		protected override void ProcessSession(ISession session)
		{
			Period period;
			DateTime from = session.StartTime;
			// Output time starts 11 s before the session start and advances exactly 1 s per block,
			// independent of each period's From.
			writeTime = from.AddSeconds(-11.0);
			bool sessionOnline = true;
			InitializeBuffers();
			while (sessionOnline)
			{
				if (base.Cancel)
				{
					return;
				}
				while (from < session.StopTime)
				{
					if (base.Cancel)
					{
						return;
					}
					period = new Period(from, session.StopTime);
					// Reads at most 600 s at a time; a remaining span of 600 s or less is processed
					// whole.
					if (period.Duration.TotalSeconds > 600.0)
					{
						period.Duration = TimeSpan.FromSeconds(600.0);
					}
					if (!period.IsEmpty)
					{
						// Only the parts of the chunk covered by source data, widened by 100 s,
						// are processed; with none, the inner loop ends and the session is polled
						// again or finished.
						Periods dataPeriods = Sources[0].ToExtendedPeriods(TimeSpan.FromSeconds(100.0)) & period;
						if (dataPeriods.Count == 0)
						{
							break;
						}
						foreach (Period item in dataPeriods)
						{
							if (base.Cancel)
							{
								return;
							}
							ProcessPeriod(item);
						}
						// Moving to the end of the enclosing data period keeps processed samples
						// from being read again.
						from = dataPeriods.Enclosing.To;
					}
					if (base.Cancel)
					{
						return;
					}
				}
				if (SessionOnline(session))
				{
					Thread.Sleep(1000);
					if (base.Cancel)
					{
						return;
					}
				}
				else
				{
					sessionOnline = false;
				}
			}
		}

		private void ProcessPeriod(Period period)
		{
			DateTime from;
			int intervalCount;
			int i;
			ISession sourceSession;
			int interval;
			double rate;
			long firstIndex;
			long lastIndex;
			int meanInterval;
			double[] values;
			double[] window;
			from = period.From;
			// A period outside every source session is skipped without writing.
			sourceSession = source.Sessions.FromTime(from);
			if (sourceSession != null)
			{
				firstIndex = sourceSession.DateToIndex(period.From);
				lastIndex = sourceSession.DateToIndex(period.To);
				values = sourceSession.ReadSamples(firstIndex, lastIndex - firstIndex, ReadOptions.Filtered);
				blockLine.AddData(values);
				int[] indexes = default(int[]);
				int[] signs = default(int[]);
				double[] extrema = default(double[]);
				while (blockLine.IsBlockReady)
				{
					blockWindow.AddRange(blockLine.GetBlock());
					window = blockWindow.ToLinearArray();
					// indexes is taken as the local maxima indices; their average spacing in
					// samples sets the rate.
					Maths.Locals(window, ref indexes, ref signs, ref extrema);
					meanInterval = 0;
					// Only gaps larger than minimumInterval count, and the sum is divided with
					// integer arithmetic: gaps of 48, 51 and 5 with minimumInterval 7 give
					// (48+51)/2 = 49.
					if (indexes.Length > 1)
					{
						intervalCount = 0;
						for (i = 0; i < indexes.Length - 1; i++)
						{
							interval = indexes[i + 1] - indexes[i];
							if (interval > minimumInterval)
							{
								meanInterval += interval;
								intervalCount++;
							}
						}
						if (intervalCount > 0)
						{
							meanInterval /= intervalCount;
						}
					}
					rate = 0.0;
					// Fewer than two extrema, or no qualifying gap, leaves the rate at 0; at 25 Hz
					// a mean interval of 50 samples gives 30 × 25 / 50 = 15.
					if (meanInterval > 0)
					{
						rate = 30.0 * source.SamplingRate / meanInterval;
					}
					rateHistory.Add(rate);
					values = rateHistory.ToBuffer();
					// Until three rates are held the raw rate is written, afterwards the mean of
					// the last three: 14, 15 and 16 give 15.
					if (values.Length == 3)
					{
						rate = Maths.Mean(values);
					}
					WriteSample(writeTime, rate);
					writeTime = writeTime.AddSeconds(1.0);
				}
			}
		}
	}
}
