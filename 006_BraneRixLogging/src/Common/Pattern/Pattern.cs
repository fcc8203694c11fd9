using BraneRix.Logging;
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern
{
	/// <summary>
	/// A parsed format pattern: the source string is split into tokens once, when the object is
	/// built, and formatting then uses those tokens.
	/// </summary>
	internal abstract class Pattern
	{
		protected string _source;
		protected Token[] _tokens;

		/// <summary>
		/// Formats a string based on the pattern and the specified event.
		/// </summary>
		/// <param name="e">Object containing the event data.</param>
		/// <returns>A string specific to this appender.</returns>
		public abstract string Format(Event e);

		public abstract void Format(Event e, StringBuilder sb);

		private Pattern()
		{
		}

		/// <summary>
		/// All token kinds are enabled and no separators are given.
		/// </summary>
		protected Pattern(string source) : this(source, true, true, true, true, true)
		{
		}

		protected Pattern(string source,
				bool isContextPropertyEnabled,
				bool isEventPropertyEnabled,
				bool isEventEnabled,
				bool isMessageEnabled,
				bool isDataEnabled)
			: this(source, isContextPropertyEnabled, isEventPropertyEnabled, isEventEnabled, isMessageEnabled, isDataEnabled, null)
		{
		}

		/// <summary>
		/// Initializes an instance of this class to treat the specified pattern
		/// format as a string. The pattern string is immediately parsed using the
		/// values of the enable arguments.
		///
		/// <param name="source">Source string for the pattern provided by the user.</param>
		/// <param name="isContextPropertyEnabled">Whether to enable context property tokens or not.</param>
		/// <param name="isEventPropertyEnabled">Whether to enable event property tokens or not.</param>
		/// <param name="isEventEnabled">Whether to enable event tokens or not.</param>
		/// <param name="isMessageEnabled">Whether to enable message tokens or not.</param>
		/// <param name="isDataEnabled">Whether to enable data tokens or not.</param>
		/// </summary>
		protected Pattern(string source,
				bool isContextPropertyEnabled,
				bool isEventPropertyEnabled,
				bool isEventEnabled,
				bool isMessageEnabled,
				bool isDataEnabled,
				char[] separators)
		{
			// An empty source is rejected the same way as null, with ArgumentNullException.
			if (string.IsNullOrEmpty(source))
			{
				throw new System.ArgumentNullException();
			}

			_source = source;
			// Parsing happens in the constructor, so a pattern the parser rejects makes
			// construction fail.
			_tokens = new PatternParser(
					isContextPropertyEnabled,
					isEventPropertyEnabled,
					isEventEnabled,
					isMessageEnabled,
					isDataEnabled,
					separators).Parse(_source);
		}

		public string Source
		{
			get
			{
				return _source;
			}
		}

		/// <summary>
		/// Returns a copy of the array so callers cannot replace tokens; the Token objects
		/// themselves are shared.
		/// </summary>
		public Token[] Tokens
		{
			get
			{
				Token[] tokens = new Token[_tokens.Length];
				Array.Copy(_tokens, 0, tokens, 0, _tokens.Length);
				return tokens;
			}
		}
	}
}
