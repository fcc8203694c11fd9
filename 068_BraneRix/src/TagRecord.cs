using System;
using System.Text;

using Garrezo.WaveformFile;

/// <summary>
/// A single tag record: its tag, the declared payload length, the payload bytes, and the absolute
/// file offset of the payload.
/// </summary>
internal sealed class TagRecord
{
    WaveformFileTag m_type;
    int m_payloadLength;
    byte[] m_payload;
    Int64 m_payloadStart;

    /// <summary>
    /// Default constructor
    /// </summary>
    public TagRecord()
    {

    }

    public WaveformFileTag Tag
    {
        get
        {
            return m_type;
        }

        set
        {
            m_type = value;
        }
    }

    /// <summary>
    /// The length in bytes of the data payload.  Payload length should be >= 0
    /// </summary>
    public int Size
    {
        get
        {
            return m_payloadLength;
        }
        set
        {
            m_payloadLength = value;
        }
    }

    /// <summary>
    /// The data payload from the file
    /// </summary>
    public byte[] Payload
    {
        get
        {
            return m_payload;
        }
        set
        {
            m_payload = value;
        }
    }

    /// <summary>
    /// The start of the data payload into the file stream (absolute, not relative to previous tags)
    /// </summary>
    public Int64 Offset
    {
        get
        {
            return m_payloadStart;
        }
        set
        {
            m_payloadStart = value;
        }
    }

    /// <summary>
    /// Convenience method to get an Int16 value.  Assumes that tag wraps an Int16
    /// </summary>
    /// <returns>Int16 value at the beginning of the payload</returns>
    public Int16 AsInt16()
    {
        return BitConverter.ToInt16(Payload, 0);
    }

    /// <summary>
    /// Convenience method to get an Int32 value.  Assumes that tag wraps an Int32
    /// </summary>
    /// <returns>Int32 value at the beginning of the payload</returns>
    public Int32 AsInt32()
    {
        return BitConverter.ToInt32(Payload, 0);
    }

    /// <summary>
    /// Convenience method to get an Int64 value.  Assumes that tag wraps an Int64
    /// </summary>
    /// <returns>Int64 value at the beginning of the payload</returns>
    public Int64 AsInt64()
    {
        return BitConverter.ToInt64(Payload, 0);
    }

    /// <summary>
    /// Convenience method to get a float value.  Assumes that tag wraps a floating-point value.
    /// </summary>
    /// <returns>float value converted from bytes in the beginning of the payload</returns>
    public float AsSingle()
    {
        return BitConverter.ToSingle(Payload, 0);
    }

    /// <summary>
    /// Convenience method to get a DateTime value.  Assumes payload is a DateTime serialized as a long
    /// </summary>
    /// <returns>DateTime value converted from bytes in the beginning of the payload</returns>
    public DateTime AsDateTime()
    {
        // The Int64 is taken as DateTime ticks with Kind Unspecified. No time zone is applied
        // here.
        return new DateTime(AsInt64());
    }

    /// <summary>
    /// Convenience method to get a TimeSpan value.  Assumes payload is a TimeSpan serialized as a long
    /// </summary>
    /// <returns>TimeSpan value converted from bytes in the beginning of the payload</returns>
    public TimeSpan AsTimeSpan()
    {
        return new TimeSpan(AsInt64());
    }

    /// <summary>
    /// Convenience method to get a string value.  Assumes payload is text in the system default encoding
    /// </summary>
    /// <returns>String value converted from the bytes of the payload</returns>
    public string AsString()
    {
        if (Payload == null)
        {
            return null;
        }
        return Encoding.Default.GetString(Payload);
    }

    public byte[] GetPayload()
    {
        return Payload;
    }
}
