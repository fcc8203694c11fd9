/*
 * Formats events into file paths. Tokens are emitted in order; literal parts and placeholder
 * values have characters not allowed in file names replaced by '_', and repeated separators with
 * nothing between them are collapsed. The constructor scans the tokens once to set four read-only
 * flags: whether the directory part and the whole path vary per event, and whether they hold
 * fast-changing values such as time or ID. Format relies on the constructor having already escaped
 * the literal tokens.
 */
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern.Patterns
{
	internal sealed class FilePathPattern : Pattern
	{
		private const string INVALID_FILE_PATH_CHARS = ":*?\"<>|";
		private const char UNDERSCORE_CHAR = '_';
		private const char COLON_CHAR = ':';
		private const char ASTERISK_CHAR = '*';
		private const char QUESTION_MARK_CHAR = '?';
		private const char QUOTE_CHAR = '"';
		private const char LESS_THAN_CHAR = '<';
		private const char GREATER_THAN_CHAR = '>';
		private const char PIPE_CHAR = '|';
		private const char BACKSLASH_CHAR = '\\';
		private const char FORWARD_SLASH_CHAR = '/';

		/// <summary>
		/// Walks the tokens in order. foundSeparator becomes true at the first separator token, or
		/// at literal text containing a backslash or a '/' past its first character. Any
		/// placeholder after that point makes the directory non-static. The flags start from their
		/// field initialisers, which run before this body.
		/// </summary>
		public FilePathPattern(string source)
			: base(source, true, true, false, false, false)
		{
			// we need to process each "static" token to make sure that
			// they don't form an invalid file path, especially when
			// one is a separator with a slash (forward or backslash)
			// note that because we allow for alternating separators
			// we need to expect both cases when one is always invalid

			bool foundSeparator = false;
			bool firstToken = true;

			foreach (Token t in _tokens)
			{
				switch (t.Type)
				{
					case TokenType.Text:

						if (t.Text.IndexOf(BACKSLASH_CHAR) >= 0 || t.Text.IndexOf(FORWARD_SLASH_CHAR) > 0)
							foundSeparator = true;

						// The first token is left unescaped, so a leading prefix such as "C:\"
						// keeps its colon. In later literal text, : * ? " < > | become '_' while
						// slashes stay.
						if (!firstToken)
						{
							// replace all invalid chars with an underscore
							t.Text = Escape(t.Text);
						}

						break;

					case TokenType.Separator:

						if (!firstToken)
						{
							// replace all invalid chars with an underscore
							t.Text = Escape(t.Text);
						}

						foundSeparator = true;

						break;

					case TokenType.ContextProperty:

						if (foundSeparator)
							_isDirectoryPathStatic = false;
						// Any property placeholder makes the file path vary per event.
						_isFilePathStatic = false;

						break;

					case TokenType.EventProperty:

						if (foundSeparator)
							_isDirectoryPathStatic = false;
						_isFilePathStatic = false;

						switch (((EventPropertyToken)t).PropertyType)
						{
							case EventPropertyType.Date:

								break;

							// These property types also mark the path volatile; Date, like any
							// unlisted type, only clears the static flag.
							case EventPropertyType.ID:
							case EventPropertyType.Millisecond:
							case EventPropertyType.Time:
							case EventPropertyType.Timestamp:

								if (foundSeparator)
									_isDirectoryPathVolatile = true;
								_isFilePathVolatile = true;

								break;
						}

						break;

					// Other token kinds affect only the directory flag, and only after a
					// separator.
					default:

						if (foundSeparator)
							_isDirectoryPathStatic = false;

						break;
				}

				firstToken = false;
			}
		}

		private bool _isDirectoryPathStatic = true;
		public bool IsDirectoryPathStatic
		{
			get { return _isDirectoryPathStatic; }
		}

		private bool _isDirectoryPathVolatile;
		public bool IsDirectoryPathVolatile
		{
			get { return _isDirectoryPathVolatile; }
		}

		private bool _isFilePathStatic = true;
		public bool IsFilePathStatic
		{
			get { return _isFilePathStatic; }
		}

		private bool _isFilePathVolatile;
		public bool IsFilePathVolatile
		{
			get { return _isFilePathVolatile; }
		}

		public override string Format(Event e)
		{
			StringBuilder sb = new StringBuilder(80);
			Format(e, sb);

			return sb.ToString();
		}

		/// <summary>
		/// Only text, separators and property values reach the path; the switch has no default, so
		/// message, data and event tokens are not written. lastSeparator holds the separator last
		/// written with no non-empty output since. For example, "logs", "/", an empty property,
		/// "/", "x" gives "logs/x".
		/// </summary>
		public override void Format(Event e, StringBuilder sb)
		{
			bool foundSeparator = false;
			string lastSeparator = null;

			foreach (Token t in _tokens)
			{
				switch (t.Type)
				{
					case TokenType.Text:

						sb.Append(t.Text);
						if (t.Text.Length > 0)
							lastSeparator = null;

						break;

					case TokenType.Separator:

						if (!foundSeparator)
						{
							sb.Append(t.Text);
							lastSeparator = t.Text;
							foundSeparator = true;
						}
						else if (!t.Text.Equals(lastSeparator))
						{
							sb.Append(t.Text);
							lastSeparator = t.Text;
						}

						break;

					case TokenType.ContextProperty:
					case TokenType.EventProperty:

						// Property values also lose both slashes, so a value can't add directory
						// levels.
						string value = EscapeToken(t.Format(e));
						if (value.Length > 0)
							lastSeparator = null;
						sb.Append(value);

						break;
				}
			}
		}

		/// <summary>
		/// Replaces the seven characters of INVALID_FILE_PATH_CHARS with '_' and leaves slashes,
		/// which literal text uses between directories.
		/// </summary>
		private static string Escape(string s)
		{
			for (int c = 0; c < INVALID_FILE_PATH_CHARS.Length; c++)
			{
				if (s.IndexOf(INVALID_FILE_PATH_CHARS[c]) >= 0)
					s = s.Replace(INVALID_FILE_PATH_CHARS[c], UNDERSCORE_CHAR);
			}

			return s;
		}

		/// <summary>
		/// The same replacement as Escape, plus forward and back slashes.
		/// </summary>
		private static string EscapeToken(string s)
		{
			if (s.IndexOf(COLON_CHAR) >= 0)
				s = s.Replace(COLON_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(ASTERISK_CHAR) >= 0)
				s = s.Replace(ASTERISK_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(QUESTION_MARK_CHAR) >= 0)
				s = s.Replace(QUESTION_MARK_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(QUOTE_CHAR) >= 0)
				s = s.Replace(QUOTE_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(LESS_THAN_CHAR) >= 0)
				s = s.Replace(LESS_THAN_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(GREATER_THAN_CHAR) >= 0)
				s = s.Replace(GREATER_THAN_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(PIPE_CHAR) >= 0)
				s = s.Replace(PIPE_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(BACKSLASH_CHAR) >= 0)
				s = s.Replace(BACKSLASH_CHAR, UNDERSCORE_CHAR);

			if (s.IndexOf(FORWARD_SLASH_CHAR) >= 0)
				s = s.Replace(FORWARD_SLASH_CHAR, UNDERSCORE_CHAR);

			return s;
		}
	}
}
