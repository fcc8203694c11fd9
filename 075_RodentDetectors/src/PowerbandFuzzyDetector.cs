using System;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.SignalProcessing.Spectral;

/// <summary>
/// Flags epochs whose band power ratio exceeds a reference level, with an optional
/// amplitude based artifact check before the spectral evaluation.
/// </summary>
internal sealed class PowerbandFuzzyDetector : ScoreCalculatorBase
{
	private double referenceAmplitude;
	private double lowBandEdge;
	private double highBandEdge;

	private FuzzyDecisionSet spectralSet;
	private DFTPowerbands powerbands;

	private bool artifactFlagged;
	private int stateMode;
	private double artifactTolerance = 0.001;
	private bool artifactFilterEnabled = true;

	public PowerbandFuzzyDetector(double sampleRate)
			: base(StringResolver.GetString(587975190))
	{
		spectralSet = new FuzzyDecisionSet();

		powerbands = new DFTPowerbands(sampleRate, BraneRix.SignalProcessing.Windowing.WindowType.Hanning, true);
	}

	/// <summary>
	/// Gets or sets the state mode that scales the reference level.
	/// </summary>
	public int StateMode
	{
		get { return this.stateMode; }
		set { stateMode = value; }
	}

	/// <summary>
	/// Gets or sets the reference amplitude.
	/// </summary>
	public double ReferenceAmplitude
	{
		get { return this.referenceAmplitude; }
		set { referenceAmplitude = value; }
	}

	/// <summary>
	/// Gets or sets the low band edge.
	/// </summary>
	public double LowBandEdge
	{
		get { return this.lowBandEdge; }
		set { lowBandEdge = value; }
	}

	/// <summary>
	/// Gets or sets the high band edge.
	/// </summary>
	public double HighBandEdge
	{
		get { return this.highBandEdge; }
		set { highBandEdge = value; }
	}

	/// <summary>
	/// Gets or sets the artifact tolerance.
	/// </summary>
	public double ArtifactTolerance
	{
		get { return this.artifactTolerance; }
		set { artifactTolerance = value; }
	}

	/// <summary>
	/// Gets or sets whether the artifact check runs.
	/// </summary>
	public bool ArtifactFilterEnabled
	{
		get { return this.artifactFilterEnabled; }
		set { artifactFilterEnabled = value; }
	}

	/// <summary>
	/// Gets whether the last epoch exceeded the reference level.
	/// </summary>
	public bool IsArtifactFlagged
	{
		get { return this.artifactFlagged; }
	}

	public override void Evaluate()
	{
		// The two decision entries come from the reference amplitude. For example, 2.0 gives
		// entries of 0.4 and 2.0.
		spectralSet.AddEntry(referenceAmplitude / 5.0);
		spectralSet.AddEntry(referenceAmplitude);

		PowerbandInfo info = new PowerbandInfo();
		info.Name = StringResolver.GetString(587975207);
		info.Low = lowBandEdge;
		info.High = highBandEdge;
		powerbands.AddPowerBand ( info );

		// We need the overall power to adjust for different brightness or contrast
		info = new PowerbandInfo();
		info.Name = StringResolver.GetString(587975227);
		info.Low = lowBandEdge;
		// The second band starts at the same low edge but ends at a fixed 20. Its power is used as
		// the divisor in the ratio taken in Evaluate(double[]).
		info.High = 20;
		powerbands.AddPowerBand ( info );
	}

	public override void Evaluate(double[] newData)
	{
		// Reset to false by default
		this.SetFlagged ( false );
		// Both flags are cleared before any check, so results never carry over from the previous
		// epoch.
		artifactFlagged = false;

		if(artifactFilterEnabled)
		{
			double min, max;
			bool beginningOfFile;

			ComputeStatistics(newData, artifactTolerance, out min, out max, out beginningOfFile);

			if(beginningOfFile || min > 0.2 || max > 0.05)
			{
				this.SetFlagged ( true );
			}
		}

		// The spectral step runs only when the amplitude check did not flag the epoch and there
		// are more than three samples.
		if(!IsFlagged() && newData != null && newData.Length > 3)
		{
			double[] mined = powerbands.Calculate(newData);

			// The ratio divides the first band's power by the second's, in the order the bands
			// were added in Evaluate().
			double[] convRatios = spectralSet.Calculate(mined[0]/mined[1]);

			double interestRatio = mined[0]/mined[1];

			double threshold = referenceAmplitude;
			// StateMode 1 raises the threshold by 20% and StateMode 2 lowers it by 10%; any other
			// value leaves it unchanged. With a reference of 2.0, these give 2.4 and 1.8.
			if(stateMode == 1)
			{
				threshold *= 1.2;
			}
			else if(stateMode == 2)
			{
				threshold *= 0.9;
			}

			if(interestRatio > threshold)
			{
				artifactFlagged = true;
			}

			//optional values
			if(convRatios != null && convRatios.Length == 2 )
			{
				// The first converted value fills three slots and the second fills the last slot.
				values = new double[]{convRatios[0], convRatios[0], convRatios[0], convRatios[1]};
			}
		}
	}
}
