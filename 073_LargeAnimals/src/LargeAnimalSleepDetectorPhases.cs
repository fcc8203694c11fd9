/*
 * Two analysis phases share one SleepRecording. PowerbandAnalysisPhase filters the EEG and EMG
 * streams and reads them one epoch at a time. For each epoch it stores EEG band powers plus EMG,
 * CO2 and TCO2 summaries in the recording, and leaves out a value when an enabled amplitude rule
 * rejects it. SleepScoringPhase takes two Process calls. The first gives all of the recording's
 * markers to a rules engine loaded with pattern rules. The second passes each marker to
 * ScoreMarker.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.LargeAnimals.Analysis;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Windowing;

// ----------------------------------------------------------------------------
internal sealed class SleepScoringPhase : AnalysisPhase {
	#region -=ooP=-
	// ====================================================================
	private LargeAnimalSleepDetectorSettings settings;
	private SleepRecording recording;

	/// <summary>
	/// Rules are added from the constructor, so the engine is fully loaded before the first Process
	/// call.
	/// </summary>
	private ScoringRulesEngine rulesEngine = new ScoringRulesEngine();

	// Scores the epochs' stages, as staged and merged before it.
	public override Expression ScoredMarkers
	{
		get
		{
			return FullTypes.Sleep.Wake | FullTypes.Sleep.ActiveWake | FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3
				| FullTypes.Sleep.REM | FullTypes.Sleep.Artifact | FullTypes.Sleep.Paradoxical | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2;
		}
	}
	/// <summary>
	/// Pass counter: 0 runs the rules engine, 1 scores each marker, and 2 means done; Progress and
	/// IsDone are both derived from it.
	/// </summary>
	private int iteration;

	// ====================================================================
	public SleepScoringPhase( LargeAnimalSleepDetectorSettings settings, SleepRecording recording ) {
		this.settings = settings;
		this.recording = recording;

		iteration = 0;

		AddScoringRules();
	}

	// --- AnalysisPhase ---
	public override PhaseDuration Duration {
		get { return PhaseDuration.MultipleLoop; }
	}

	public override bool Initialize() {
		if( settings == null )
			return false;

		return true;
	}

	public override bool Process() {
		// Each call runs one pass, so two calls finish the phase: the first returns true and the
		// second returns false.
		if( iteration == 0 )
			rulesEngine.ProcessMarkers( recording.GetMarkers() );
		else if( iteration == 1 )
			foreach( Marker marker in recording.GetMarkers() ) ProcessMarkers( marker );

		iteration++;
		return !IsDone;
	}

	private void ProcessMarkers( Marker marker ) {
		ScoreMarker( marker );
	}

	public override double Progress {
		// Gives 0, 0.5 and then 1.0 as the two passes complete.
		get { return (double)iteration / 2.0; }
	}

	public override bool IsDone {
		get { return iteration == 2; }
	}

	public override void Finalizing() {
	}
	// ====================================================================
	#endregion

	#region Rule definitions
	// ====================================================================

	private void AddScoringRules() {
		// Added before the pattern rules, so it is the engine's first rule.
		rulesEngine.AddRule( new ScoringRuleArtifactsToWake() );

		// Artifacts in an otherwise already identified sleep stage epoch keeps the epoch's previous scoring
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.N1, FullTypes.Sleep.Artifact, FullTypes.Sleep.N1 }, FullTypes.Sleep.Artifact, FullTypes.Sleep.N1 ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.N2, FullTypes.Sleep.Artifact, FullTypes.Sleep.N2 }, FullTypes.Sleep.Artifact, FullTypes.Sleep.N2 ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.N3, FullTypes.Sleep.Artifact, FullTypes.Sleep.N3 }, FullTypes.Sleep.Artifact, FullTypes.Sleep.N3 ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.REM, FullTypes.Sleep.Artifact, FullTypes.Sleep.REM }, FullTypes.Sleep.Artifact, FullTypes.Sleep.REM ) );
		// Longer artifacts too
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.N1, FullTypes.Sleep.Artifact, FullTypes.Sleep.Artifact, FullTypes.Sleep.N1 }, FullTypes.Sleep.Artifact, FullTypes.Sleep.N1 ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.N2, FullTypes.Sleep.Artifact, FullTypes.Sleep.Artifact, FullTypes.Sleep.N2 }, FullTypes.Sleep.Artifact, FullTypes.Sleep.N2 ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.N3, FullTypes.Sleep.Artifact, FullTypes.Sleep.Artifact, FullTypes.Sleep.N3 }, FullTypes.Sleep.Artifact, FullTypes.Sleep.N3 ) );

		
		// Isolated sleep epochs between active wake epochs are scored as active wake
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N1, FullTypes.Sleep.ActiveWake }, FullTypes.Sleep.N1, FullTypes.Sleep.ActiveWake ) );
		// Same shape as the artifact rules: the flanking ActiveWake epochs pick out the isolated
		// sleep epochs.
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N2, FullTypes.Sleep.ActiveWake }, FullTypes.Sleep.N2, FullTypes.Sleep.ActiveWake ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N3, FullTypes.Sleep.ActiveWake }, FullTypes.Sleep.N3, FullTypes.Sleep.ActiveWake ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N1, FullTypes.Sleep.N1, FullTypes.Sleep.ActiveWake }, FullTypes.Sleep.N1, FullTypes.Sleep.ActiveWake ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.ActiveWake }, FullTypes.Sleep.N2, FullTypes.Sleep.ActiveWake ) );
		rulesEngine.AddRule( new ScoringRulePattern( new MarkerType[] { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.N3, FullTypes.Sleep.N3, FullTypes.Sleep.ActiveWake }, FullTypes.Sleep.N3, FullTypes.Sleep.ActiveWake ) );
	}
	// ====================================================================
	#endregion
}

// ----------------------------------------------------------------------------
internal sealed class PowerbandAnalysisPhase : SignalAnalysisPhase {
	#region -=ooP=-
	// ====================================================================
	private SynchronousStreamReader reader;

	// Measures the power bands into the shared recording; scores nothing.
	public override Expression ScoredMarkers { get { return null; } }
	private LargeAnimalSleepDetectorSettings settings;
	private PeriodogramPowerbands pow;
	private SleepRecording recording;

	// ====================================================================
	public PowerbandAnalysisPhase( LargeAnimalSleepDetectorSettings settings, SleepRecording recording ) {
		this.settings = settings;
		this.recording = recording;
	}

	// --- AnalysisPhase ---
	public override PhaseDuration Duration {
		get { return PhaseDuration.Singular; }
	}

	public override bool Initialize() {
		if( settings == null )
			return false;

		// EEG is required, while EMG, CO2 and TCO2 are optional and only leave NaN in their epoch
		// values when absent.
		if( !Streams.Contains( Signals.ChannelEEG ) )
			return false;

		// Filtering happens before the reader is created, with cutoffs of 1.0 for EEG and 10.0 for
		// EMG.
		Streams[Signals.ChannelEEG].ApplyButterworthFilter( 1.0, null, false );
		if( Streams.Contains( Signals.ChannelEMG ) )
			Streams[Signals.ChannelEMG].ApplyButterworthFilter( 10.0, null, false );
		// With no Period, the reader gets the widest DateTime range, which sets no time limit.
		if( Period != null )
			reader = SynchronousStreamReader.CreateFromStreams( Streams, settings.EpochDuration, Period.From, Period.To );
		else
			reader = SynchronousStreamReader.CreateFromStreams( Streams, settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue );

		// The upper limit is half the EEG sampling rate; for 256 Hz that gives 128 Hz.
		pow = new PeriodogramPowerbands( 10, 0.5, Streams[Signals.ChannelEEG].SamplingRate / 2.0, WindowType.Hanning );
		// The four bands are contiguous: 0.5–4, 4–8, 8–12 and 12–16 Hz.
		PowerbandInfo p = new PowerbandInfo(); p.Low = 0.5; p.High = 4.0; p.Name = "delta";
		PowerbandInfo t = new PowerbandInfo(); t.Low = 4; t.High = 8.0; t.Name = "theta";
		PowerbandInfo spindle = new PowerbandInfo(); spindle.Low = 8; spindle.High = 12.0; spindle.Name = "spindle";
		PowerbandInfo sigma = new PowerbandInfo(); sigma.Low = 12; sigma.High = 16.0; sigma.Name = "sigma";
		pow.AddPowerBand( p );
		pow.AddPowerBand( t );
		pow.AddPowerBand( spindle );
		pow.AddPowerBand( sigma );

		// Epoch spacing and start come from the same settings and reader, so recording epochs line
		// up with the reader's epochs.
		recording.SetSampleInterval( settings.EpochDuration );
		recording.SetStartTime( reader.StartTime );

		return true;
	}

	public override bool Process() {
		DateTime time = reader.CurrentTime;
		Dictionary<string, double[]> scan = reader.ReadSamples();

		// skips the EEG powerbands of the epoch if one EEG value exceeds threshold
		double[] eeg_filtered = null;
		// With RuleOneEnabled, an epoch whose EEG absolute peak reaches settings.LowFrequency
		// keeps eeg_filtered null. For example, a threshold of 300 and a peak of 350 store no band
		// powers.
		if( scan.ContainsKey( Signals.ChannelEEG ) ) {
			DoubleVector eeg = (DoubleVector)scan[Signals.ChannelEEG];
			double m_eeg = Maths.Max( Maths.Abs( eeg ) );
			if( !settings.RuleOneEnabled || m_eeg < settings.LowFrequency ) {
				eeg_filtered = pow.Calculate( (double[])eeg );
			}
		}

		// NaN marks an EMG value that is missing or rejected by rule three.
		Double emg = Double.NaN;
		if( scan.ContainsKey( Signals.ChannelEMG ) ) {
			DoubleVector v = Maths.Abs( (DoubleVector)scan[Signals.ChannelEMG] );
			double m_emg = Maths.Max( v );
			if( !settings.RuleThreeEnabled || m_emg < settings.MidFrequency ) {
				// For 1000 samples, i1 = 200 and i2 = 700. Sorting first turns the slice into a
				// range of ranks, so the smallest magnitudes and the largest ones are left out of
				// the RMS.
				int i1 = (int)(0.2 * v.Length);
				int i2 = (int)(0.7 * v.Length);
				v.Sort();
				emg = Maths.RMS( v.SubVector( i1, i2 ) );
			}
		}

		// CO2 is the RMS over the whole epoch, rejected under rule two when its absolute peak
		// reaches settings.HighFrequency.
		Double co2 = Double.NaN;
		if( scan.ContainsKey( Signals.ChannelCO2 ) ) {
			double[] co2v = scan[Signals.ChannelCO2];
			double m_co2 = Maths.Max( Maths.Abs( (DoubleVector)co2v ) );
			if( !settings.RuleTwoEnabled || m_co2 < settings.HighFrequency ) {
				co2 = Maths.RMS( (DoubleVector)co2v );
			}
		}

		Double tco2 = Double.NaN;
		// TCO2 keeps its plain peak, with no rejection rule and no absolute value taken.
		if( scan.ContainsKey( Signals.ChannelTCO2 ) ) {
			double[] v = scan[Signals.ChannelTCO2];
			tco2 = Maths.Max( (DoubleVector)v );
		}

		// ReadIndex - 1 is used as the index of the epoch just read, since the read has already
		// moved the reader on.
		recording.AddEpoch( reader.ReadIndex - 1, eeg_filtered, emg, co2, tco2 );

		// Continues until the reader reports its end, which also drives IsDone.
		return !reader.IsAtEnd;
	}

	public override bool IsDone {
		get { return reader.IsAtEnd; }
	}

	public override void Finalizing() {
	}
	// ====================================================================
	#endregion
}
