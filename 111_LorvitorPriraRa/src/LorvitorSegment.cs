/*
 * Holds a segment's identifier and stream position, both fixed at construction, and a byte size
 * that callers may change afterwards.
 */
namespace Lorvitor.PriraRa
{
  /// <summary>
  /// Describes a Lorvitor data segment
  /// </summary>
  public class LorvitorSegment
  {
    private readonly long position;
    private readonly short id;
    private uint size;

    public LorvitorSegment(short id, long position, uint size)
    {
      this.id = id;
      this.position = position;
      this.size = size;
    }

    public long Position => position;
    public short ID => id;

    public uint Size
    {
      get => size;
      set => size = value;
    }
  }
}
