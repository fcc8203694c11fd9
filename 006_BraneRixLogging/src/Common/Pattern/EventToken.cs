/*
 * Token marked as the event kind; it keeps only text and formats through Token's default,
 * returning that text.
 */
using BraneRix.Logging;

namespace BraneRix.Logging.Common.Pattern
{
	internal sealed class EventToken : Token
	{
		private EventToken()
		{
		}

		public EventToken(string text)
		{
			_type = TokenType.Event;
			_text = text;
		}
	}
}
