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
	/// <summary>
	/// Breaths per minute from the belt sum or, lacking it, the thorax belt, written once per
	/// second.
	/// </summary>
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
					// The 0.1–1 Hz band limit leaves only the breathing range for peak finding.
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
			// Output is one sample per second, one per source block of one second's samples.
			SetSamplingRate(1.0);
			return true;
		}

		private void InitializeBuffers()
		{
			// Blocks hold one second of source samples; the window spans 20 s. Peaks closer than
			// 0.3 s are ignored.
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
			// Output starts 11 s before the session start, shifting each rate back to roughly the
			// middle of its 20 s window.
			writeTime = from.AddSeconds(-11.0);
			bool flag = true;
			InitializeBuffers();
			while (flag)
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
						Periods val = Sources[0].ToExtendedPeriods(TimeSpan.FromSeconds(100.0)) & period;
						if (val.Count == 0)
						{
							// No data in the remaining span ends the inner loop; the outer loop
							// then waits if the session is still recording.
							break;
						}
						foreach (Period item in val)
						{
							if (base.Cancel)
							{
								return;
							}
							ProcessPeriod(item);
						}
						from = val.Enclosing.To;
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
					flag = false;
				}
			}
		}

		private void ProcessPeriod(Period period)
		{
			DateTime val;
			int num;
			int num2;
			ISession val2;
			int num3;
			double num4;
			long index;
			long index2;
			int num5;
			double[] array;
			double[] array2;
			val = period.From;
			val2 = source.Sessions.FromTime(val);
			if (val2 != null)
			{
				index = val2.DateToIndex(period.From);
				index2 = val2.DateToIndex(period.To);
				array = val2.ReadSamples(index, index2 - index, ReadOptions.Filtered);
				blockLine.AddData(array);
				int[] array3 = default(int[]);
				int[] array5 = default(int[]);
				double[] array4 = default(double[]);
				while (blockLine.IsBlockReady)
				{
					blockWindow.AddRange(blockLine.GetBlock());
					array2 = blockWindow.ToLinearArray();
					// array3 is taken as the local maxima indices; their average spacing in
					// samples sets the rate.
					Maths.Locals(array2, ref array3, ref array5, ref array4);
					num5 = 0;
					if (array3.Length > 1)
					{
						num = 0;
						for (num2 = 0; num2 < array3.Length - 1; num2++)
						{
							num3 = array3[num2 + 1] - array3[num2];
							if (num3 > minimumInterval)
							{
								num5 += num3;
								num++;
							}
						}
						if (num > 0)
						{
							num5 /= num;
						}
					}
					num4 = 0.0;
					if (num5 > 0)
					{
						// Rate is 30 × rate / spacing. E.g. 10 Hz with 40 samples between extrema
						// gives 30 × 10 / 40 = 7.5 per minute.
						num4 = 30.0 * source.SamplingRate / num5;
					}
					rateHistory.Add(num4);
					array = rateHistory.ToBuffer();
					// Values are smoothed over three seconds once three are collected; earlier
					// seconds are written raw.
					if (array.Length == 3)
					{
						num4 = Maths.Mean(array);
					}
					// A window with no usable spacing writes 0.
					WriteSample(writeTime, num4);
					writeTime = writeTime.AddSeconds(1.0);
				}
			}
		}
	}
}
