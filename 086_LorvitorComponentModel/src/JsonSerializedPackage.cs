/*
 * Holds one device's payload bytes, a string naming their format and a PC-side timestamp, all
 * fixed after construction. The array is stored as the same reference, not copied.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class JsonSerializedPackage
    {
        public JsonSerializedPackage(int deviceId, byte[] data, string dataFormat, DateTime pcTime)
        {
            DeviceID = deviceId;
            Data = data;
            DataFormat = dataFormat;
            PcTime = pcTime;
        }

        public int DeviceID { get; }
        public byte[] Data { get; }
        public string DataFormat { get; }
        public DateTime PcTime { get; }
    }
}
