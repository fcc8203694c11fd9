/*
 * Renders the event's message text into a sized field. Empty or null messages become blanks, short
 * ones are padded according to alignment, and long ones are cut, with a trailing ellipsis when the
 * maximum width allows it. Case conversion runs last, and the StringBuilder overload appends the
 * same result.
 */
using BraneRix.Logging;
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern
{
    internal sealed class MessageToken : Token
    {
        private const string ELLIPSIS = "...";
        private const char SPACE_CHAR = ' ';
        private Alignment _alignment;
        private Case _case;
        private int _minimumWidth;
        private int _maximumWidth;

        private MessageToken()
        {
        }

        public MessageToken(string text, int minimumWidth, int maximumWidth, Alignment alignment, Case caseObject)
        {
            _type = TokenType.Message;
            _text = text;
            // A negative minimum becomes 0 and the maximum is lifted to at least the minimum, so
            // Format can compare against both without further checks.
            _minimumWidth = Math.Max(minimumWidth, 0);
            _maximumWidth = Math.Max(_minimumWidth, maximumWidth);
            _alignment = alignment;
            _case = caseObject;
        }

        public Alignment Alignment
        {
            get
            {
                return _alignment;
            }
        }

        public Case Case
        {
            get
            {
                return _case;
            }
        }

        public int MinimumWidth
        {
            get
            {
                return _minimumWidth;
            }
        }

        public int MaximumWidth
        {
            get
            {
                return _maximumWidth;
            }
        }

        public override string Format(Event e)
        {
            string message = e.Message;

            // An empty message is treated like a null one: the output is the minimum width in
            // spaces, or empty when that width is 0.
            if (string.IsNullOrEmpty(message))
            {
                if (_minimumWidth == 0)
                {
                    message = string.Empty;
                }
                else
                {
                    message = string.Empty.PadLeft(_minimumWidth, SPACE_CHAR);
                }
            }
            else
            {
                if (message.Length < _minimumWidth)
                {
                    switch (_alignment)
                    {
                        case Alignment.Center:
                            // With width 9 and "hello", (9-5)/2 = 2 spaces go before and 2 after;
                            // an odd leftover space would go on the right.
                            int spaceLength = (_minimumWidth - message.Length) / 2;
                            if (spaceLength > 0)
                            {
                                message = message.PadLeft(message.Length + spaceLength, SPACE_CHAR);
                            }
                            message = message.PadRight(_minimumWidth, SPACE_CHAR);
                            break;

                        case Alignment.Left:
                            message = message.PadRight(_minimumWidth, SPACE_CHAR);
                            break;

                        case Alignment.Right:
                            message = message.PadLeft(_minimumWidth, SPACE_CHAR);
                            break;

                        case Alignment.Default:
                            message = message.PadRight(_minimumWidth, SPACE_CHAR);
                            break;
                    }
                }
                else if (message.Length > _maximumWidth)
                {
                    // Above 7, the last three positions become "...": a maximum of 10 keeps 7
                    // characters plus the ellipsis, exactly 10 in all. At 7 or below the text is
                    // cut plainly; for example, a maximum of 5 keeps 5 characters.
                    if (_maximumWidth > 7)
                    {
                        message = message.Substring(0, _maximumWidth - 3) + ELLIPSIS;
                    }
                    else
                    {
                        message = message.Substring(0, _maximumWidth);
                    }
                }
            }

            // Upper or lower case is applied to the final sized text, including the ellipsis and
            // padding, using current-culture rules.
            switch (_case)
            {
                case Case.Lower:
                    message = message.ToLower();
                    break;

                case Case.Upper:
                    message = message.ToUpper();
                    break;
                case Case.Default:
                    break;
            }
            return message;
        }

        public override void Format(Event e, StringBuilder sb)
        {
            sb.Append(Format(e));
        }
    }
}
