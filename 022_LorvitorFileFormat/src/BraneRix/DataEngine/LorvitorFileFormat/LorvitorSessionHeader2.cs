/*
 * Holds the values read for one session header (start time, sample count and file position). It
 * takes sampling rate, scale, offset, byte width and data format from the ChannelTemplate it is
 * given.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat {
   public class LorvitorSessionHeader2 {
      private readonly int sampleCount;
      private readonly DateTime sessionStart;
      private readonly Int64 position;
      private readonly ChannelTemplate channelTemplate;

      public LorvitorSessionHeader2(DateTime startTime, int numSamples, ChannelTemplate template, long filePosition) {
         sampleCount = numSamples;
         sessionStart = startTime;
         position = filePosition;
         channelTemplate = template;
         // An audio template's Byte format is switched to Bit on the template itself, so
         // LorvitorSession3 decodes these samples through its audio path instead of as signed
         // bytes.
         if (IsAudio && channelTemplate.Format == DataFormat.Byte) {
            channelTemplate.Format = DataFormat.Bit;
         }
      }

      #region properties

      /// <summary>
      /// Width of one stored sample, which LorvitorSession3 multiplies by sample indices to find
      /// byte offsets.
      /// </summary>
      public int BytesPerSample {
         get { return channelTemplate.BytesPerSample; }
      }

      public DateTime StartTime {
         get { return sessionStart; }
      }

      public int NumberOfSamples {
         get { return sampleCount; }
      }

      public double SamplingRate {
         get { return channelTemplate.SamplingRate; }
      }

      public double Scale {
         get { return channelTemplate.Scale; }
      }

      public double Offset {
         get { return channelTemplate.Offset; }
      }

      /// <summary>
      /// Where the session's sample data starts; LorvitorSession3 reads from here and
      /// UpdateSessions writes a length into the 4 bytes before it.
      /// </summary>
      public long FilePosition {
         get { return position; }
      }

      public DataFormat Format {
         get { return channelTemplate.Format; }
      }

      public bool IsAudio {
         // Only the presence of the "Compressions" key matters, not its value.
         get { return channelTemplate.CustomProperties.ValueExists("Compressions"); }
      }
      #endregion
   }
}
