/*
 * Turns a method's raw description, plain text with embedded tags of the form $[type:id:value],
 * into a sequence of typed parts for display. Each enumeration runs a regex over RawContent and
 * yields text parts for the gaps and a link part for each tag. A link's visible text comes from
 * the argument found by the tag's id through the injected callbacks, or falls back to the tag's
 * own value when none is found. TextDescription joins the parts into one string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BraneRix.ParameterLibrary.Periods;

namespace BraneRix.ParameterLibrary.Models
{
	public class MethodDescription : IEnumerable<MethodDescriptionPart>
	{
		/// <summary>
		/// Longest text a marker or signal link may show; Trimmed cuts anything longer to this
		/// length, ending in an ellipsis.
		/// </summary>
		private const int MaxLinkLength = 70;

		/// <summary>
		/// Callbacks from the owner: one finds an argument by a tag's id (null when there is none),
		/// one turns marker argument values into a label, and one turns a signal value into a
		/// label.
		/// </summary>
		private Func<string, MethodArgument> _getArgument;
		private readonly Func<IEnumerable<string>, string> _getMarkerFilterLabel;
		private readonly Func<string, string> _getSignalGroupLabel;

		public string RawContent { get; private set; }

		public MethodDescription(string rawDescription, Func<string, MethodArgument> getArgument,
			Func<IEnumerable<string>, string> getMarkerFilterLabel, Func<string, string> getSignalGroupLabel)
		{
			RawContent = rawDescription;

			_getArgument = getArgument;
			_getMarkerFilterLabel = getMarkerFilterLabel;
			_getSignalGroupLabel = getSignalGroupLabel;
		}

		/// <summary>
		/// Uses callbacks that find no argument, so each tag shows its own value: "Wait $[Sec:d:5]
		/// s" becomes "Wait 5 s".
		/// </summary>
		public static string ToPlainText(string rawDescription)
		{
			var description = new MethodDescription(rawDescription, key => null, defs => "", signal => "");
			return description.TextDescription;
		}

		public string TextDescription
		{
			get
			{
				var builder = new StringBuilder();
				foreach (var part in this)
					builder.Append(part.Content);

				return builder.ToString();
			}
		}

		private IEnumerator<MethodDescriptionPart> Enumerate()
		{
			// Matches tags like $[Sec:d:5], giving type Sec, id d and value 5; the id segment is
			// optional, so $[Sec:5] gives an empty id and value 5.
			var matches = Regex.Matches(RawContent, @"\$\[(?<type>[^\:]+)(\:(?<id>[^\:]+))?\:(?<value>[^\[]+)\]");
			// With no tag, the whole raw string, even an empty one, is yielded as a single text
			// part.
			if (matches.Count == 0)
			{
				yield return MethodDescriptionPart.Text(RawContent);
				yield break;
			}

			// Marks the end of the previous tag, so text before the first tag and between tags is
			// emitted as text parts.
			int currentOffset = 0;
			foreach (Match match in matches)
			{
				if (match.Index > currentOffset)
					yield return MethodDescriptionPart.Text(RawContent.Substring(currentOffset, match.Index - currentOffset));

				// The type selects the part kind, and PVal and PInt both give positive-value
				// links; a tag with any other type yields no part, so its text is left out of the
				// output.
				if (match.Groups["type"].Value == "MT")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = MarkerFilterText(id, name);

					yield return MethodDescriptionPart.TypeLink(id, name, text);
				}
				else if (match.Groups["type"].Value == "Sig")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = SignalFilterText(id, name);

					yield return MethodDescriptionPart.SignalLink(id, name, text);
				}
				else if (match.Groups["type"].Value == "Sec")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = SecondsText(id, name);

					yield return MethodDescriptionPart.SecondsLink(id, name, text);
				}
				else if (match.Groups["type"].Value == "Per")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = PeriodText(id, name);

					yield return MethodDescriptionPart.PeriodLink(id, name, text);
				}
				else if (match.Groups["type"].Value == "PVal")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = ValueText(id, name);

					yield return MethodDescriptionPart.PositiveValueLink(id, name, text);
				}
				else if (match.Groups["type"].Value == "PInt")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = ValueText(id, name);

					yield return MethodDescriptionPart.PositiveValueLink(id, name, text);
				}
				else if (match.Groups["type"].Value == "Val")
				{
					var id = match.Groups["id"].Value;
					var name = match.Groups["value"].Value;
					var text = ValueText(id, name);

					yield return MethodDescriptionPart.ValueLink(id, name, text);
				}
				
				currentOffset = match.Index + match.Value.Length;
			}

			// Emits the text after the last tag, if any.
			if (currentOffset < RawContent.Length)
				yield return MethodDescriptionPart.Text(RawContent.Substring(currentOffset));
		}

		/// <summary>
		/// Shows the first value of the argument with the tag's id, or the tag's own value when no
		/// such argument exists.
		/// </summary>
		private string SecondsText(string linkId, string linkName)
		{
			var arg = _getArgument(linkId);
			if (arg == null)
				return linkName;

			return arg.Values[0];
		}

		private string ValueText(string linkId, string linkName)
		{
			var arg = _getArgument(linkId);
			if (arg == null)
				return linkName;

			return arg.Values[0];
		}

		/// <summary>
		/// Like ValueText, except that an empty first value also falls back to the tag's value;
		/// otherwise that value is read as named-period content and rendered as its description.
		/// </summary>
		private string PeriodText(string linkId, string linkName)
		{
			var arg = _getArgument(linkId);
			if (arg == null || arg.Values[0] == string.Empty)
				return linkName;

			return NamedPeriodTemplates.AsDescription(NamedPeriods.FromContent(arg.Values[0])).ToString();
		}

		/// <summary>
		/// Passes every argument value to the marker label callback; a null or empty label falls
		/// back to the tag's value, and a long one is trimmed.
		/// </summary>
		private string MarkerFilterText(string linkId, string linkName)
		{
			var arg = _getArgument(linkId);
			if (arg == null)
				return linkName;

			var markerDefs = _getMarkerFilterLabel(arg.Values);
			if (!string.IsNullOrEmpty(markerDefs))
				return Trimmed(markerDefs);

			return linkName;
		}

		/// <summary>
		/// Same as the marker case, but only the first argument value goes to the signal label
		/// callback.
		/// </summary>
		private string SignalFilterText(string linkId, string linkName)
		{
			var arg = _getArgument(linkId);
			if (arg == null)
				return linkName;

			var signalGroups = _getSignalGroupLabel(arg.Values[0]);
			if (!string.IsNullOrEmpty(signalGroups))
				return Trimmed(signalGroups);

			return linkName;
		}

		private static string Trimmed(string text)
		{
			// An 80-character label becomes its first 67 characters plus "...", 70 in all; a label
			// of exactly 70 characters is kept whole.
			return text.Length > MaxLinkLength ? text.Substring(0, MaxLinkLength - 3) + "..." : text;
		}

		/// <summary>
		/// Every enumeration parses RawContent afresh, so the parts reflect the arguments as they
		/// are at that moment.
		/// </summary>
		public IEnumerator<MethodDescriptionPart> GetEnumerator()
		{
			return Enumerate();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Enumerate();
		}
	}
}
