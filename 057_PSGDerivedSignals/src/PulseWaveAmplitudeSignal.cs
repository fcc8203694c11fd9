/*
 * Produces a pulse-wave amplitude signal from one pleth input by scanning its samples with a
 * PlethLocator, handling each detection in a per-run context. SetSignals picks and registers the
 * input, and OnInitialize requires exactly one source. ProcessSession streams the input in chunks,
 * waits while a live session has no new data, and stops once the session is offline or
 * cancellation is requested.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary.SignalProcessors;
using BraneRix.PSGDerivedSignals;
using BraneRix.SignalProcessing;
using System;
using System.Threading;

internal sealed partial class PulseWaveAmplitudeSignal : CachedFileDerivedSignal, ISignalsProvider
{
	private ISignal plethSignal;

	private SignalType signalType;

	private string label;

	public PulseWaveAmplitudeSignal()
	{
		signalType = SignalTypes.PlethAmplitude;
		label = StringResolver.ResolveString(-848571213);
	}

	/// <summary>
	/// There are no configurable properties, so nothing is written or read.
	/// </summary>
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

	public override string Units
	{
		get
		{
			return LocalizedStrings.LocalizedText03();
		}
	}

	public override double PhysicalMaximum
	{
		get
		{
			return 65534;
		}
	}

	public override double PhysicalMinimum
	{
		get
		{
			return -65534;
		}
	}

	public override string GetSignalID()
	{
		return new PWASignalPlugin().ID;
	}

	public bool SetSignals(ISignals signals)
	{
		if (signals != null)
		{
			// The first pleth type is preferred; the second is used only when the first is absent.
			plethSignal = signals[SignalTypes.Pleth] ?? signals[SignalTypes.Pleth2];
			if (plethSignal == null)
			{
				return false;
			}

			base.Add(plethSignal);
			return true;
		}
		return false;
	}

	protected override bool OnInitialize()
	{
		if (base.Sources.Length != 1)
		{
			return false;
		}

		base.SetSourceType(SourceType.Signal);

		return true;
	}

	protected override void ProcessSession(ISession session)
	{
		ProcessingContext context = new ProcessingContext();
		context.session = session;
		context.owner = this;
		int position = 0;
		double[] samples;
		bool running = true;
		context.isFirst = true;
		// Timing and window settings scale with the input rate. At 100 Hz the sample period is
		// 0.01 s, delaySamples is 30 and each locator width is 7 samples.
		context.samplePeriod = 1 / context.session.SamplingRate;
		context.previousTime = 0;
		context.index = 0L;
		context.delaySamples = (long)(0.3 * context.session.SamplingRate);
		context.peakWindow = new CircularArray<double>(3);
		context.troughWindow = new CircularArray<double>(4);
		PlethLocator locator = new PlethLocator(0.5, 0, (int)(0.07 * context.session.SamplingRate), (int)(0.07 * context.session.SamplingRate), 0.3, 10000, false);
		context.threshold = 30000;
		// Detections arrive through this event at the context, which holds the state the handler
		// works on.
		locator.PlethFound += new EventHandler<PlethLocator.PlethLocatorEventArgs>(context.OnPlethFound);

		while (running)
		{
			if (base.Cancel)
			{
				return;
			}

			// Each pass reads at most 10000 samples from the current position. An empty read means
			// no more data for now.
			long remaining = context.session.NumberOfSamples - position;
			samples = context.session.ReadSamples((long)position, System.Math.Min(remaining, 10000L), ReadOptions.Default);
			if (samples.Length > 0)
			{
				locator.Process(samples);

				position += samples.Length;

				if (base.Cancel)
				{
					return;
				}
			}

			else
			{
				if (base.Cancel)
				{
					return;
				}

				// A live session is polled again after 300 ms; an offline one ends processing.
				if (base.SessionOnline(context.session))
				{
					Thread.Sleep(300);
					if (base.Cancel)
					{
						return;
					}
				}

				else
				{
					running = false;
				}
			}
		}
	}

	private sealed partial class ProcessingContext
	{
		public bool isFirst;

		public double samplePeriod;

		public double previousTime;

		public long index;

		public long delaySamples;

		/// <summary>
		/// Circular buffers with three and four slots, created fresh for each run.
		/// </summary>
		public CircularArray<double> peakWindow;

		public CircularArray<double> troughWindow;

		public double threshold;

		public PulseWaveAmplitudeSignal owner;

		public ISession session;
	}
}
