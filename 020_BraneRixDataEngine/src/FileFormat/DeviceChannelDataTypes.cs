/*
 * Element types of device channel data: signed or unsigned integers, or structured data.
 */
namespace BraneRix.DataEngine.FileFormat
{
    public enum DeviceChannelDataTypes
    {
        dt_int16,
        dt_uint16,
        dt_int32,
        dt_uint32,
        dt_structureddata
    }
}
