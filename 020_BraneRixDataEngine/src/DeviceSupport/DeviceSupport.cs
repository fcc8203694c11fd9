using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Decoder for serially connected devices. Data arrives as numbered packages with a receive
    /// timestamp.
    /// </summary>
    public interface IQuadeZoerialDeviceDecoder
    {
        string DeviceID { get; }
        string Name { get; }
        void Initialize();
        void ProcessPackage(int packageID, byte[] data, DateTime timeStamp);

        void Connected();
        void Disconnected();

        List<int> GetChannelIds();
    }

    public interface ILorvitorBLEDeviceDecoder
    {
        /// <summary>
        /// Processes a package.
        /// </summary>
        /// <param name="package">The package.</param>        
        void ProcessPackage(byte[] package);
        /// <summary>
        /// Processes the time stamp.
        /// </summary>      
        /// <param name="timeStamp">The time stamp.</param>
        void ProcessTimeStamp(DateTime timeStamp);

        /// <summary>
        /// resets this instance so it can be reused.
        /// </summary>
        void Reset();
    }

    /// <summary>
    /// The data format and online flag are passed through to the decoder, which writes to the given
    /// recording writer.
    /// </summary>
    public interface IBLEDecodingDevice
    {
        /// <summary>
        /// Creates the BLE decoder.
        /// </summary>
        /// <param name="writer">The writer.</param>
        ILorvitorBLEDeviceDecoder CreateBLEDecoder(IRecordingWriter writer, string dataFormat, bool isOnline);
    }

    /// <summary>
    /// Mask plus Cannula is 3, the sum of the two single values.
    /// </summary>
    public enum PressureType
    {
        NotConfigured = 0,
        Mask = 1,
        Cannula = 2,
        MaskAndCannula = 3,
        // the names the A1s download device uses for the same types
        None = NotConfigured,
        Nasal = Cannula,
        Both = MaskAndCannula
    }
}
