/*
 * Extension methods that read a whole IDeviceStream as text and split it into lines. ReadAllText
 * defaults to UTF-8, and ReadAllLines goes through ReadAllText.
 */
using System;
using System.IO;
using System.Text;

namespace BraneRix.ComponentModel
{
	public static class DeviceStreamExtensions
	{
		public static string ReadAllText(this IDeviceStream stream)
		{
			return stream.ReadAllText(Encoding.UTF8);
		}

		public static string ReadAllText(this IDeviceStream stream, Encoding encoder)
		{
			if (encoder == null)
				throw new ArgumentException("Encoder cannot be null!");

			if (stream == null)
				throw new ArgumentException("Stream cannot be null!");

			// Reads until the whole length is filled or the stream ends, and decodes only the
			// bytes actually returned.
			var raw = new byte[stream.Length];
			var numBytesRead = 0;
			int chunk;
			while (numBytesRead < raw.Length && (chunk = stream.Read(raw, numBytesRead, raw.Length - numBytesRead)) > 0)
				numBytesRead += chunk;
			return encoder.GetString(raw, 0, numBytesRead);
		}

		public static string[] ReadAllLines(this IDeviceStream stream, Encoding encoder)
		{
			var text = stream.ReadAllText(encoder);
			if (!String.IsNullOrEmpty(text))
			{
				// Only CRLF separates lines, so a lone LF stays inside a line, and a trailing CRLF
				// yields a final empty string.
				return text.Split(new[] {"\r\n"}, StringSplitOptions.None);
			}
			// Empty text gives an empty array rather than one empty line.
			return new string[0];
		}
	}
}
