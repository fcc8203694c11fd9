/*
 * Formats an event as full text. Literal and separator tokens are copied, property tokens are
 * formatted, data tokens go to the DataFormatter, and any other token formats itself. The
 * constructor and the setter both reject null, so the formatter is never null while formatting.
 */
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern.Patterns
{
	internal class FullPattern : Pattern
	{
		private const int DEFAULT_BUFFER_SIZE = 64;
		private const int SAMPLE_FREQUENCY = 5;
		private const int BUFFER_SIZE_RESET_FREQUENCY = 1500;

		private DataFormatter _dataFormatter;

		public FullPattern(string source, DataFormatter dataFormatter)
			: base(source, true, true, false, true, true)
		{
			if (dataFormatter == null)
				throw new ArgumentNullException();

			_dataFormatter = dataFormatter;
		}

		public DataFormatter DataFormatter
		{
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_dataFormatter = value;
			}
		}

		private int _bufferSize = DEFAULT_BUFFER_SIZE;

		public override string Format(Event e)
		{
			// The builder starts at _bufferSize characters and grows as needed.
			StringBuilder sb = new StringBuilder(_bufferSize);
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
					case TokenType.Separator:

						sb.Append(t.Text);

						break;

					case TokenType.ContextProperty:
					case TokenType.EventProperty:

						sb.Append(t.Format(e));

						break;

					case TokenType.Data:

						sb.Append(_dataFormatter.Format(e.Data));

						break;

					default:

						sb.Append(t.Format(e));

						break;
				}
			}
		}
	}
}
