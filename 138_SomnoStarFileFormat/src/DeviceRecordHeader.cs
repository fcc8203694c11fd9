/*
 * Mirrors a fixed binary header record field by field, so its bytes can be mapped onto the struct
 * through interop marshaling. Field order and sizes fix the byte offsets. Adding, removing or
 * reordering any field, including the reserved and padding ones, shifts every later field and
 * misreads the record.
 */
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Pack = 2 aligns each field to at most two bytes. So duration starts at byte 12, right after the
/// ushorts at 8 and 10, and the byte mode at 56 is followed by one pad byte so status starts at 58.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal struct DeviceRecordHeader
{
    public int recordId;
    public int recordSize;
    public ushort channels;
    public ushort sampleRate;
    public double duration;
    public ushort gain;
    public double offset;
    public ushort resolution;
    public ushort flags;
    public ushort reserved1;
    public ushort reserved2;
    public ushort reserved3;
    public ushort reserved4;
    public ushort reserved5;
    public ushort reserved6;
    public ushort reserved7;
    public float scale;
    public float bias;
    public byte mode;
    public short status;
    public short code;
    public short sequence;
    public short marker;
    public ushort ratio;
    public ushort step;
    public ushort limit;
    public ushort threshold;
    public ushort padding1;
    public ushort padding2;
    public ushort count;
    public ushort padding3;
    public ushort padding4;
    public ushort padding5;
    public int total;
    public ushort checksum;
    public int extra;
    public ushort tail;

    /// <summary>
    /// Writes ten of the fields, one per line, for inspection; the remaining fields are left out.
    /// </summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.AppendLine("dwID: " + recordId);
        sb.AppendLine("dwChannelID: " + recordSize);
        sb.AppendLine("wCheckHash: " + channels);
        sb.AppendLine("wIdent: " + sampleRate);
        sb.AppendLine("dblVer: " + duration);
        sb.AppendLine("wPktSize: " + gain);
        sb.AppendLine("dblTime: " + offset);
        sb.AppendLine("wTechViewInv: " + resolution);
        sb.AppendLine("wTechViewSens: " + threshold);
        sb.AppendLine("wTechViewCalFreq: " + count);
        return sb.ToString();
    }
}
