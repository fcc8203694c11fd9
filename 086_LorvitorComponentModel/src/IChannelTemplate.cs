using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Serialized view of a channel.
    /// </summary>
    /// <remarks>
    /// Templates are useful in the sense that they are designed
    /// so that they can be serialized and deserialized, which means
    /// that templates can be persisted in an archive for later use.
    /// </remarks>
    public interface IChannelTemplate
    {
        /// <summary>
        /// Gets the type of device source that this signal original
        /// was derived from.
        /// </summary>
        SourceType SourceType { get; }

        /// <summary>
        /// Gets the channel number this signal was defined in, inside the device stream.
        /// </summary>
        int ChannelNumber { get; }

        /// <summary>
        /// Gets the setup for impedance check on the device channel.
        /// </summary>
        bool ImpedanceCheck { get; }

        /// <summary>
        /// Gets wether this device channel is bipolar meaning that it is comprised of a positive and a negative signal.
        /// </summary>
        bool IsBipolar { get; }

        /// <summary>
        /// Gets whether this device channel is direct current (DC).
        /// </summary>
        bool IsDC { get; }

        /// <summary>
        /// Gets a value indicating whether this device channel is respiratory.
        /// </summary>
        bool IsRespiratory { get; }

        /// <summary>
        /// Gets a value indicating whether the signal should be hidden by default in the user interface.
        /// </summary>
        bool HideByDefault { get; }

        /// <summary>
        /// Gets the signal name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the signal label.
        /// </summary>
        /// <remarks>
        /// The label is the identifier you want to be shown in the user interface.
        /// </remarks>
        string Label { get; set; }

        /// <summary>
        /// Gets the unit value defining the value type of the signal. (V, Bool, µV, Pa, Ohm, ...)
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Gets a <see cref="System.String"/> representing a hash of the signal
        /// name,signal label,samplingrate,unit and function/source
        /// </summary>
        string HASH { get; }

        /// <summary>
        /// Gets the name of the device source that is connected to the device channel.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Gets the name of the function on the device source that is connected to the device channel.
        /// </summary>
        /// <remarks>
        /// A device source can have one or more functions that can be turned on
        /// or off individually.
        /// </remarks>
        string Function { get; }

        /// <summary>
        /// Gets the device id of the device the channel template belongs to.
        /// </summary>
        string DeviceID { get; }

        /// <summary>
        /// Gets the hardware serial number of the device the channel belongs to.
        /// </summary>
        string DeviceSerial { get; }

        /// <summary>
        /// Gets the sampling rate of the signal.
        /// </summary>
        double SamplingRate { get; }

        /// <summary>
        /// Gets the scale value of the signal.
        /// </summary>
        double Scale { get; }

        /// <summary>
        /// Gets the offset value of the signal.
        /// </summary>
        double Offset { get; }

        /// <summary>
        /// Gets a <see cref="PropertyBag"/> with alle the custom properties for this channel.
        /// </summary>
        /// <remarks>
        /// Use the <see cref="PropertyBag"/> object like a dictionary.
        /// </remarks>
        PropertyBag CustomProperties { get; }

        /// <summary>
        /// Get the <see cref="DataFormat"/> used by the sample data
        /// of the signal.
        /// </summary>
        /// <remarks>
        /// Data is usually sampled in unsigned bytes, but in
        /// certain cases higher bit word-sizes or floating
        /// point values are used.
        /// </remarks>
        DataFormat Format { get; }

        /// <summary>
        /// Get the type of the signal (Flow,PAP,L-Sao2,R-Sao2,EOG,EEG...)
        /// All current signal types can be found in the <see cref="SignalTypes"/> class.
        /// </summary>
        SignalType Type { get; }

        /// <summary>
        /// Returns true if <see cref="IChannelTemplate.Type">Type</see> is equal to <paramref name="signalType"/>.
        /// </summary>
        /// <param name="signalType">signal type to check against (<see cref="SignalTypes"/>)</param>
        /// <returns></returns>
        /// <remarks>
        /// This method is a convenient way to avoid string ordinal compare calls. Inlining will make this work very fast.
        /// It comes in handy e.g. with ApneaCapture or similar detectors that heavily need to check/filter for certain
        /// signal types.
        /// </remarks>
        bool TypeIs(SignalType signalType);

        /// <summary>
        /// Gets the value of the power source apparatus for the data being
        /// sampled onto the device.
        /// </summary>
        /// <remarks>
        /// Values may be measured as milliVolt or gain setting or similar.
        /// </remarks>
        double ExternalPowerValue { get; }

        /// <summary>
        /// Gets the type of power source that is being used for the data being
        /// sampled onto the device.
        /// </summary>
        SensorPowerSourceType ExternalPowerType { get; }

        /// <summary>
        /// Bytes per sample, and the physical range of the signal values.
        /// </summary>
        int BytesPerSample { get; }

        double PhysicalMaximum { get; }

        double PhysicalMinimum { get; }
    }
}
