/*
 * Builds a COMMANDS write request carrying one resolution byte: the value shifted left by 3, plus
 * 2, 3 or 5 depending on its range, plus 32. So resolution 5 gives 40 + 3 + 32 = 75, and Off gives
 * 32.
 */
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Requests;

internal sealed class RecordingResolutionRequestPacket : RequestPacket
{
	public RecordingResolutionRequestPacket(ushort idNr, TrackitRecordingResolution resolution)
		: base(idNr, PacketTypeEnum.WRITE, PacketParamBlockEnum.COMMANDS, 18)
	{
		byte b2 = 0;
		if (resolution != TrackitRecordingResolution.Off)
		{
			b2 = (byte)((int)resolution << 3);
			b2 += (((int)resolution < 4) ? ((byte)2) : (((int)resolution >= 8) ? ((byte)5) : ((byte)3)));
		}
		rawBytes.Add((byte)(b2 + 32));
		rawBytes.Add(13);
		Description = StringTable.Get(-998811697);
	}
}
