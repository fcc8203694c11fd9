/*
 * Derives a respiration-rate signal from the RIP sum signal. SetSignals binds the RIP sum input
 * and builds a breath locator sized to its sampling rate. ProcessSession then walks the session
 * period, and while the session stays online it polls once a second for more data. Each chunk of
 * RIP samples goes through the breath locator. Every breath that IncludeBreath accepts is written
 * as a constant breaths-per-minute value from its start index to its end index, so the output is a
 * step signal. SetSignals has to succeed before ProcessSession runs, because the breath locator
 * and the RIP input are only assigned there.
 */
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using System.Threading;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public partial class RespRateSignal : CachedFileDerivedSignal, ISignalsProvider
	{
		private BreathRipLocator breathFinder;

		private ISignal ripSignal;

		public RespRateSignal()
		{
			OnInitialize();
		}

		public override string GetSignalID()
		{
			return SignalTypes.RESPIRATIONRATE.PluginId;
		}

		/// <summary>
		/// Returns false and binds nothing when signals is null, when the set already contains a
		/// respiration-rate signal, or when there is no RIP sum signal.
		/// </summary>
		public bool SetSignals(ISignals signals)
		{
			if (signals == null)
			{
				return false;
			}
			if (hasRespRate(signals))
			{
				return false;
			}
			ISignal signal = signals[SignalTypes.RIPSum];
			if (signal == null)
			{
				return false;
			}
			ripSignal = signal;
			Add(signal);
			breathFinder = new BreathRipLocator(signal.Info.SamplingRate);
			return true;
		}

		private bool hasRespRate(ISignals signals)
		{
			return signals[SignalType.Parse(SignalTypes.RESPIRATIONRATE.PluginId)] != null;
		}

		protected override bool OnInitialize()
		{
			SetSourceType(SourceType.Computed);
			base.Info.Type = SignalType.Parse(SignalTypes.RESPIRATIONRATE.PluginId);
			base.Info.Label = Lorvitor.CommonStrings.Strings.Label_Resp_Rate;
			base.Info.Unit = Lorvitor.CommonStrings.Strings.Unit_RespirationPerMinute;
			base.Info.Scale = 1.0;
			base.Info.Scale = 1000.0 / base.Info.PhysicalMaximum;
			return true;
		}

		private void reset()
		{
			breathFinder.Initialize(0);
		}

		protected override void ProcessSession(ISession session)
		{
			DateTime utc = session.StartTime;
			bool keepPolling = true;
			reset();
			while (keepPolling)
			{
				if (base.Cancel)
				{
					break;
				}
				// This loop consumes everything up to the current stop time, with period.To
				// advancing utc. A cancel here returns at once.
				while (utc < session.StopTime)
				{
					if (base.Cancel)
					{
						return;
					}
					Period period = new Period(utc, session.StopTime);
					if (!period.IsEmpty)
					{
						work(period, session);
					}
					utc = period.To;
				}
				// An online session can still grow, so the outer loop sleeps a second and reads
				// StopTime again. An offline session ends after one pass.
				if (base.SessionOnline(session))
				{
					Thread.Sleep(1000);
					if (base.Cancel)
					{
						break;
					}
				}
				else
				{
					keepPolling = false;
				}
			}
		}

		private void work(Period update, ISession activeSession)
		{
			DateTime from = update.From;
			ISession session = ripSignal.Sessions.FromTime(from);
			if (session == null)
			{
				return;
			}
			long index = session.DateToIndex(update.From);
			long stopIndex = session.DateToIndex(update.To);
			double[] data = session.ReadSamples(0L, session.NumberOfSamples);
			data = session.ReadSamples(index, stopIndex - index);
			breathFinder.Process(data);
			foreach (BreathRipLocator.Breath item in from breath in breathFinder.GetSessionBreaths(index, stopIndex)
				where IncludeBreath(breath)
				select breath)
			{
				if (!base.Cancel)
				{
					double totalMinutes = session.IndexToDate(item.EndIndex).Subtract(session.IndexToDate(item.StartIndex)).TotalMinutes;
					if (totalMinutes == 0.0)
					{
						continue;
					}
					// The rate is one breath per breath duration. A breath lasting 4 seconds gives
					// 1 / (4 / 60) = 15 breaths per minute, repeated for each of its samples.
					double breathsPerMinute = 1.0 / totalMinutes;
					double[] rates = new double[item.EndIndex - item.StartIndex];
					for (int i = 0; i < rates.Length; i++)
					{
						rates[i] = breathsPerMinute;
					}
					WriteSamplesIfNoneOverlapActive(session.IndexToDate(item.StartIndex), rates, activeSession);
				}
				else
				{
					return;
				}
			}
		}
	}
}
