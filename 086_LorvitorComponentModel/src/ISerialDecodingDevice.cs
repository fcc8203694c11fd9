namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents an object that has a serial decoder and is able to create one 
    /// for saving serial decoded packets.
    /// </summary>
    public interface ISerialDecodingDevice
    {
        /// <summary>
        /// Creates a new decoder.
        /// </summary>
        /// <param name="writer">The recording writer.</param>
        /// <returns></returns>
        object CreateSerialDecoder(IRecordingWriter writer);

        /// <summary>
        /// Gets the serial decoder.
        /// </summary>
        /// <returns></returns>
        object GetSerialDecoder();
    }
}
