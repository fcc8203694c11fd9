/*
 * Base for every pattern token: stores a type tag and text, and by default both Format overloads
 * emit that text for any event. The width-aware tokens override them to render event data.
 */
using BraneRix.Logging;
using System.Text;

namespace BraneRix.Logging.Common.Pattern
{
	internal abstract class Token
	{
		protected TokenType _type;
		protected string _text = string.Empty;

		protected Token()
		{
		}

		public TokenType Type
		{
			get
			{
				return _type;
			}
		}

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		public virtual void Format(Event e, StringBuilder sb)
		{
			sb.Append(_text);
		}

		public virtual string Format(Event e)
		{
			return _text;
		}
	}
}
