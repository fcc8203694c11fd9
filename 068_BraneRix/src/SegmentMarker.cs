/*
 * Mutable record tying a waveform file tag to a start offset and an end offset. It has no
 * behaviour beyond its get and set properties.
 */
using Garrezo.WaveformFile;

internal sealed class SegmentMarker
{
    WaveformFileTag m_tag;
    long m_startOffset;
    long m_endOffset;

    public SegmentMarker()
    {
    }

    public WaveformFileTag Tag
    {
        get
        {
            return m_tag;
        }
        set
        {
            m_tag = value;
        }
    }

    public long StartOffset
    {
        get
        {
            return m_startOffset;
        }
        set
        {
            m_startOffset = value;
        }
    }

    public long EndOffset
    {
        get
        {
            return m_endOffset;
        }
        set
        {
            m_endOffset = value;
        }
    }
}
