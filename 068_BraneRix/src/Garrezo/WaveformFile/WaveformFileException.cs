/*
 * Defines a serializable exception for waveform file errors, with empty, message,
 * message-and-inner-exception and serialization constructors that all pass straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Garrezo.WaveformFile
{
  [Serializable]
  public class WaveformFileException : Exception
  {
    public WaveformFileException()
    {
    }

    public WaveformFileException(string message)
        : base(message)
    {
    }

    public WaveformFileException(string message, Exception inner)
            : base(message, inner)
    {
    }

    /// <summary>
    /// Rebuilds the exception from serialized data when an instance marked Serializable is
    /// deserialized.
    /// </summary>
    protected WaveformFileException(
    SerializationInfo info,
    StreamingContext context)
        : base(info, context)
    {
    }
  }
}
