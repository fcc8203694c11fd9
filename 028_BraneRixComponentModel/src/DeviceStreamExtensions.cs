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

			// Reads once for the whole length and decodes only the bytes that single read
			// returned.
			var raw = new byte[stream.Length];
			var numBytesRead = stream.Read(raw, 0, raw.Length);
			return encoder.GetString(raw, 0, numBytesRead);
		}

		public static string[] ReadAllLines(this IDeviceStream stream, Encoding encoder)
		{
			var text = stream.ReadAllText(encoder);
			if (!String.IsNullOrEmpty(text))
			{
				// Splits on CRLF only; empty lines are kept, so a trailing CRLF gives a final
				// empty entry.
				return text.Split(new[] {"\r\n"}, StringSplitOptions.None);
			}
			// Null or empty text yields an empty array, never a single empty line.
			return new string[0];
		}
	}
}
