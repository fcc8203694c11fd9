using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A recorded or derived signal. Its times are in recording (hour glass) reference and are
    /// shifted by TimeOffset, while the stored samples stay where they are.
    /// </summary>
    public interface ISignal
    {
        /* EVENTS */

        /// <summary>Triggered whenever the signal is switched between online and playback mode.</summary>
        event EventHandler OnlineStatusChanged;

        /// <summary>Triggered whenever the signal is lockedd/unlocked.</summary>
        event EventHandler SignalLockedChanged;

        /// <summary>Triggered whenever the signal is created a new session to which data is written.</summary>
        event EventHandler SessionCreated;

        /// <summary>Triggered whenever the TimeOffset property is changed</summary>
        event EventHandler TimeOffsetChanged;


        /* ATTRIBUTES */

        /// <summary>
        /// Gets or sets the label this signal is know under. Normally this is the same as the Name attribute but it can be changed for instance
        /// by the user when recording a signal.<br/>
        /// Labels needs not to be unique but normally this is the preferred way to work.
        /// </summary>
        string Label { get; set; }


        /// <summary>Gets the name of this signal</summary>
        /// <remarks>See Label attribute</remarks>
        string Name { get; }

        /// <summary>
        /// Gets the origin (signal) of the signal.
        /// <para>Usually this is the same as returned by IData.LocationID, but if a signal designed to be erased over time 
        /// (like a short buffer signal) the source will continue to return the LocationID even if the data is no longer present on 
        /// storage.</para>
        /// </summary>
        string Source { get; }


        /// <summary>
        /// Gets the number of samples of this signal (corresponding to the length in time * SamplingRate)
        /// This value is the sum over all sessions this signal contains.
        /// </summary>
        long NumberOfSamples { get; }

        /// <summary>
        /// Gets the sessions collection.<para/>
        /// A session is a continous section where data has been recorded under the same settings. If the device is paused one or
        /// more sessions are initiated.
        /// </summary>
        ISessions Sessions { get; }

        /// <summary>
        /// Gets or sets the type of the signal.
        /// </summary>
        SignalType Type { get; set; }


        /// <summary>
        /// Gets the start time of this signal, this is the time the signal starts in Hour glass reference (i.e. Recording.StartTime)
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the stop time of this signal, this is the time the signal ends in Hour glass reference (i.e. Recording.StopTime)
        /// </summary>
        DateTime StopTime { get; }


        /// <summary>
        /// The time offset is used to move positions of the signal data to a different time. (Normally all the signals in a recording
        /// have a TimeOffset of TimeSpan.Zero) This is used when a signal is moved but still want to be content that markers are
        /// properly located. This is a virtual offset and no data is moved as the result of changing TimeOffset.
        /// </summary>
        TimeSpan TimeOffset { get; set; }


        /// <summary>
        /// Gets the units for all readout values, for instance &quot;µV&quot; and &quot;μA&quot; etc. This is used for the human readable text
        /// (i.e., BrowserData.BrowserValue.Unit)
        /// </summary>
        string Units { get; }


        /// <summary>Gets the storage type of the signal.</summary>
        SourceType SourceType { get; }


        /// <summary>Gets or sets an alias name of this signal</summary>
        Alias Alias { get; set; }

        /// <summary>Gets the channel number of this signal</summary>
        int ChannelNumber { get; }


        /// <summary>Gets or sets a value indicating if the signal is locked (are not allowed to be edited).</summary>
        bool Locked { get; set; }


        /// <summary>
        /// Returns true if the signal is not in playback mode. This is normally used to decide whether to show the "time travel slider"
        /// for the signal for instance.
        /// </summary>
        bool IsOnline { get; set; }

        /// <summary>
        /// Gets a value indicating if the signal (will been in future) has been corruptes since linearlized invalid data samples
        /// otherwise would be returned.
        /// </summary>
        bool HasInvalidSamples { get; }


        /// <summary>Returns true if this is a bipolar signal</summary>
        bool IsBiPolar { get; }

        /// <summary>
        /// The physical maximum that the sensor can capture. This is the maximum the ADÃ¾ system is harware capable of recording 
        /// divided by the device gain factor.
        /// </summary>
        double PhysicalMaximum { get; }

        /// <summary>
        /// The physical minimum that the sensor can capture. This is the minimum the ADÃ¾ system is harware capable of recording 
        /// divided by the device gain factor.
        /// </summary>
        double PhysicalMinimum { get; }

        /// <summary>
        /// The sampling rate used to record this signal (normally same as the sampling rate of the signal this is derived
        /// from but might in some few cases be different, for example PTT and Rise/Fill-signals).
        /// </summary>
        double SamplingRate { get; }

        /// <summary>
        /// Return the property bag containing info for those that have dependancy on a particular property value.
        /// </summary>
        PropertyBag CustomProperties { get; }

        /// <summary>
        /// The file version of the signal
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Defines the spacing of points within the individual sample
        /// </summary>
        DataFormat Format { get;}
    }
}
