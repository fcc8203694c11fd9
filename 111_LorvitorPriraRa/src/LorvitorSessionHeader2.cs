/*
 * Combines a channel template with one session's start time, sample count and data position, and
 * passes through the template's format, scale, offset and rate for reading and writing that
 * session. The constructor parses the template's value function once and keeps it only if parsing
 * succeeds.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;

namespace Lorvitor.PriraRa
{
  public class LorvitorSessionHeader2
  {
    private readonly ChannelTemplate channelTemplate;
    private readonly ValueFunctionParser functionParser;
    private readonly DateTime nStartTime;
    private readonly int nAudioSamples;
    /// <summary>
    /// Offset of the session's sample data; the 4-byte size field sits just before it.
    /// </summary>
    private readonly long filePosition;

    public LorvitorSessionHeader2(DateTime startTime, int numSamples, ChannelTemplate template, long filePosition)
    {

      this.nAudioSamples = numSamples;
      this.nStartTime = startTime;
      this.filePosition = filePosition;
      this.channelTemplate = template;

      // Audio channels stored as unsigned bytes are switched to ByteMuLaw in the shared
      // template, which everyone using it then sees.
      if (IsAudio && (channelTemplate.Format == DataFormat.UByte))
      {
        channelTemplate.Format = DataFormat.ByteMuLaw;
      }
      if (string.IsNullOrEmpty(channelTemplate.Function))
        return;

      functionParser = new ValueFunctionParser();
      // A function that fails Init leaves Function null, so readers skip it.
      if (!functionParser.Init(channelTemplate.Function))
        functionParser = null;
    }

    public ValueFunctionParser.ValueFunctionEvaluator Function => functionParser?.FunctionEvaluator;

    public int BytesPerSample => channelTemplate.BytesPerSample;

    public DateTime StartTime => nStartTime;

    public int NumberOfSamples => nAudioSamples;

    public double SamplingRate => channelTemplate.SamplingRate;

    public double Scale => channelTemplate.Scale;

    public double Offset => channelTemplate.Offset;

    public long FilePosition => filePosition;

    public DataFormat Format => channelTemplate.Format;

    /// <summary>
    /// Any Lorvitor.Audio entry in the custom properties marks the session as audio, whatever its
    /// value.
    /// </summary>
    public bool IsAudio => channelTemplate.CustomProperties.ValueExists("Lorvitor.Audio");
  }
}
