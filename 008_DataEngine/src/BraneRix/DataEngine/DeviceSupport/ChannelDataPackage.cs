/*
 * Reads a channel packet header from the payload: a 32-bit packet count in bytes 0 to 3 in machine
 * byte order, and a channel ID in byte 4.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport
{
  public class ChannelDataPackage : DataPackage
  {
    public ChannelDataPackage()
    {
    }

    public uint PacketCount
    {
      get { return BitConverter.ToUInt32(Payload, 0); }
    }

    public int ChannelID
    {
      get { return 0xff & Payload[4]; }
    }

    public override string ToString()
    {
      // LEN leaves out those five header bytes.
      return string.Format("PC={0},ID={1},LEN={2}", PacketCount, ChannelID, Size - 5);
    }

    public static DataPackage CreatePackage()
    {
      return new ChannelDataPackage();
    }
  }
}
