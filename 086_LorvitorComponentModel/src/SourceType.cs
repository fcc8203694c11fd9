namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Numbering starts at 1, so 0 has no named value. Parameters is 2 and Impedance is 9.
	/// </summary>
	public enum SourceType
	{
		Raw = 1,
		Parameters,
		Filter,
		Rereference,
		Transform,
		Epoch,
		Epoch3D,
		UniPolarRaw,
		Impedance,
		Derived, VideoMetaData, DerivedSignal = Derived, RawDevice = Raw, RawPlayback = Raw, TransformedSignal = Transform, BipolarRelative = Rereference, // names 008/020 use: derived signals; raw signals from a device or a played-back file; transforms; bipolar derivations
		Physical = 12, Artifical = 13, ExternalData = 14, // names 156's RecordingInformationEditor uses (the signals it lists: recorded, artificial, external data)
		Unknown = 0, // name 156's ExportSelectSignalsPage uses (a signal of no known source)
		ECG = 15, EMG = 16, // names 156's SleepHeadControl uses (signals it leaves off its impedance list)
		OnlineSingleSource = 17, Block, Sampled, Computed, // names 123's standard derived signals use
		AnySingleChannel, EpochBasedSpectral, FloatSingleChannel, IndependentBlock, Inverted, LiveSourceEpochs, LiveSourceProcessEntireRecord, Normal, Spectral, Spectrum, // names 043's custom derived signals use
		Waveform, DecompositionFilter, Custom, // names 041's signals use
		Marker, // name 142's MarkerSignalSelectionWizardPage uses (signals it leaves out of its list)
		NumericalSpectralAveragedDerived, CoherenceData, // names 047's signal grid uses (spectral signals it exports and reads per band)
	    Vector, Reduced, ScorerOutput, Parameter, ManualScored, Imported, Filtered, DerivedParameter, AutoScored, Acquired, // names 151's signal sheet uses
	    ParameterSignal, AcquiredAscii, AcquiredBdf, DervivedEvents, DerivedNumberSet, DervivedBursts, // names 151's SignalOverviewControl uses
	    Plugin // name 151's periods control uses
	    , Recording = Raw, Reference = Rereference, Attachment = Impedance // names 151's SignalSelectionControl uses (its raw, re-referenced and impedance groups)
	    , Analysis = Raw, Signal = Parameters, Ensemble = Plugin + 1, ReportSignal, Statistics, Dictionary // names 151's overview container uses (its Signals group: the recorded ones; its ParameterSignals group)
	}

}
