/*
 * Turns a pattern string into an array of tokens. Literal text between brace-delimited
 * placeholders becomes text tokens, and each recognised placeholder, such as {message} or
 * {levelname:w=10;a=r}, becomes a context-property, event-property, event, message or data token.
 * Parse finds each brace pair and hands its inner text to ParseToken. ParseToken splits that text
 * into an identifier, an optional parenthesised key and an optional hint, looks the identifier up
 * in a static table, and reads the hint through ParseFormattingHints. The static constructor
 * builds the tables once for all instances. Per-instance flags decide which token kinds are
 * accepted, and a rejected placeholder stays in the output as literal text.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.Logging.Common.Pattern
{
	internal sealed class PatternParser
	{
		private const string BLANK_STRING = "";

		private const char COLON_CHAR = ':';
		private const char OPEN_PARENTHESIS_CHAR = '(';
		private const char CLOSE_PARENTHESIS_CHAR = ')';
		private const char OPEN_CURLY_BRACE_CHAR = '{';
		private const char CLOSE_CURLY_BRACE_CHAR = '}';
		private const char EQUALS_SIGN_CHAR = '=';

		/// <summary>
		/// A single shared instance, placed in a new one-element array whenever the input yields no
		/// tokens.
		/// </summary>
		private static TextToken EMPTY_TEXT_TOKEN = new TextToken(BLANK_STRING);
		private static char[] EMPTY_CHAR_ARRAY = new char[0];
		/// <summary>
		/// Hint entries inside one placeholder may be split by either ';' or ','; "w=10,a=r" and
		/// "w=10;a=r" parse the same way.
		/// </summary>
		private static char[] FORMATTING_HINT_SEPARATORS = new char[] { ';', ',' };

		/// <summary>
		/// Parse rewrites every line break to this CRLF pair. It first folds CRLF to LF and then
		/// expands every LF, so "a\r\nb" and "a\nb" both become "a\r\nb" and an existing pair is
		/// not doubled.
		/// </summary>
		private static string NEW_LINE = new string(new char[] { '\r', '\n' });
		private static string NEW_LINE_CHAR = "\n";

		/// <summary>
		/// Holds width, alignment and case settings for one placeholder, set only in the
		/// constructor. The constructor keeps 0 &lt;= MinimumWidth &lt;= MaximumWidth.
		/// </summary>
		private sealed class FormattingHints
		{
			public readonly int MinimumWidth;
			public readonly int MaximumWidth;
			public readonly Alignment Alignment;
			public readonly Case Case;

			private FormattingHints() { }
			public FormattingHints(int minimumWidth, int maximumWidth, Alignment alignment, Case _case)
			{
				// A negative minimum becomes 0, and a maximum below the minimum is raised to it:
				// (30, 10) gives 30/30 and (-5, 8) gives 0/8.
				MinimumWidth = Math.Max(minimumWidth, 0);
				MaximumWidth = Math.Max(MinimumWidth, maximumWidth);
				Alignment = alignment;
				Case = _case;
			}
		}

		/// <summary>
		/// Base for the entries of the hint table. FormattingHintType holds one of the constants
		/// below and picks the branch in ParseFormattingHints. Name is the long key (such as
		/// "width") and Suffix the one-letter key ("w"), and both are registered in the table.
		/// </summary>
		private abstract class FormattingHintInfo
		{
			public const int ALIGNMENT = 0;
			public const int CASE = 1;
			public const int MAXIMUM_WIDTH = 2;
			public const int MINIMUM_WIDTH = 3;
			public const int WIDTH = 4;

			public int FormattingHintType;
			public string Name;
			public string Suffix;

			protected FormattingHintInfo() { }
		}

		/// <summary>
		/// The value of an alignment hint is looked up in this entry's own map of accepted words;
		/// ParseFormattingHints ignores a word that is not in the map.
		/// </summary>
		private sealed class AlignmentHintInfo : FormattingHintInfo
		{
			private SortedList<string, Alignment> _alignmentMap = new SortedList<string, Alignment>();

			private AlignmentHintInfo() { }
			public AlignmentHintInfo(string name, string suffix)
			{
				FormattingHintType = ALIGNMENT;
				Name = name;
				Suffix = suffix;
			}

			public void AddAlignment(string key, Alignment a)
			{
				// SortedList.Add throws on a duplicate key, so each word can be registered only
				// once.
				_alignmentMap.Add(key, a);
			}

			public bool HasMapping(string s)
			{
				return _alignmentMap.ContainsKey(s);
			}

			public Alignment GetAlignment(string s)
			{
				return _alignmentMap[s];
			}
		}

		/// <summary>
		/// Case hint with its own map of accepted words, handled like alignment: an unknown word
		/// leaves the case unchanged.
		/// </summary>
		private sealed class CaseHintInfo : FormattingHintInfo
		{
			private SortedList<string, Case> _caseMap = new SortedList<string, Case>();

			private CaseHintInfo() { }
			public CaseHintInfo(string name, string suffix)
			{
				FormattingHintType = CASE;
				Name = name;
				Suffix = suffix;
			}

			public void AddCase(string key, Case c)
			{
				_caseMap.Add(key, c);
			}

			public bool HasMapping(string s)
			{
				return _caseMap.ContainsKey(s);
			}

			public Case GetCase(string s)
			{
				return _caseMap[s];
			}
		}

		/// <summary>
		/// Width-type hints carry no map; ParseFormattingHints parses their value as an integer.
		/// </summary>
		private sealed class MaximumWidthHintInfo : FormattingHintInfo
		{
			private MaximumWidthHintInfo() { }
			public MaximumWidthHintInfo(string name, string suffix)
			{
				FormattingHintType = MAXIMUM_WIDTH;
				Name = name;
				Suffix = suffix;
			}
		}

		private sealed class MinimumWidthHintInfo : FormattingHintInfo
		{
			private MinimumWidthHintInfo() { }
			public MinimumWidthHintInfo(string name, string suffix)
			{
				FormattingHintType = MINIMUM_WIDTH;
				Name = name;
				Suffix = suffix;
			}
		}

		private sealed class WidthHintInfo : FormattingHintInfo
		{
			private WidthHintInfo() { }
			public WidthHintInfo(string name, string suffix)
			{
				FormattingHintType = WIDTH;
				Name = name;
				Suffix = suffix;
			}
		}

		/// <summary>
		/// Maps both the long name and the one-letter suffix of each hint kind to its entry. The
		/// static constructor fills it, and after that it is only read.
		/// </summary>
		private static SortedList<string, FormattingHintInfo> _formattingHintInfoMap = new SortedList<string, FormattingHintInfo>();

		/// <summary>
		/// Describes one placeholder name: the long Name, an optional short AlternateName, and the
		/// TokenType that picks the branch in ParseToken.
		/// </summary>
		private abstract class TokenInfo
		{
			public string Name;
			public string AlternateName;
			public TokenType TokenType;

			protected TokenInfo() { }
		}

		private sealed class ContextPropertyTokenInfo : TokenInfo
		{
			/// <summary>
			/// Starting values before any hint: no minimum, an unbounded maximum, left alignment
			/// and default case. ParseFormattingHints overrides only the keys it recognises.
			/// </summary>
			public static readonly FormattingHints DefaultFormattingHints = new FormattingHints(0, int.MaxValue, Alignment.Left, Case.Default);
			public ContextPropertyType PropertyType;

			private ContextPropertyTokenInfo() { }
			public ContextPropertyTokenInfo(string name, string alternateName, ContextPropertyType propertyType)
			{
				TokenType = TokenType.ContextProperty;
				Name = name;
				AlternateName = alternateName;
				PropertyType = propertyType;
			}
		}

		private sealed class EventPropertyTokenInfo : TokenInfo
		{
			public static readonly FormattingHints DefaultFormattingHints = new FormattingHints(0, int.MaxValue, Alignment.Left, Case.Default);
			public EventPropertyType PropertyType;

			private EventPropertyTokenInfo() { }
			public EventPropertyTokenInfo(string name, string alternateName, EventPropertyType propertyType)
			{
				TokenType = TokenType.EventProperty;
				Name = name;
				AlternateName = alternateName;
				PropertyType = propertyType;
			}
		}

		private sealed class EventTokenInfo : TokenInfo
		{
			private EventTokenInfo() { }
			public EventTokenInfo(string name, string alternateName)
			{
				TokenType = TokenType.Event;
				Name = name;
				AlternateName = alternateName;
			}
		}

		private sealed class MessageTokenInfo : TokenInfo
		{
			public static readonly FormattingHints DefaultFormattingHints = new FormattingHints(0, int.MaxValue, Alignment.Left, Case.Default);

			private MessageTokenInfo() { }
			public MessageTokenInfo(string name, string alternateName)
			{
				TokenType = TokenType.Message;
				Name = name;
				AlternateName = alternateName;
			}
		}

		private sealed class DataTokenInfo : TokenInfo
		{
			private DataTokenInfo() { }
			public DataTokenInfo(string name, string alternateName)
			{
				TokenType = TokenType.Data;
				Name = name;
				AlternateName = alternateName;
			}
		}

		/// <summary>
		/// Recognised placeholder names. A null alternate means the long name is the only spelling.
		/// Names are written in lower case because ParseToken lowercases the identifier before
		/// lookup.
		/// </summary>
		private static TokenInfo[] _tokenInfoArray = new TokenInfo[]{
			new ContextPropertyTokenInfo("applicationname",	"an",	ContextPropertyType.ApplicationName),
			new ContextPropertyTokenInfo("systemname",	"sn",	ContextPropertyType.SystemName),
			new ContextPropertyTokenInfo("username",	"un",	ContextPropertyType.UserName),
			new ContextPropertyTokenInfo("threadname",		"tn",	ContextPropertyType.ThreadName),
			new ContextPropertyTokenInfo("threadpriority",	"tp",	ContextPropertyType.ThreadPriority),
			new ContextPropertyTokenInfo("property",		"p",	ContextPropertyType.Property),
			new EventPropertyTokenInfo("levelid",			"li",	EventPropertyType.LevelID),
			new EventPropertyTokenInfo("levelname",			"ln",	EventPropertyType.LevelName),
			new EventPropertyTokenInfo("levelpriority",		"lp",	EventPropertyType.LevelPriority),
			new EventPropertyTokenInfo("id",				null,	EventPropertyType.ID),
			new EventPropertyTokenInfo("category",			"cat",	EventPropertyType.Category),
			new EventPropertyTokenInfo("code",				"cod",	EventPropertyType.Code),
			new EventPropertyTokenInfo("year",				"yyyy",	EventPropertyType.Year),
			new EventPropertyTokenInfo("month",				"mm",	EventPropertyType.Month),
			new EventPropertyTokenInfo("day",				"dd",	EventPropertyType.Day),
			new EventPropertyTokenInfo("hour",				"h",	EventPropertyType.Hour),
			new EventPropertyTokenInfo("minute",			"m",	EventPropertyType.Minute),
			new EventPropertyTokenInfo("second",			"s",	EventPropertyType.Second),
			new EventPropertyTokenInfo("millisecond",		"ms",	EventPropertyType.Millisecond),
			new EventPropertyTokenInfo("date",				"dt",	EventPropertyType.Date),
			new EventPropertyTokenInfo("time",				"tm",	EventPropertyType.Time),
			new EventPropertyTokenInfo("timestamp",			"ts",	EventPropertyType.Timestamp),
			new EventPropertyTokenInfo("zone",				"z",	EventPropertyType.TimeZone),
			new EventPropertyTokenInfo("monthname",			"mn",	EventPropertyType.MonthName),
			new EventPropertyTokenInfo("monthshortname",	"msn",	EventPropertyType.MonthShortName),
			new EventPropertyTokenInfo("weekday",			"wd",	EventPropertyType.Weekday),
			new EventPropertyTokenInfo("weekdayname",		"wdn",	EventPropertyType.WeekdayName),
			new EventPropertyTokenInfo("weekdayshortname",	"wdsn",	EventPropertyType.WeekdayShortName),
			new EventPropertyTokenInfo("dayofyear",			"doy",	EventPropertyType.DayOfYear),
			new EventPropertyTokenInfo("weekofmonth",		"wom",	EventPropertyType.WeekOfMonth),
			new EventPropertyTokenInfo("weekofyear",		"woy",	EventPropertyType.WeekOfYear),
			new EventTokenInfo("event",	null),
			new MessageTokenInfo("message",	"msg"),
			new DataTokenInfo("data", null)
		};

		/// <summary>
		/// Lookup by either spelling; for example, both "message" and "msg" resolve to the same
		/// MessageTokenInfo.
		/// </summary>
		private static SortedList<string, TokenInfo> _tokenInfoMap = new SortedList<string, TokenInfo>();

		/// <summary>
		/// Runs once, before the class is first used. SortedList.Add throws on a duplicate key, so
		/// a clash between names within either table would make type initialisation fail.
		/// </summary>
		static PatternParser()
		{
			foreach (TokenInfo ti in _tokenInfoArray)
			{
				_tokenInfoMap.Add(ti.Name, ti);

				// Entries with a null alternate ("id", "event" and "data") are registered under
				// their long name only.
				if (!String.IsNullOrEmpty(ti.AlternateName))
					_tokenInfoMap.Add(ti.AlternateName, ti);
			}

			FormattingHintInfo fhi;

			fhi = new MaximumWidthHintInfo("maxwidth", "l");
			_formattingHintInfoMap.Add(fhi.Name, fhi);
			_formattingHintInfoMap.Add(fhi.Suffix, fhi);

			fhi = new MinimumWidthHintInfo("minwidth", "s");
			_formattingHintInfoMap.Add(fhi.Name, fhi);
			_formattingHintInfoMap.Add(fhi.Suffix, fhi);

			fhi = new WidthHintInfo("width", "w");
			_formattingHintInfoMap.Add(fhi.Name, fhi);
			_formattingHintInfoMap.Add(fhi.Suffix, fhi);

			AlignmentHintInfo ahi = new AlignmentHintInfo("align", "a");
			ahi.AddAlignment("c", Alignment.Center);
			ahi.AddAlignment("center", Alignment.Center);
			ahi.AddAlignment("l", Alignment.Left);
			ahi.AddAlignment("left", Alignment.Left);
			ahi.AddAlignment("r", Alignment.Right);
			ahi.AddAlignment("right", Alignment.Right);
			_formattingHintInfoMap.Add(ahi.Name, ahi);
			_formattingHintInfoMap.Add(ahi.Suffix, ahi);

			CaseHintInfo chi = new CaseHintInfo("case", "c");
			chi.AddCase("l", Case.Lower);
			chi.AddCase("lower", Case.Lower);
			chi.AddCase("u", Case.Upper);
			chi.AddCase("upper", Case.Upper);
			_formattingHintInfoMap.Add(chi.Name, chi);
			_formattingHintInfoMap.Add(chi.Suffix, chi);
		}

		/// <summary>
		/// Checked in ParseToken. When a kind is disabled, its placeholders return no token, and
		/// Parse leaves them as literal text.
		/// </summary>
		private bool _isContextPropertyEnabled;
		private bool _isEventPropertyEnabled;
		private bool _isEventEnabled;
		private bool _isDataEnabled;
		private bool _isMessageEnabled;

		private char[] _separators;

		public PatternParser() : this(true, true, true, true, true, null) { }
		public PatternParser(bool isContextPropertyEnabled, bool isEventPropertyEnabled, bool isEventEnabled, bool isMessageEnabled, bool isDataEnabled) : this(isContextPropertyEnabled, isEventPropertyEnabled, isEventEnabled, isMessageEnabled, isDataEnabled, null) { }
		public PatternParser(bool isContextPropertyEnabled, bool isEventPropertyEnabled, bool isEventEnabled, bool isMessageEnabled, bool isDataEnabled, char[] separators)
		{
			_isContextPropertyEnabled = isContextPropertyEnabled;
			_isEventPropertyEnabled = isEventPropertyEnabled;
			_isEventEnabled = isEventEnabled;
			_isMessageEnabled = isMessageEnabled;
			_isDataEnabled = isDataEnabled;

			// The parser keeps its own copy, so later changes to the caller's array don't reach
			// it; null or an empty array falls back to the shared empty array.
			if (separators == null || separators.Length == 0)
			{
				_separators = EMPTY_CHAR_ARRAY;
			}
			else
			{
				_separators = new char[separators.Length];
				Array.Copy(separators, 0, _separators, 0, _separators.Length);
			}
		}

		public bool IsContextPropertyEnabled
		{
			get { return _isContextPropertyEnabled; }
			set { _isContextPropertyEnabled = value; }
		}

		public bool IsEventEnabled
		{
			get { return _isEventEnabled; }
			set { _isEventEnabled = value; }
		}

		public bool IsEventPropertyEnabled
		{
			get { return _isEventPropertyEnabled; }
			set { _isEventPropertyEnabled = value; }
		}

		public bool IsDataEnabled
		{
			get { return _isDataEnabled; }
			set { _isDataEnabled = value; }
		}

		/// <summary>
		/// Works left to right: it finds the next '{' and the first '}' after it, then tries the
		/// text between them as a placeholder. On success, any literal text since the previous
		/// placeholder is emitted first, then the token, and prevEnd moves past the '}'. On failure
		/// prevEnd stays put, so the braces remain in the following text. Example: "{a{message}}"
		/// first tries "a{message" (unknown), then retries from the inner '{', yielding text "{a",
		/// a message token and text "}".
		/// </summary>
		public Token[] Parse(string text)
		{
			// Null or empty input yields one empty text token, so callers always get a non-empty
			// array.
			if (String.IsNullOrEmpty(text))
				return new Token[] { EMPTY_TEXT_TOKEN };

			// to support cross-platform
			// accept UNIX and WIN style line-breaks

			text = text.Replace(NEW_LINE, NEW_LINE_CHAR).Replace(NEW_LINE_CHAR, NEW_LINE);

			if (String.IsNullOrEmpty(text))
				return new Token[] { EMPTY_TEXT_TOKEN };

			List<Token> tokens = new List<Token>();

			Token token;

			int prevEnd = 0;
			int end = 0;
			int start = text.IndexOf(OPEN_CURLY_BRACE_CHAR, prevEnd);

			while (start >= 0)
			{
				token = null;

				end = text.IndexOf(CLOSE_CURLY_BRACE_CHAR, start);
				// An unmatched '{' ends the scan; everything from prevEnd on, including that
				// brace, becomes trailing text.
				if (end < 0)
					break;

				token = ParseToken(text.Substring(start + 1, end - start - 1));

				if (token != null)
				{
					if (start > prevEnd)
						tokens.Add(new TextToken(text.Substring(prevEnd, start - prevEnd)));

					tokens.Add(token);

					prevEnd = end + 1;
				}

				// After a match the search resumes from the closing brace. After a miss it moves
				// one character past the failed '{', so a '{' inside the rejected span gets its
				// own try.
				if (token != null)
					start = text.IndexOf(OPEN_CURLY_BRACE_CHAR, end);
				else if (start < text.Length - 1)
					start = text.IndexOf(OPEN_CURLY_BRACE_CHAR, start + 1);
			}

			// Literal text after the last placeholder, or the whole string when nothing matched.
			if (prevEnd < text.Length)
				tokens.Add(new TextToken(text.Substring(prevEnd, text.Length - prevEnd)));

			if (tokens.Count == 0)
				return new Token[] { EMPTY_TEXT_TOKEN };

			Token[] t = new Token[tokens.Count];
			tokens.CopyTo(t);

			return t;
		}

		/// <summary>
		/// Takes the inside of a brace pair. It returns null for empty text, a leading ':' or '(',
		/// an unknown identifier, a disabled kind, or "property" without a key. The identifier is
		/// what precedes the first '(' or the last ':', whichever comes first, and the hint is
		/// whatever follows the last ':'.
		/// </summary>
		public Token ParseToken(string text)
		{
			if (text == null || text.Length == 0)
				return null;

			string identifier = null;
			string keyOrMnemonic = null;
			string formattingHint = null;

			// determine positions of delimiters

			int positionOfColon = text.LastIndexOf(COLON_CHAR);
			int positionOfOpenParenthesis = text.IndexOf(OPEN_PARENTHESIS_CHAR);

			// different permutations

			if (positionOfOpenParenthesis < 0)
			{
				if (positionOfColon < 0)
				{
					identifier = text;
				}
				else
				{
					// A ':' at index 0 leaves no identifier, so ":w=5" is rejected.
					if (positionOfColon == 0) return null;

					identifier = text.Substring(0, positionOfColon);

					// A trailing ':' with nothing after it leaves formattingHint null, and the
					// defaults apply.
					if (positionOfColon < text.Length - 1)
						formattingHint = text.Substring(positionOfColon + 1, text.Length - (positionOfColon + 1));
				}
			}
			else
			{
				if (positionOfOpenParenthesis == 0) return null;

				if (positionOfColon < 0)
				{
					identifier = text.Substring(0, positionOfOpenParenthesis);

					if (positionOfOpenParenthesis < text.Length - 1)
					{
						int x = text.LastIndexOf(CLOSE_PARENTHESIS_CHAR);

						// A key needs at least one character between '(' and the last ')';
						// "property()" and an unclosed "property(x" give no key.
						if (x > positionOfOpenParenthesis + 1)
							keyOrMnemonic = text.Substring(positionOfOpenParenthesis + 1, x - positionOfOpenParenthesis - 1);
					}
				}
				else if (positionOfOpenParenthesis < positionOfColon)
				{
					// Example: for "property(user):w=10;a=r", t is "property(user)", the
					// identifier is "property", the last ')' at index 13 gives the key "user", and
					// the hint is "w=10;a=r".
					string t = text.Split(COLON_CHAR)[0];
					// The first ':' lies before the '(' here, as in "a:b(c):d", where t is "a" and
					// shorter than the '(' index 3, so the text is rejected.
					if (t.Length < positionOfOpenParenthesis) return null;
					identifier = t.Substring(0, positionOfOpenParenthesis);

					int x = text.LastIndexOf(CLOSE_PARENTHESIS_CHAR);
					if (x > positionOfOpenParenthesis + 1)
						keyOrMnemonic = text.Substring(positionOfOpenParenthesis + 1, x - positionOfOpenParenthesis - 1);

					if (positionOfColon < text.Length - 1)
						formattingHint = text.Substring(positionOfColon + 1, text.Length - (positionOfColon + 1));
				}
				else
				{
					// The last ':' comes before the '(', so the parentheses fall into the hint
					// text rather than forming a key.
					if (positionOfColon == 0) return null;

					identifier = text.Substring(0, positionOfColon);

					if (positionOfColon < text.Length - 1)
						formattingHint = text.Substring(positionOfColon + 1, text.Length - (positionOfColon + 1));
				}
			}

			// Surrounding spaces and letter case don't matter: " Message " matches "message".
			identifier = identifier.Trim().ToLower();

			if (!_tokenInfoMap.ContainsKey(identifier))
				return null;

			TokenInfo ti = _tokenInfoMap[identifier];

			switch (ti.TokenType)
			{
				case TokenType.ContextProperty:

					if (!_isContextPropertyEnabled)
						return null;

					FormattingHints fh0 = ContextPropertyTokenInfo.DefaultFormattingHints;

					if (formattingHint != null)
						fh0 = ParseFormattingHints(formattingHint, fh0);

					ContextPropertyTokenInfo cpti = (ContextPropertyTokenInfo)ti;

					// Only the generic "property" entry needs a key, and named context properties
					// drop any key. Every token keeps the original placeholder text with its
					// braces.
					return (cpti.PropertyType != ContextPropertyType.Property
						? new ContextPropertyToken(cpti.PropertyType, null, OPEN_CURLY_BRACE_CHAR + text + CLOSE_CURLY_BRACE_CHAR, fh0.MinimumWidth, fh0.MaximumWidth, fh0.Alignment, fh0.Case)
						: (keyOrMnemonic != null
							? new ContextPropertyToken(cpti.PropertyType, keyOrMnemonic, OPEN_CURLY_BRACE_CHAR + text + CLOSE_CURLY_BRACE_CHAR, fh0.MinimumWidth, fh0.MaximumWidth, fh0.Alignment, fh0.Case)
							: null)
					);

				case TokenType.EventProperty:

					if (!_isEventPropertyEnabled)
						return null;

					FormattingHints fh1 = EventPropertyTokenInfo.DefaultFormattingHints;

					if (formattingHint != null)
						fh1 = ParseFormattingHints(formattingHint, fh1);

					EventPropertyTokenInfo epti = (EventPropertyTokenInfo)ti;

					return new EventPropertyToken(epti.PropertyType, OPEN_CURLY_BRACE_CHAR + text + CLOSE_CURLY_BRACE_CHAR, fh1.MinimumWidth, fh1.MaximumWidth, fh1.Alignment, fh1.Case);

				case TokenType.Event:

					if (!_isEventEnabled)
						return null;

					// Event and data tokens take no hints, so any hint text is dropped.
					return new EventToken(OPEN_CURLY_BRACE_CHAR + text + CLOSE_CURLY_BRACE_CHAR);

				case TokenType.Message:

					if (!_isMessageEnabled)
						return null;

					FormattingHints fh = MessageTokenInfo.DefaultFormattingHints;

					if (formattingHint != null)
						fh = ParseFormattingHints(formattingHint, fh);

					return new MessageToken(OPEN_CURLY_BRACE_CHAR + text + CLOSE_CURLY_BRACE_CHAR, fh.MinimumWidth, fh.MaximumWidth, fh.Alignment, fh.Case);

				case TokenType.Data:

					if (!_isDataEnabled)
						return null;

					return new DataToken(OPEN_CURLY_BRACE_CHAR + text + CLOSE_CURLY_BRACE_CHAR);

				default:

					return null;
			}
		}

		/// <summary>
		/// Applies hint entries in order on top of the defaults, so later entries win: "w=10;l=20"
		/// gives min 10 and max 20, while "l=20;w=10" gives 10/10. Unknown keys, unknown words and
		/// non-integer widths are skipped without error.
		/// </summary>
		private static FormattingHints ParseFormattingHints(string text, FormattingHints defaults)
		{
			if (text == null)
				return defaults;

			Alignment _alignment = defaults.Alignment;
			Case _case = defaults.Case;
			int _maximumWidth = defaults.MaximumWidth;
			int _minimumWidth = defaults.MinimumWidth;

			string[] tokens = text.Split(FORMATTING_HINT_SEPARATORS);

			string token, leftSide, rightSide;

			foreach (string t in tokens)
			{
				token = t.Trim();
				token = token.ToLower();

				// An entry is either "key=value", or a compact form whose last character is the
				// key and whose other characters are the value. For example, "10w" means width 10,
				// "ra" right alignment and "uc" upper case. Entries are lowercased first, so "RA"
				// works too.
				if (token.IndexOf(EQUALS_SIGN_CHAR) > 0)
				{
					string[] o = token.Split(EQUALS_SIGN_CHAR);

					leftSide = o[0].Trim();
					// Only the text between the first and second '=' is used as the value.
					rightSide = o[1].Trim();
				}
				else
				{
					// Single characters and empty pieces, from ";;" or a trailing separator, have
					// no key and value and are skipped.
					if (token.Length < 2)
						continue;

					leftSide = token.Substring(token.Length - 1, 1).Trim();
					rightSide = token.Substring(0, token.Length - 1).Trim();
				}

				FormattingHintInfo fhi;
				_formattingHintInfoMap.TryGetValue(leftSide, out fhi);

				if (fhi == null)
					continue;

				switch (fhi.FormattingHintType)
				{
					case FormattingHintInfo.ALIGNMENT:

						AlignmentHintInfo ahi = (AlignmentHintInfo)fhi;
						if (ahi.HasMapping(rightSide))
							_alignment = ahi.GetAlignment(rightSide);

						break;

					case FormattingHintInfo.CASE:

						CaseHintInfo chi = (CaseHintInfo)fhi;
						if (chi.HasMapping(rightSide))
							_case = chi.GetCase(rightSide);

						break;

					case FormattingHintInfo.MAXIMUM_WIDTH:

						try { _maximumWidth = Int32.Parse(rightSide); }
						catch { }

						break;

					case FormattingHintInfo.MINIMUM_WIDTH:

						try { _minimumWidth = Int32.Parse(rightSide); }
						catch { }

						break;

					case FormattingHintInfo.WIDTH:

						try
						{
							int i = Int32.Parse(rightSide);
							// Width sets both bounds to the same value.
							_maximumWidth = _minimumWidth = i;
						}
						catch { }

						break;
				}
			}

			// The constructor clamps the result, so a minimum above the maximum raises the maximum
			// to match.
			return new FormattingHints(_minimumWidth, _maximumWidth, _alignment, _case);
		}
	}
}
