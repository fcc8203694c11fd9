/*
 * Kinds of signal source. Many names are aliases of others. An implicit value continues from the
 * member just before it, even when that member is an alias, so several members need explicit
 * numbers to avoid reusing a value.
 */
namespace Lorvitor.ComponentModel
{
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
		/// <summary>
		/// Derived is 10 and VideoMetaData 11. The aliases that follow reuse 10, 1, 1, 5 and 4.
		/// </summary>
		Derived, VideoMetaData, DerivedSignal = Derived, RawDevice = Raw, RawPlayback = Raw, TransformedSignal = Transform, BipolarRelative = Rereference,
		/// <summary>
		/// The explicit 12 is needed because, after BipolarRelative (4), an implicit value would be
		/// 5 and collide with Transform.
		/// </summary>
		Physical = 12, Artifical = 13, ExternalData = 14,
		Unknown = 0,
		ECG = 15, EMG = 16,
		/// <summary>
		/// ECG is 15, EMG 16 and OnlineSingleSource 17. The members after it have no values and
		/// count up from there, reaching Plugin = 53.
		/// </summary>
		OnlineSingleSource = 17, Block, Sampled, Computed,
		AnySingleChannel, EpochBasedSpectral, FloatSingleChannel, IndependentBlock, Inverted, LiveSourceEpochs, LiveSourceProcessEntireRecord, Normal, Spectral, Spectrum,
		Waveform, DecompositionFilter, Custom,
		Marker,
		NumericalSpectralAveragedDerived, CoherenceData,
	    Vector, Reduced, ScorerOutput, Parameter, ManualScored, Imported, Filtered, DerivedParameter, AutoScored, Acquired,
	    ParameterSignal, AcquiredAscii, AcquiredBdf, DervivedEvents, DerivedNumberSet, DervivedBursts,
	    /// <summary>
	    /// After Plugin, the aliases Analysis = Raw and Signal = Parameters leave the counter at 2.
	    /// Ensemble is therefore pinned to Plugin + 1 (54), and ReportSignal, Statistics and
	    /// Dictionary follow as 55 to 57.
	    /// </summary>
	    Plugin
	    , Recording = Raw, Reference = Rereference, Attachment = Impedance
	    , Analysis = Raw, Signal = Parameters, Ensemble = Plugin + 1, ReportSignal, Statistics, Dictionary
	}

}
