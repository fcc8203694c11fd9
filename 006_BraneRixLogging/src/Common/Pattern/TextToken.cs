/*
 * Literal text token, used between placeholders and for empty patterns.
 */
namespace BraneRix.Logging.Common.Pattern
{
	internal sealed class TextToken : Token
	{
		private TextToken() { }
		public TextToken(string text)
		{
			_type = TokenType.Text;
			_text = text;
		}
	}
}
