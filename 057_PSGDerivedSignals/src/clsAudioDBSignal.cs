/*
 * Converts an audio volume input to decibels. AudioVolumeDbSignal registers the volume input and,
 * when building its session, checks the input's units to choose between two formulas.
 * DecibelSession then overwrites each sample in the array read from the source.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;
using System;

internal sealed class DecibelSession : MultipleInputSession
{
	private readonly ISession sourceSession;

	private bool isSoundPressure;

	public DecibelSession(ISession source, bool soundPressure) : base(new ISession[] { source })
	{
		sourceSession = source;
		isSoundPressure = soundPressure;
	}

	public override double[] ReadSamples(long start, long count, ReadOptions options)
	{
		double[] samples = sourceSession.ReadSamples(start, count, options);

		for (int index = 0; index < samples.Length; index++)
		{
			if (isSoundPressure)
			{
				// In sound-pressure mode the level is relative to 20 µPa. Inputs below 20 µPa are
				// clamped, so the floor is 0 dB. A sample of 0.2 gives 20*log10(10000) = 80 dB.
				samples[index] = 20 * Math.Log10(Math.Max(0.00002, samples[index]) / 0.00002);
			}
			else
			{
				// For other units the result is 20*log10 of the sample plus 144, clamped at 1E-07,
				// so the floor is 4 dB. A sample of 1 gives 144 dB.
				samples[index] = 20 * Math.Log10(Math.Max(1E-07, samples[index])) + 144;
			}
		}
		return samples;
	}
}

internal sealed class AudioVolumeDbSignal : MultipleInputSignal
{
	private ISignal volumeSignal;

	private SignalType signalType;

	private string label;

	public AudioVolumeDbSignal()
	{
		signalType = SignalTypes.AudioVolumeDB;
		label = BraneRix.CommonStrings.Strings.Label_AudioVolumeDB;
	}

	public override bool Initialize()
	{
		// Sessions are built only when at least one source is registered.
		if (base.Sources.Length < 1)
		{
			return false;
		}

		base.UpdateSessions();

		return OnInitialize();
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
			return BraneRix.CommonStrings.Strings.Unit_Decibel;
		}
	}

	public override string GetSignalID()
	{
		return new AudioDBSignalPlugin().ID;
	}

	protected override bool OnInitialize()
	{
		base.SetSourceType(SourceType.Signal);
		return true;
	}

	protected override bool OnSetSignals(ISignals signals)
	{
		if (signals != null)
		{
			ISignal volume = signals[SignalTypes.AudioVolume];

			if (volume != null)
			{
				volumeSignal = volume;
				base.Add(volume);

				return true;
			}
		}

		return false;
	}

	protected override ISession CreateSession(ISession[] sessions)
	{
		if (sessions.Length != 1)
		{
			return null;
		}

		// Sound-pressure mode is chosen only when the first source's units equal a fixed unit
		// string, ignoring case.
		bool soundPressure = string.Equals(StringResolver.ResolveString(-848570629), base.Sources[0].Units, StringComparison.OrdinalIgnoreCase);

		return new DecibelSession(sessions[0], soundPressure);
	}

	public override double PhysicalMaximum
	{
		get
		{
			return 1000;
		}
	}

	public override double PhysicalMinimum
	{
		get
		{
			return -1000;
		}
	}
}
