using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing.Modeling;
using S1 = Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.SpectrumExport
{
	/// <summary>
	/// Specifies a set of settings that determines how to export
	/// spectra of signals over time.
	/// </summary>
	public class ExportParameters
	{
		ISignal[] signalArray;
		ProcessingMethod processing;
		TimeSpan epochDuration = TimeSpan.FromSeconds(10);
		WindowType windowType = WindowType.Hamming;
		int fftOrder = 10; // Only used for Periodogram method
		double overlap = 0.5; // Only used for Periodogram method
		int spectrumSize = 200; // Only used for AR Model
		int arOrder = 20; // Only used for AR Model
		string outputPath = String.Empty;
		int numberOfDecimals = 6;
		double minimumFrequency;
		double maximumFrequency = 30.0;
		bool showTimeStamp = true;
		bool showSleepStage = true;
		bool showSleepStageWNRR = false;
		bool exportPowerSpectrum = true;
		bool exportSubFrequency = false;
		bool excludeInvalidEpochs = true;
		bool excludeSignalArtifacts = true;
		bool applyWindowAttenuationCorrection = true;
		SIUnit.Scale scale;
		Periodogram periodogram;
		BurgModel burgModel;

		/// <summary>
		/// Initializes a new set of export parameters.
		/// </summary>
		public ExportParameters()
		{
			ExcludeInvalidEpochs = true;
			ExcludeSignalArtifacts = true;
			ApplyWindowAttenuationCorrection = true;
		}
	
		/// <summary>
		/// Gets or sets the output scale unit for amplitudes in the exported file.
		/// </summary>
		public SIUnit.Scale OutputScale
		{
			get { return this.scale; }
			set	{ this.scale = value; }
		}

		/// <summary>
		/// Gets or sets the duration of each analyzed epoch.
		/// </summary>
		public TimeSpan EpochDuration
		{
			get { return this.epochDuration; }
			set { this.epochDuration = value; }
		}

		/// <summary>
		/// Gets or sets the set of signals to be exported and analyzed.
		/// </summary>
		public ISignal[] Signals
		{
			get { return this.signalArray; }
			set { this.signalArray = value; }
		}

		/// <summary>
		/// Gets or sets the processing method to be used for analysis.
		/// </summary>
		public ProcessingMethod Processing
		{
			get { return this.processing; }
			set { this.processing = value; }
		}

		/// <summary>
		/// Gets or sets the window type to be applied prior to processing.
		/// </summary>
		public WindowType WindowType
		{
			get { return this.windowType; }
			set { this.windowType = value; }
		}

		/// <summary>
		/// Gets or sets the order of the FFT used during Welch's periodogram estimation.
		/// </summary>
		public int FFTOrder
		{
			get { return this.fftOrder; }
			set { this.fftOrder = value; }
		}

		/// <summary>
		/// Gets or sets the overlap factor used for Welch's periodogram estimation.
		/// </summary>
		public double Overlap
		{
			get { return this.overlap; }
			set { this.overlap = value; }
		}
	
		/// <summary>
		/// Gets or sets the order of the autoregressive model fitted to signal for spectrum estimation.
		/// </summary>
		public int AROrder
		{
			get { return this.arOrder; }
			set { this.arOrder = value; }
		}

		/// <summary>
		/// Gets or sets the spectrum size and number of points estimated during autoregressive spectrum estimation.
		/// </summary>
		public int SpectrumSize
		{
			get { return this.spectrumSize; }
			set { this.spectrumSize = value; }
		}

		/// <summary>
		/// Gets or sets the path (directory) where to output analyzed spectra in the file pointed to by exporter's FileName property.
		/// </summary>
		public string OutputPath
		{
			get { return this.outputPath; }
			set { this.outputPath = value; }
		}

		/// <summary>
		/// Gets or sets the number of decimals to be exported per value.
		/// </summary>
		public int NumberOfDecimals
		{
			get { return this.numberOfDecimals; }
			set { this.numberOfDecimals = value; }
		}

		/// <summary>
		/// Gets or sets whether to show sub-frequency range instead of full spectrum range
		/// using MinimumFrequency and MaximumFrequency as range.
		/// </summary>
		public bool ExportSubFrequency
		{
			get { return this.exportSubFrequency; }
			set { this.exportSubFrequency = value; }
		}

		/// <summary>
		/// Gets or sets the minimum frequency to be exported when ExportSubFrequency is set to True.
		/// </summary>
		public double MinimumFrequency
		{
			get { return this.minimumFrequency; }
			set { this.minimumFrequency = value; }
		}

		/// <summary>
		/// Gets or sets the maximum frequency to be exported when ExportSubFrequency is set to True.
		/// </summary>
		public double MaximumFrequency
		{
			get { return this.maximumFrequency; }
			set { this.maximumFrequency = value; }
		}

		/// <summary>
		/// Gets or sets whether to export timestamp value for each spectrum (i.e. one spectrum per exported line).
		/// </summary>
		public bool ShowTimeStamp
		{
			get { return this.showTimeStamp; }
			set { this.showTimeStamp = value; }
		}

		/// <summary>
		/// Gets or sets whether to export time synched sleep stage scoring for each spectrum (i.e. one spectrum per exported line).
		/// </summary>
		public bool ShowSleepStage
		{
			get { return this.showSleepStage; }
			set { this.showSleepStage = value; }
		}

		/// <summary>
		/// Gets or sets whether to export power spectrum data (true) or magnitude spectrum data (false).
		/// </summary>
		public bool ExportPowerSpectrum
		{
			get { return this.exportPowerSpectrum; }
			set { this.exportPowerSpectrum = value; }
		}

		/// <summary>
		/// Gets or sets whether to export sleep stages reduced to Wake, NonREM and REM labels (true) or their full classification (false).
		/// </summary>
		public bool ShowSleepStageWNRR
		{
			get { return this.showSleepStageWNRR; }
			set { this.showSleepStageWNRR = value; }
		}

		/// <summary>
		/// Gets or sets whether to exclude invalid epochs when exporting. It is recommended that you run this function with
		/// this property set to true, unless specifically intending to export all data, and later perform extraction of invalid
		/// epochs yourself.
		/// </summary>
		public bool ExcludeInvalidEpochs
		{
			get { return this.excludeInvalidEpochs; }
			set { this.excludeInvalidEpochs = value; }
		}

		/// <summary>
		/// Gets or sets whether to exclude epochs that overlaps signal artifacts of the given type.
		/// </summary>
		public bool ExcludeSignalArtifacts
		{
			get { return this.excludeSignalArtifacts; }
			set { this.excludeSignalArtifacts = value; }
		}

		/// <summary>
		/// Gets or sets whether to apply window attenuation factors for the given signal.
		/// </summary>
		public bool ApplyWindowAttenuationCorrection
		{
			get { return this.applyWindowAttenuationCorrection; }
			set { this.applyWindowAttenuationCorrection = value; }
		}

		/// <summary>
		/// Serializes the current spectrum export settings to XML.
		/// </summary>
		/// <returns>Current spectrum export settings serialized as XML.</returns>
		public string ToXml()
		{
			PropertyBag bag = new PropertyBag();

			// Keys here must stay identical to those read in FromXml; several differ from the
			// property names ("Path", "ShowSubFrequency", "Power", "ShowWNRR"), so renaming a
			// property must not rename its key or saved settings stop loading.
			bag["EpochDuration:Ticks"] = this.epochDuration.Ticks;
			bag["Processing"] = this.processing.ToString();
			bag["WindowType"] = this.windowType.ToString();
			bag["FFTOrder"] = this.fftOrder;
			bag["Overlap"] = this.overlap;
			bag["AROrder"] = this.arOrder;
			bag["SpectrumSize"] = this.spectrumSize;
			bag["Path"] = this.outputPath;
			bag["NumberOfDecimals"] = this.numberOfDecimals;
			bag["MinimumFrequency"] = this.minimumFrequency;
			bag["MaximumFrequency"] = this.maximumFrequency;
			bag["ShowSubFrequency"] = this.exportSubFrequency;
			bag["ShowTimeStamp"] = this.showTimeStamp;
			bag["ShowSleepStage"] = this.showSleepStage;
			bag["Power"] = this.exportPowerSpectrum;
			bag["ShowWNRR"] = this.showSleepStageWNRR;
			bag["Scale"] = this.scale.ToString();
			bag["ExcludeInvalidEpochs"] = this.ExcludeInvalidEpochs;
			bag["ExcludeSignalArtifacts"] = this.ExcludeSignalArtifacts;
			bag["ApplyWindowAttenuationCorrection"] = this.ApplyWindowAttenuationCorrection;
			
			return bag.ToXml();
		}

		/// <summary>
		/// Restores the current spectrum export settings from the specified XML string.
		/// </summary>
		/// <param name="xml">Spectrum export settings serialized as XML.</param>
		public void FromXml(string xml)
		{
			PropertyBag bag = new PropertyBag();

			bag.ReadXml(xml);

			// A key that is missing or stored with another type leaves the current value
			// untouched, so older or partial XML keeps the defaults. Enum names that no longer
			// exist make Enum.Parse throw.
			if (bag.ValueExists("EpochDuration:Ticks", typeof(System.Int64)))
			{
				this.epochDuration = TimeSpan.FromTicks((System.Int64)bag["EpochDuration:Ticks"]);
			}
			if (bag.ValueExists("Processing", typeof(System.String)))
			{
				this.processing = (ProcessingMethod)Enum.Parse(typeof(ProcessingMethod), (System.String)bag["Processing"]);
			}
			if (bag.ValueExists("WindowType", typeof(System.String)))
			{
				this.windowType = (WindowType)Enum.Parse(typeof(WindowType), (System.String)bag["WindowType"]);
			}
			if (bag.ValueExists("Scale", typeof(String)))
			{
				this.scale = (SIUnit.Scale)Enum.Parse(typeof(SIUnit.Scale), (String)bag["Scale"]);
			}
			if (bag.ValueExists("FFTOrder", typeof(System.Int32)))
			{
				this.fftOrder = (System.Int32)bag["FFTOrder"];
			}
			if (bag.ValueExists("Overlap", typeof(System.Double)))
			{
				this.overlap = (System.Double)bag["Overlap"];
			}
			if (bag.ValueExists("AROrder", typeof(System.Int32)))
			{
				this.arOrder = (System.Int32)bag["AROrder"];
			}
			if (bag.ValueExists("SpectrumSize", typeof(System.Int32)))
			{
				this.spectrumSize = (System.Int32)bag["SpectrumSize"];
			}
			if (bag.ValueExists("Path", typeof(System.String)))
			{
				this.outputPath = (System.String)bag["Path"];
			}
			if (bag.ValueExists("NumberOfDecimals", typeof(System.Int32)))
			{
				this.numberOfDecimals = (System.Int32)bag["NumberOfDecimals"];
			}
			if (bag.ValueExists("MinimumFrequency", typeof(System.Double)))
			{
				this.minimumFrequency = (System.Double)bag["MinimumFrequency"];
			}
			if (bag.ValueExists("MaximumFrequency", typeof(System.Double)))
			{
				this.maximumFrequency = (System.Double)bag["MaximumFrequency"];
			}
			if (bag.ValueExists("ShowSubFrequency", typeof(System.Boolean)))
			{
				this.exportSubFrequency = (System.Boolean)bag["ShowSubFrequency"];
			}
			if (bag.ValueExists("ShowWNRR", typeof(System.Boolean)))
			{
				this.showSleepStageWNRR = (System.Boolean)bag["ShowWNRR"];
			}
			if (bag.ValueExists("Power", typeof(System.Boolean)))
			{
				this.exportPowerSpectrum = (System.Boolean)bag["Power"];
			}
			if (bag.ValueExists("ShowTimeStamp", typeof(System.Boolean)))
			{
				this.showTimeStamp = (System.Boolean)bag["ShowTimeStamp"];
			}
			if (bag.ValueExists("ShowSleepStage", typeof(System.Boolean)))
			{
				this.showSleepStage = (System.Boolean)bag["ShowSleepStage"];
			}
			if (bag.ValueExists("ExcludeInvalidEpochs", typeof(Boolean)))
			{
				this.ExcludeInvalidEpochs = (Boolean)bag["ExcludeInvalidEpochs"];
			}
			if (bag.ValueExists("ExcludeSignalArtifacts", typeof(Boolean)))
			{
				this.ExcludeSignalArtifacts = (Boolean)bag["ExcludeSignalArtifacts"];
			}
			if (bag.ValueExists("ApplyWindowAttenuationCorrection", typeof(Boolean)))
			{
				this.ApplyWindowAttenuationCorrection = (Boolean)bag["ApplyWindowAttenuationCorrection"];
			}
		}

		/// <summary>
		/// Gets the frequency start index within spectrum.
		/// </summary>
		/// <param name="samplingRate">Sampling rate per second of the targetted signal.</param>
		/// <returns>The frequency start index of the spectrum according to current export settings.</returns>
		public int GetFrequencyStartIndex(double samplingRate)
		{
			double nyq = samplingRate / 2.0D;
			double binWidth = GetFrequencyBinWidth(samplingRate);

			if (this.exportSubFrequency)
				return (int)(Math.Max(0, Math.Min(minimumFrequency, nyq))/binWidth);

			return 0;
		}

		/// <summary>
		/// Gets the frequency stop index within spectrum.
		/// </summary>
		/// <param name="samplingRate">Sampling rate per second of the targetted signal.</param>
		/// <returns>The frequency stop index of the spectrum according to current export settings.</returns>
		public int GetFrequencyStopIndex(double samplingRate)
		{
			double nyq = samplingRate / 2.0D;
			double binWidth = GetFrequencyBinWidth(samplingRate);

			if (this.exportSubFrequency)
				return (int)Math.Ceiling(Math.Max(0, Math.Min(maximumFrequency, nyq))/binWidth);

			// Without a sub-range the stop index is the Nyquist bin, exclusive: 256 / (2 * 0.25) =
			// 512.
			return (int)Math.Ceiling(samplingRate / (2*binWidth));
		}

		internal double GetFrequencyBinWidth(double samplingRate)
		{
			switch (processing)
			{
				case ProcessingMethod.FFT:
					// FFT uses the largest power of two that fits in one epoch. At 256 Hz and 10 s
					// there are 2560 samples, log2 gives 11.32, floored to 11, so 2048 points and
					// a bin width of 0.125 Hz.
					int order = (int)Math.Floor(Math.Log(epochDuration.TotalSeconds * samplingRate) / Math.Log(2));
					return samplingRate / Math.Pow(2, order);
				case ProcessingMethod.DFT:
					// DFT uses every sample of the epoch: 2560 points at 256 Hz gives 0.1 Hz per
					// bin. A zero-length epoch divides by zero here.
					int nDFTPoints = (int)(epochDuration.TotalSeconds * samplingRate);	
					return samplingRate / nDFTPoints;
				case ProcessingMethod.Periodogram:
					// Periodogram bins depend only on FFTOrder, not on epoch length: order 10
					// gives 1024 points, so 0.25 Hz per bin at 256 Hz.
					int nFFTPoints = (int)Math.Pow(2, fftOrder);
					return samplingRate / nFFTPoints;
				case ProcessingMethod.ARSpectrum:
					// The AR spectrum is evaluated at SpectrumSize points spread over the whole
					// sampling rate, so 200 points at 256 Hz gives 1.28 Hz per bin.
					int nARModelPoints = this.spectrumSize;
					return samplingRate / nARModelPoints;
				default:
					return 1;
			}
		}

		internal string GetHeaderLabel(string suffix)
		{
			return SIUnit.Prefix(scale) + suffix + (this.exportPowerSpectrum ? "^2" : String.Empty);
		}

		internal double GetScaling()
		{
			return 1.0D / SIUnit.Scaling(scale);
		}

		internal string[] GetEpochSpectrum(ISignal signal, DateTime timeStamp)
		{
			// Currently not supporting more than one session, though could be among multi-section sessions in one file.
			ISession[] sessions = signal.Sessions.FromTimeRange(timeStamp, timeStamp + this.epochDuration);

			if (sessions.Length == 1)
			{
				long startIndex = sessions[0].DateToIndex(timeStamp);
				long stopIndex = sessions[0].DateToIndex(timeStamp + this.epochDuration);
				double[] epoch = sessions[0].ReadSamples(startIndex, stopIndex - startIndex, ReadOptions.StandardizeToMillivolts);
			
				// calculate spectrum based on current options.
				double[] spectrum = null;

				switch (processing)
				{
					case ProcessingMethod.FFT:
						spectrum = Calculate(epoch, sessions[0].SamplingRate);
						break;
					case ProcessingMethod.DFT:
						spectrum = CalculateDFT(epoch, sessions[0].SamplingRate);
						break;
					case ProcessingMethod.Periodogram:
						spectrum = CalculatePeriodogram(epoch, sessions[0].SamplingRate);
						break;
					case ProcessingMethod.ARSpectrum:
						spectrum = CalculateARSpectrum(epoch, sessions[0].SamplingRate);
						break;
				}

				// An empty spectrum also yields null, which is how a failed periodogram estimate
				// reaches the output.
				if (spectrum.Length > 0)
				{
					// Both indices are clamped to the spectrum length, because the index
					// computation and the estimator can disagree on the number of bins.
					int startIndex2 = Math.Max(0, Math.Min(this.GetFrequencyStartIndex(sessions[0].SamplingRate), spectrum.Length));
					int stopIndex2 = Math.Max(0, Math.Min(this.GetFrequencyStopIndex(sessions[0].SamplingRate), spectrum.Length));
					double scaling = this.exportPowerSpectrum ? this.GetScaling() * this.GetScaling() : this.GetScaling();
					string format = GetNumberOfDecimalsFormat();
					List<string> textSpectrum = new List<string>();

					for (int i = startIndex2; i < stopIndex2; i++)
					{
						// GetScaling is the reciprocal of the scale factor, so values read in
						// millivolts are converted to the chosen output unit here.
						double value = spectrum[i]*scaling;
						textSpectrum.Add(value.ToString(format));
					}

					return textSpectrum.ToArray();
				}
			}

			return null;
		}

		private string GetNumberOfDecimalsFormat()
		{
			return String.Format(Resources.ExportParameters_ExportFormatFormat, numberOfDecimals);
		}

		private double[] Calculate(double[] samples, double samplingRate)
		{
			if (samples.Length == 0)
				return samples;

			// Make sure we fit samples to a standard FFT size for signals
			int fftSize = FFT.FFTLength(samples.Length);
			DoubleVector gain = new DoubleVector(samples);
			gain = (DoubleVector)SignalWindow.ApplyWindow((Double[])gain.SubVector(0, fftSize), this.windowType);

			Spectrum spectrum = FFT.ForwardDirect((Double[])gain, Constants.Settings.NormalizeSpectrumCalculations, this.GetWindowAttenuationFactor());
			DoubleVector result = this.exportPowerSpectrum ? new DoubleVector(spectrum.Power) : new DoubleVector(spectrum.Magnitude);
			// Without library normalization the result is divided by the square root of the FFT
			// length; the DFT path does the same with the full sample count.
			return (Double[])(Constants.Settings.NormalizeSpectrumCalculations ? result : result / Math.Sqrt(fftSize));
		}

		private double GetWindowAttenuationFactor()
		{
			return (this.ApplyWindowAttenuationCorrection ? SignalWindow.GetScalingFactor(this.windowType) : 1.0D);
		}

		private double[] CalculateDFT(double[] samples, double samplingRate)
		{
			if (samples.Length == 0)
				return samples;

			samples = SignalProcessing.Windowing.SignalWindow.ApplyWindow(samples, this.windowType);
			Spectrum spectrum = DFT.ForwardDirect(samples, Constants.Settings.NormalizeSpectrumCalculations, this.GetWindowAttenuationFactor());
			DoubleVector result = this.exportPowerSpectrum ? new DoubleVector(spectrum.Power) : new DoubleVector(spectrum.Magnitude);
			return (Double[])(Constants.Settings.NormalizeSpectrumCalculations ? result : result / Math.Sqrt((double)samples.Length));
		}

		private double[] CalculatePeriodogram(double[] samples, double samplingRate)
		{
			// The periodogram is built once and cached, so FFTOrder, Overlap, WindowType and
			// attenuation settings changed after the first epoch no longer affect it.
			if (this.periodogram == null)
			{
				this.periodogram = new Periodogram(this.fftOrder, this.overlap, this.windowType, Constants.Settings.NormalizeSpectrumCalculations, this.ApplyWindowAttenuationCorrection);
			}

			if (samples.Length < this.periodogram.MinimumSampleSize)
				return new double[0];

			try
			{
				// Estimation errors are swallowed and reported as an empty array, so one bad epoch
				// does not stop the whole export.
				return this.periodogram.Calculate(samples, false);
			}
			catch
			{
			}

			return new double[0];
		}

		private double[] CalculateARSpectrum(double[] samples, double samplingRate)
		{
			if (samples.Length == 0)
				return samples;
	
			// Make sure we have an AR model, taking advantage of its estimation capabilities.
			// We use the Burg approach since that is believed to be one of the most accurate methods.
			if (this.burgModel == null)
			{
				this.burgModel = new BurgModel();
				this.burgModel.NumberOfPoles = this.arOrder;
			}

			// Create the parameters set representing the AR model for given signal
			ARMAParameters param = this.burgModel.Estimate(samples); 
			
			return SpectralUtilities.CalculateARSpectrum(param.Denumerator, param.PowerScale, this.spectrumSize, true);
		}

		/// <summary>
		/// Determines if file paths are validated as non-existing.
		/// </summary>
		/// <param name="workspace">The targeted workspace to validate data paths with.</param>
		/// <returns>True if no output file for the included signals already exists. Otherwise false.</returns>
		public bool DataPathsValid(IWorkspace workspace)
		{
			foreach (ISignal signal in this.signalArray)
			{
				string fileName = GetFileName(workspace, signal);

				if (File.Exists(fileName))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Gets a specific file name for a signal and workspace combination based on current
		/// filename and path policies. Will generate an incremental filename for path in question
		/// should such a filename already exist.
		/// </summary>
		/// <param name="workspace">Workspace to generate file name for</param>
		/// <param name="signal">Signal within workspace to generate file name for</param>
		/// <returns>Safe, non-existing filename for the specified signal within workspace.</returns>
		public string GetFileName(IWorkspace workspace, ISignal signal)
		{
			// An empty output path yields an empty file name, which the export loop treats as
			// "skip this signal".
			if (String.IsNullOrEmpty(this.OutputPath))
				return String.Empty;

			// File names follow subject ID, signal label and method, with characters invalid in
			// file names replaced by "_".
			string name = Utilities.GetValidFileName(workspace.Recording.Info.SubjectInfo.ID + "_" + signal.Info.Label + "_" + this.Processing.ToString(), "_");
			string path = Path.Combine(this.OutputPath, name + ".txt");

			// Increment filename until a non-existing one is found.
			for (int i = 1; File.Exists(path); i++)
				path = Path.Combine(this.OutputPath, name + "_" + i.ToString() + ".txt");

			return path;
		}

		internal string GetTextHeader()
		{
			// Header lines start with "%" so that readers of the data can recognise them as
			// comments.
			StringBuilder header = new StringBuilder("%Spectrum method: ");

			header.AppendLine(this.processing.ToString());
			header.Append("%Epoch duration: ");
			header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_EpochDurationFormat, this.EpochDuration.TotalSeconds));
			header.Append("%Window type: ");
			header.AppendLine(this.WindowType.ToString());

			if (this.ExportSubFrequency)
			{
				header.Append("%Minimum frequency (Hz): ");
				header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_FrequencyFormat, this.MinimumFrequency));
				header.Append("%Maximum frequency (Hz): ");
				header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_FrequencyFormat, this.MaximumFrequency));
			}

			// Only the method in use gets its specific parameters written; FFT and DFT add nothing
			// here.
			switch (this.processing)
			{
				case ProcessingMethod.Periodogram:
					header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_OverlapFormat, this.Overlap));
					header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_FftOrderFormat, this.FFTOrder, Math.Pow(2, this.FFTOrder)));
					break;
				case ProcessingMethod.ARSpectrum:
					header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_ArOrderFormat, this.AROrder));
					header.AppendLine(String.Format(Resources.ExportParameters_GetTextHeader_SpectrumSizeFormat, this.SpectrumSize));
					break;
			}

			return header.ToString();
		}
	}
}
