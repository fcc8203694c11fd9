/*
 * Accumulates received bytes as ASCII text, cuts it at a resolved line terminator and turns each
 * complete line into a Radical7Packet. The first two space-separated tokens of a line form the
 * device's date and time, and the rest are key=value pairs. Device times are shifted by an offset
 * captured from the first line whose time parses, so they line up with the host clock. Reset
 * clears the buffer and the offset, and TrimBuffer discards a leftover fragment over 1000
 * characters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using log4net;

namespace QuadeZo.MasimoDevices
{
    public class Radical7SerialParser
    {
        private static ILog log = LogManager.GetLogger(typeof(Radical7SerialParser));

        private StringBuilder buffer = new StringBuilder();
        /// <summary>
        /// TimeSpan.MinValue means no offset has been captured yet.
        /// </summary>
        private TimeSpan timeOffset = TimeSpan.MinValue;

        public Radical7SerialParser()
        {
        }

        public int BufferSize
        {
            get { return buffer.Length; }
        }

        /// <summary>
        /// packageID is not read; if an exception escapes, it is logged and an empty list is
        /// returned even though some lines may already have been removed from the buffer.
        /// </summary>
        public List<Radical7Packet> Parse(int packageID, byte[] data, DateTime timeStamp)
        {
            List<Radical7Packet> packets = new List<Radical7Packet>();
            try
            {
                Append(data);
                packets = ExtractPackets(timeStamp);
                TrimBuffer();
            }
            catch (Exception ex)
            {
                log.Error(StringResolver.ResolveString(-1607956920), ex);
            }
            return packets;
        }

        public void Reset()
        {
            timeOffset = TimeSpan.MinValue;
            buffer = new StringBuilder();
        }

        private List<Radical7Packet> ExtractPackets(DateTime timeStamp)
        {
            List<Radical7Packet> packets = new List<Radical7Packet>();
            int index = -1;
            do
            {
                string bufferedText = buffer.ToString();
                index = bufferedText.IndexOf(StringResolver.ResolveString(-1607956894));
                if (index >= 0)
                {
                    string line = bufferedText.Substring(0, index);
                    Radical7Packet packet = ParseLine(line, timeStamp);
                    if (packet != null)
                    {
                        packets.Add(packet);
                    }
                    // Removes the line together with a two-character terminator, even when the
                    // line failed to parse, so a bad line never blocks the ones after it.
                    buffer.Remove(0, index + 2);
                }
            }
            while (index >= 0);
            return packets;
        }

        private void Append(byte[] data)
        {
            // Encoding.ASCII replaces bytes above 127 with '?'.
            string receivedText = Encoding.ASCII.GetString(data);
            if (!string.IsNullOrEmpty(receivedText))
            {
                buffer.Append(receivedText);
            }
        }

        private Radical7Packet ParseLine(string line, DateTime timeStamp)
        {
            try
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 0)
                {
                    DateTime time = ParseTime(timeStamp, parts);
                    Dictionary<string, double> values = ParseValues(parts);
                    // At least three pairs must parse; if any of the three looked-up keys is
                    // missing, the KeyNotFoundException is caught below, logged, and the line
                    // yields null.
                    if (values.Count > 2)
                    {
                        return new Radical7Packet(
                            time,
                            values[StringResolver.ResolveString(-1607956843)],
                            values[StringResolver.ResolveString(-1607956850)],
                            values[StringResolver.ResolveString(-1607956864)]);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat(StringResolver.ResolveString(-1607956805), line, ex.Message);
            }
            return null;
        }

        private DateTime ParseTime(DateTime timeStamp, string[] parts)
        {
            DateTime result = timeStamp;
            // With two or fewer tokens there is no date and time, so the host timestamp is used
            // unchanged.
            if (parts.Length > 2)
            {
                // new char[1] holds a single '\0', so only NUL characters are trimmed from the
                // joined date and time.
                string timeText = (parts[0] + StringResolver.ResolveString(-1607956784) + parts[1]).Trim(new char[1]);
                DateTime parsed;
                if (DateTime.TryParseExact(timeText, new string[] { StringResolver.ResolveString(-1607956792) }, new CultureInfo(StringResolver.ResolveString(-1607956752)), DateTimeStyles.None, out parsed))
                {
                    // Captured once until Reset: with a host time of 10:00:05 and a device time of
                    // 10:00:00 the offset is 5 s, so a later device time of 10:00:30 becomes
                    // 10:00:35.
                    if (timeOffset == TimeSpan.MinValue)
                    {
                        timeOffset = timeStamp - parsed;
                        log.DebugFormat(StringResolver.ResolveString(-1607956764), timeOffset.TotalSeconds);
                    }
                    result = parsed.Add(timeOffset);
                }
                else
                {
                    log.ErrorFormat(StringResolver.ResolveString(-1607956685), timeText);
                }
            }
            return result;
        }

        private Dictionary<string, double> ParseValues(string[] parts)
        {
            Dictionary<string, double> values = new Dictionary<string, double>();
            // Starts at index 2 to skip the date and time tokens; a token without exactly one '='
            // or with a non-numeric value is skipped.
            for (int i = 2; i < parts.Length; i++)
            {
                string[] pair = parts[i].Split('=');
                double value = double.MinValue;
                // The resolved suffix is stripped before parsing with NumberStyles.Any in the
                // invariant culture; a repeated key makes Add throw, which drops the whole line in
                // ParseLine.
                if (pair.Length == 2 && double.TryParse(pair[1].Replace(StringResolver.ResolveString(-1607956898), string.Empty), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                {
                    values.Add(pair[0], value);
                }
            }
            return values;
        }

        private void TrimBuffer()
        {
            // Runs after extraction, so only an unterminated fragment longer than 1000 characters
            // is discarded, and it is discarded whole.
            if (buffer.Length > 1000)
            {
                buffer.Clear();
            }
        }
    }
}
