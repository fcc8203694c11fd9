/*
 * Reads and writes an INI text format of bracketed section headers followed by name=value lines,
 * parsing file or stream text into an IniModel of sections and items and saving the model's
 * ToString output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvitor.ComponentModel.IniFile
{
	public class IniFile
	{
		public static void Save(string path, IniModel model)
		{
			FileStream stream = null;
			try
			{
				stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
				StreamWriter writer = new StreamWriter(stream);
				writer.Write(model.ToString());
				// The writer is not disposed, so this flush moves buffered text into the file
				// before the stream closes.
				writer.Flush();
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
		}

		public static IniModel Open(string path)
		{
			FileStream stream = null;
			try
			{
				stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
				return Open(stream);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
		}

		public static IniModel Open(Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			return ParseFileContent(reader);
		}

		public static IniModel ParseFileContent(StreamReader reader)
		{
			return ParseTextContent(reader.ReadToEnd());
		}

		public static IniModel ParseTextContent(string text)
		{
			IniModel model = new IniModel();
			IniRoot root = null;
			// Only CRLF separates lines, and empty lines are dropped.
			List<string> lines = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
				.ToList();
			if (lines.Any() && !lines.First().StartsWith("["))
			{
				// is missing root
				lines.Insert(0, "[Root]");
			}
			foreach (string line in lines)
			{
				if (line.StartsWith("["))
				{
					if (line.Length > 2)
					{

						int leftBracket = line.IndexOf("[", StringComparison.Ordinal);
						int rightBracket = line.IndexOf("]", StringComparison.Ordinal);
						if (rightBracket > leftBracket)
						{
							// A line here starts with [, so leftBracket is 0: [Data] gives
							// rightBracket 5 and Substring(1, 4), which is Data.
							root = model.Add(line.Substring(leftBracket + 1, rightBracket - 1).Trim());
						}
					}
					else
					{
						root = null;
					}
				}
				else if (root != null)
				{
					string[] split = line.Split('=');
					// Lines with no = or with more than one, such as a=b=c, are skipped.
					if (split.Length == 2)
					{
						root.Add(split[0].Trim(), split[1].Trim());
					}
				}
			}
			return model;
		}
	}
}
