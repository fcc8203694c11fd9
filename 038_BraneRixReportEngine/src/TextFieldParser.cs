using System.Text.RegularExpressions;
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.ReportEngine
{
	public class TextFieldParser
	{
		public event EventHandler<TextFieldEventArgs> UnknownFieldFound;

		/// <summary>
		/// Processes all fields in a specified string.
		/// Used to replace fields with values
		/// Legal fields are demarcated with squared brackets and can contain number or text
		/// For example [Index] or [FirstName]
		/// </summary>
		/// <param name="label">The label to process</param>
		/// <returns>The processed string where all legal fields have been replaced with the values</returns>
		public string ProcessString(string label)
		{
			return ProcessString(label, null);
		}

		public string ProcessString(string label, IWorkspace workspace)
		{
			try
			{
				var labelString = label;
				// Each match consumes the text before the next bracketed field; the name inside
				// the brackets cannot contain ']'.
				string pattern = @"[^\[]*\[(?<parameter>[^\]]+)\]";
				foreach (Match item in Regex.Matches(labelString, pattern))
				{
					var output = item.Groups["parameter"].Value;
					IParameter foundParam = null;
					if (workspace != null)
					{
						// Without a workspace, no field resolves to a parameter, and every field
						// goes to the UnknownFieldFound handler.
						foundParam = workspace.Application.Parameters.Get(output);
					}

					if (foundParam != null)
					{
						var value = ApplicationParameterTranslator.GetValueAsString(foundParam, workspace, null, null);
						ReplaceField(ref labelString, output, value);
						continue;
					}

					// Unknown fields are removed unless a handler supplies a value or sets
					// KeepField.
					var stringToUse = string.Empty;
					if (UnknownFieldFound != null)
					{
						var fieldEventArgs = new TextFieldEventArgs(output);
						UnknownFieldFound.Invoke(this, fieldEventArgs);
						// A non-empty value takes precedence over KeepField.
						if (!string.IsNullOrEmpty(fieldEventArgs.Value))
						{
							stringToUse = fieldEventArgs.Value;
						}
						else if (fieldEventArgs.KeepField)
						{
							stringToUse = "[" + output + "]";
						}
					}

					// Replace affects every occurrence of this field, so a field that appears
					// twice is resolved on its first match.
					ReplaceField(ref labelString, output, stringToUse);
				}
				return labelString;

			}
			catch
			{
			}
			// Any exception makes the whole result empty, rather than returning partly replaced
			// text.
			return string.Empty;
		}

		private void ReplaceField(ref string labelString, string output, string value)
		{
			labelString = labelString.Replace("[" + output + "]", value);
		}
	}
}
