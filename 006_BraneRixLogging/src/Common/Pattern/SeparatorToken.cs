/*
 * Literal token typed as a separator, which FilePathPattern collapses when repeated.
 */
namespace BraneRix.Logging.Common.Pattern
{
	internal sealed class SeparatorToken : Token
	{
		private SeparatorToken() { }
		public SeparatorToken(string text)
		{
			_type = TokenType.Separator;
			_text = text;
		}
	}
}
