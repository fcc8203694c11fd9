/*
 * Pairs a device channel type with a packet device state, and has no behaviour of its own.
 */
using QuadeZo.QuadeZo.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;

internal sealed class ChannelState
{
    private LorvitorOnlineDevice.LorvitorDeviceChannelType _channelType;
    private LorvitorPacketDeviceState _deviceState;
}
