/*
 * Converts documents between WordprocessingML bytes and RTF strings using a short-lived
 * ServerTextControl. It also adds extension checks for RTF content and for kinds of
 * ApplicationField. Both conversions share one LoadSettings instance, which loads application
 * fields as UI-active and visible.
 */
using System;
using System.Linq;
using System.Text;
using TXTextControl;

namespace BraneRix.ReportEngine
{
	public static class TXUtilities
	{
		static LoadSettings _loadSettings = new LoadSettings
		{
			ApplicationFieldFormat = ApplicationFieldFormat.UIActive | ApplicationFieldFormat.UIVisible
		};

		public static string ConvertToRTF(byte[] doc)
		{
			string text = string.Empty;
			// A new control is created, loaded, saved and disposed for each conversion, so no
			// instance is shared between calls.
			using (var txControl = new ServerTextControl())
			{
				txControl.Create();
				txControl.Load(doc, BinaryStreamType.WordprocessingML, _loadSettings);
				txControl.Save(out text, StringStreamType.RichTextFormat);
			}
			return text;
		}

		public static byte[] ConvertToBinary(string rtf)
		{
			byte[] data = Array.Empty<byte>();
			using (var txControl = new ServerTextControl())
			{
				txControl.Create();
				txControl.Load(rtf, StringStreamType.RichTextFormat, _loadSettings);
				txControl.Save(out data, BinaryStreamType.WordprocessingML);
			}
			return data;
		}
		
		public static bool IsRichTextFormat(this byte[] doc)
		{
			//"fileformat"{\rtf1\ansi\ansicpg1252\deff0...}
			var rtfChecker = Encoding.UTF8.GetString(doc, 2, 4);
			// The four bytes at offset 2 are decoded as UTF-8 and compared with "rtf1", so content
			// starting with "{\rtf1" passes. An array shorter than six bytes throws.
			return String.Equals("rtf1", rtfChecker);
		}

		public static bool IsALorvitorField(this ApplicationField field)
		{
			var parameters = field?.Parameters;
			// A null field, or a field with no parameters, is not counted.
			if (parameters == null) return false;

			var isLorvitorField = parameters.Any(p => p.StartsWith("LorvitorField"));
			var isBookmark = parameters.Any(p => String.Equals("BKM", p, StringComparison.CurrentCultureIgnoreCase));

			// A field counts if any parameter starts with "LorvitorField" or equals "BKM" in any case.
			return isLorvitorField || isBookmark; // bookmarks: for backwards compatilbility
		}
		
		public static bool IsADropDownField(this ApplicationField field)
		{
			// Only SDTBLOCK fields whose first parameter contains "dropDownList>" count as
			// drop-downs. Any other field type, or an empty first parameter, gives false.
			if (field.TypeName.Equals("SDTBLOCK", StringComparison.Ordinal))
			{
				if (!string.IsNullOrEmpty(field?.Parameters?[0]))
				{
					return field.Parameters[0].Contains("dropDownList>");
				}
			}
			return false;
		}
	}
}
