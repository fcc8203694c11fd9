/*
 * Formats an event into a short line from literal text, separators, context and event properties
 * and the message. Tokens of any other kind, such as data, are left out because the switch has no
 * default.
 */
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern.Patterns
{
	internal sealed class SummaryPattern : Pattern
	{
		public SummaryPattern(string source) : base(source, true, true, false, true, false) { }
		public override string Format(Event e)
		{
			StringBuilder sb = new StringBuilder(80);
			Format(e, sb);
			return sb.ToString();
		}

		public override void Format(Event e, StringBuilder sb)
		{
			foreach (Token t in _tokens)
			{
				switch (t.Type)
				{
					case TokenType.Text:

						sb.Append(t.Text);

						break;

					case TokenType.Separator:

						sb.Append(t.Text);

						break;

					case TokenType.ContextProperty:

						t.Format(e, sb);

						break;

					case TokenType.EventProperty:

						t.Format(e, sb);

						break;

					case TokenType.Message:

						((MessageToken)t).Format(e, sb);

						break;
				}
			}
		}
	}
}
