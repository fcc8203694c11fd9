/*
 * Literal text token; it overrides nothing, so formatting returns its stored text unchanged.
 */
using BraneRix.Logging;

namespace BraneRix.Logging.Common.Pattern
{
	internal sealed class DataToken : Token
	{
		private DataToken()
		{
		}

		public DataToken(string text)
		{
			_type = TokenType.Data;
			_text = text;
		}
	}
}
