using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
namespace BraneRix.ComponentModel
{
	/// <summary>
    /// Interface for writing new file formats in Dalbevik
	/// </summary>
	public interface IWriteableFileFormat
	{
        /// <summary>
        /// Creates an ISignals collection defining all records to be recorded and a root path to place
        /// all files. The template must define all channels and formats to be written later on. All signals defined in a non 
        /// encrypted recording file will be returned.
        /// </summary>
        /// <param name="path">The folder where to place the recording. Custom extension depending of data format will be appended when searching for path.</param>
        /// <param name="template">The RecordingTemplate defining all channels to be written to the signal.</param>
        /// <param name="initialize">If true calls IWriteableSignal.Initialize() for all child signals</param>
        /// <param name="isOnline">A flag indicating if the signals are currently recording or not (if true this overrides the initialize flag)</param>
        /// <returns></returns>
        ISignals CreateSignals(string path, RecordingTemplate template, bool initialize, bool isOnline);

        /// <summary>
        /// Creates an ISignal of this file format. The template must define all samples and formats to be written later on.
        /// </summary>
        /// <param name="path">The folder where to place the recording. Custom extension depending of data format will be appended when searching for path.</param>
        /// <param name="template">The ChannelTemplate defining all samples and formats to be written to the signal.</param>
        /// <param name="initialize">If true calls IWriteableSignal.Initialize()</param>
        /// <param name="isOnline">A flag indicating if the signal is currently recording or not (if true this overrides the initialize flag)</param>
        /// <returns></returns>
        ISignal CreateSignal(string path, ChannelTemplate template, bool initialize, bool isOnline);
		
        
        /// <summary>
        /// Gets a flag indicating if this format can handle the given signal.
        /// </summary>
        bool SupportsSignal(ISignal signal);

        /// <summary>
        /// Gets a flag indicating if this format saves recordings as folders or as individual files. This will be used when
        /// updating signal paths.
        /// </summary>
        bool IsFolderBased { get; }
	}
}
