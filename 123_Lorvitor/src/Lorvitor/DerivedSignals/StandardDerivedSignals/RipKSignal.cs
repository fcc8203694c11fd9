/*
 * Computes a RipK value from the thorax and abdomen belt signals for each 30-second block and
 * writes it as a linear ramp between successive values. SetSignals binds the AC belt signals and
 * falls back to the buffered inductance signals. ProcessSession creates the output session and
 * fresh filters, then reads the inputs chunk by chunk. Each chunk is differentiated, cut into
 * 30-second blocks, and appended to 60-second circular buffers, which RipKCalculator evaluates.
 * While the session stays online it polls every second, and it stops once no input has arrived for
 * more than 5 seconds.
 */
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using Lorvitor.ComponentModel;
using System;
using System.Linq;
using System.Threading;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public class RipKSignal : CachedFileDerivedSignal, ISignalsProvider
	{
		private ISignal abdomenSignal;

		private ISignal thoraxSignal;

		/// <summary>
		/// Start time of the next block to write. It advances by each written block's duration.
		/// </summary>
		private DateTime recordingTime;

		private BlockLine abdomenBlockLine;

		private BlockLine thoraxBlockLine;

		private CircularBuffer<double> thorax;

		private CircularBuffer<double> abdomen;

		private Differentiator thoraxDifferentiator;

		private Differentiator abdomenDifferentiator;

		/// <summary>
		/// The RipK value that ended the previous block, where the next ramp starts. createFilters
		/// sets it to 1.0.
		/// </summary>
		private double lastPoint;

		private RipKCalculator ripKCalculator;

		public RipKSignal()
		{
			OnInitialize();
		}

		public override string GetSignalID()
		{
			return new RipKSignalPlugin().ID;
		}

		/// <summary>
		/// Returns false without adding inputs when signals is null, or when either belt signal is
		/// missing in both its AC and buffered forms.
		/// </summary>
		public bool SetSignals(ISignals signals)
		{
			if (signals != null)
			{
				thoraxSignal = (signals[SignalTypes.ThoraxBeltAC] ?? signals[SignalType.Parse(SignalTypes.THORAX_INDUCTANCE_BUFFERED.Text)]);
				abdomenSignal = (signals[SignalTypes.AbdomenBeltAC] ?? signals[SignalType.Parse(SignalTypes.ABDOMEN_INDUCTANCE_BUFFERED.Text)]);
				if (abdomenSignal == null || thoraxSignal == null)
				{
					return false;
				}
				Add(thoraxSignal);
				Add(abdomenSignal);
				return true;
			}
			return false;
		}

		protected override bool OnInitialize()
		{
			SetSourceType(SourceType.Computed);
			base.Info.Type = SignalTypes.K;
			base.Info.Label = "RipK";
			base.Info.Unit = string.Empty;
			base.Info.Scale = 1.0;
			base.Info.Scale = 10.0 / base.Info.PhysicalMaximum;
			base.Info.HideByDefault = true;
			if (base.Sources.Length != 2)
			{
				return false;
			}
			SetSamplingRate(Math.Round(base.Sources[0].Info.SamplingRate));
			return true;
		}

		/// <summary>
		/// Block lines hold 30 seconds and buffers hold 60 seconds of each input at that input's
		/// own rate, so 25 Hz gives 750 and 1500 samples.
		/// </summary>
		private void createFilters(double samplingRate)
		{
			thoraxBlockLine = new BlockLine((int)Math.Round(30.0 * thoraxSignal.Info.SamplingRate));
			abdomenBlockLine = new BlockLine((int)Math.Round(30.0 * abdomenSignal.Info.SamplingRate));
			thorax = new CircularBuffer<double>((int)Math.Round(60.0 * thoraxSignal.Info.SamplingRate));
			abdomen = new CircularBuffer<double>((int)Math.Round(60.0 * abdomenSignal.Info.SamplingRate));
			thoraxDifferentiator = new Differentiator();
			abdomenDifferentiator = new Differentiator();
			lastPoint = 1.0;
			ripKCalculator = new RipKCalculator(samplingRate);
		}

		protected override void ProcessSession(ISession session)
		{
			DateTime dateTime = session.StartTime;
			recordingTime = dateTime;
			bool keepPolling = true;
			Period update;
			DateTime lastDataTime = DeviceClock.Now;
			// Returns without work when the active output session already uses this source session
			// and its stop time plus one second lies beyond this session's stop time.
			if (ActiveSession != null && ActiveSession.HasSourceSession(session.Guid) && ActiveSession.StopTime.AddSeconds(1.0) > session.StopTime)
			{
				return;
			}
			CreateSession(session.StartTime, isPreview: false, session);
			createFilters(session.SamplingRate);
			while (keepPolling)
			{
				if (base.Cancel)
				{
					return;
				}
				while (dateTime < session.StopTime)
				{
					if (base.Cancel)
					{
						return;
					}
					update = new Period(dateTime, session.StopTime);
					if (update.Duration.TotalSeconds > 60.0)
					{
						update.Duration = TimeSpan.FromSeconds(600.0);
					}
					if (!update.IsEmpty)
					{
						// Clamps the chunk to the session's own span. An empty result, or a
						// session with no samples, ends the inner loop.
						Period period = new Period(session.StartTime, session.StopTime) & update;
						if (period.IsEmpty || session.NumberOfSamples == 0L)
						{
							break;
						}
						if (base.Cancel)
						{
							return;
						}
						// Only a chunk that delivered thorax samples refreshes lastDataTime, which
						// drives the 5-second idle stop below.
						if (work(period, session) > 0)
						{
							lastDataTime = DeviceClock.Now;
						}
						dateTime = period.To;
					}
					if (base.Cancel)
					{
						return;
					}
				}
				if (base.SessionOnline(session))
				{
					if ((DeviceClock.Now - lastDataTime).TotalSeconds > 5.0)
					{
						keepPolling = false;
					}
					Thread.Sleep(1000);
					if (base.Cancel)
					{
						return;
					}
				}
				else
				{
					keepPolling = false;
				}
			}
		}

		/// <summary>
		/// Returns the number of thorax slopes read, or 0 when either input has no session at the
		/// chunk start. Blocks are taken only while both block lines are ready, so thorax and
		/// abdomen blocks stay paired.
		/// </summary>
		private int work(Period update, ISession activeSession)
		{
			DoubleVector data;
			int i;
			DateTime from = update.From;
			ISession thoraxSession = thoraxSignal.Sessions.FromTime(from);
			ISession abdomenSession = abdomenSignal.Sessions.FromTime(from);
			int result = 0;
			if (thoraxSession != null && abdomenSession != null)
			{
				long index = thoraxSession.DateToIndex(update.From);
				double[] thoraxSlopes = thoraxDifferentiator.Process(thoraxSession.ReadSamples(index, thoraxSession.DateToIndex(update.To) - index, ReadOptions.ZeroFillInvalidData));
				long index2 = abdomenSession.DateToIndex(update.From);
				index = abdomenSession.DateToIndex(update.To);
				double[] abdomenSlopes = abdomenDifferentiator.Process(abdomenSession.ReadSamples(index2, index - index2, ReadOptions.ZeroFillInvalidData));
				thoraxBlockLine.AddData(thoraxSlopes);
				abdomenBlockLine.AddData(abdomenSlopes);
				result = thoraxSlopes.Length;
				while (thoraxBlockLine.IsBlockReady && abdomenBlockLine.IsBlockReady)
				{
					thorax.AddRange(thoraxBlockLine.GetBlock());
					abdomen.AddRange(abdomenBlockLine.GetBlock());
					double ripK = ripKCalculator.Process(abdomen.ToLinearArray(), thorax.ToLinearArray());
					// Builds a ramp of 30 seconds of samples from lastPoint toward ripK. With
					// lastPoint 1.0, ripK 1.6 and 600 samples, the step is 0.001 and the last
					// sample is 1.599.
					data = new DoubleVector((int)(30.0 * thoraxSession.SamplingRate), lastPoint);
					double step = (ripK - lastPoint) / (double)data.Length;
					lastPoint = ripK;
					for (i = 0; i < data.Length; i++)
					{
						data[i] = data[i] + (double)i * step;
					}
					WriteSamplesIfNoneOverlapActive(recordingTime, data, activeSession);
					// Advances by the ramp length divided by the output sampling rate, so the next
					// block starts where this one ends.
					recordingTime = recordingTime.AddSeconds((double)data.Length / base.Info.SamplingRate);
				}
			}
			return result;
		}
	}
}
