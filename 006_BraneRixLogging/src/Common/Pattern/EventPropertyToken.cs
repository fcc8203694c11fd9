/*
 * Renders one property of a logging event as text: a level field, an identifier, or part of its
 * timestamp. Level, ID, category, code and the month and weekday names go through the same width,
 * alignment and case handling as the context token. The numeric date and time parts, the composed
 * date, time and timestamp strings, and the time zone return early and skip that handling. Name
 * tables and time zone strings are copied from Constants into static fields once, when the type
 * initializes. Each instance keeps only its property type and formatting settings.
 */
using BraneRix.Logging;
using System;
using System.Text;

namespace BraneRix.Logging.Common.Pattern
{
    internal sealed class EventPropertyToken : Token
    {
        private const char COLON_CHAR = ':';
        private const char HYPHEN_CHAR = '-';
        private const char PERIOD_CHAR = '.';
        private const char SPACE_CHAR = ' ';
        /// <summary>
        /// Cached once per type; both strings were computed by Constants from the local zone, so
        /// every token shares them.
        /// </summary>
        private static string timeZone = Constants.ISO_8601_TIME_ZONE;

        private static string daylightSavingsTimeZone = Constants.ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE;

        /// <summary>
        /// These hold the copies handed out by Constants, so indexing here never touches the shared
        /// tables; the month arrays keep the blank slot 0.
        /// </summary>
        private static string[] monthNames = Constants.MonthNames;
        private static string[] monthShortNames = Constants.MonthShortNames;
        private static string[] weekdayNames = Constants.WeekdayNames;
        private static string[] weekdayShortNames = Constants.WeekdayShortNames;
        private Alignment _alignment;
        private Case _case;
        private int _minimumWidth;
        private int _maximumWidth;
        private EventPropertyType _propertyType;

        private EventPropertyToken()
        {
        }

        public EventPropertyToken(EventPropertyType propertyType, string text, int minimumWidth, int maximumWidth, Alignment alignment, Case caseObject)
        {
            _type = TokenType.EventProperty;
            _propertyType = propertyType;
            _text = text;
            // Same clamping as the other width tokens: a negative minimum becomes 0, and the
            // maximum is never below the minimum.
            _minimumWidth = Math.Max(minimumWidth, 0);
            _maximumWidth = Math.Max(_minimumWidth, maximumWidth);
            _alignment = alignment;
            _case = caseObject;
        }

        public EventPropertyType PropertyType
        {
            get
            {
                return _propertyType;
            }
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
            string eventProperty = null;

            switch (_propertyType)
            {
                case EventPropertyType.LevelID:
                    eventProperty = e.Level.IDString;
                    break;

                case EventPropertyType.LevelName:
                    eventProperty = e.Level.Name;
                    break;

                case EventPropertyType.LevelPriority:
                    eventProperty = e.Level.PriorityString;
                    break;

                case EventPropertyType.ID:
                    eventProperty = e.ID;
                    break;

                case EventPropertyType.Category:
                    eventProperty = e.Category;
                    break;

                case EventPropertyType.Code:
                    eventProperty = e.Code;
                    break;

                // Numeric parts return at once, so minimum width, maximum width and case do not
                // apply to them. Values are not zero-padded; for example, minute 5 prints as 5.
                case EventPropertyType.Year:
                    return e.Timestamp.Year.ToString();

                case EventPropertyType.Month:
                    return e.Timestamp.Month.ToString();

                case EventPropertyType.Day:
                    return e.Timestamp.Day.ToString();

                case EventPropertyType.Hour:
                    return e.Timestamp.Hour.ToString();

                case EventPropertyType.Minute:
                    return e.Timestamp.Minute.ToString();

                case EventPropertyType.Second:
                    return e.Timestamp.Second.ToString();

                case EventPropertyType.Millisecond:
                    return e.Timestamp.Millisecond.ToString();

                // Parts are joined as year-month-day without zero padding, so month 3 and day 5
                // end in -3-5. The 10 passed to StringBuilder is only an initial capacity.
                case EventPropertyType.Date:
                    StringBuilder datetime = new StringBuilder(10);
                    datetime.Append(e.Timestamp.Year.ToString()).Append(HYPHEN_CHAR);
                    datetime.Append(e.Timestamp.Month).Append(HYPHEN_CHAR);
                    datetime.Append(e.Timestamp.Day);
                    return datetime.ToString();

                // Hour:minute:second.millisecond, unpadded, so 9 h 5 m 7 s 42 ms prints as
                // 9:5:7.42.
                case EventPropertyType.Time:
                    StringBuilder time = new StringBuilder(12);
                    time.Append(e.Timestamp.Hour).Append(COLON_CHAR);
                    time.Append(e.Timestamp.Minute).Append(COLON_CHAR);
                    time.Append(e.Timestamp.Second).Append(PERIOD_CHAR);
                    time.Append(e.Timestamp.Millisecond);
                    return time.ToString();

                // Combines the date and time layouts above with a space between them; like them,
                // it returns before width and case handling.
                case EventPropertyType.Timestamp:
                    StringBuilder timestamp = new StringBuilder(23);
                    timestamp.Append(e.Timestamp.Year.ToString()).Append(HYPHEN_CHAR);
                    timestamp.Append(e.Timestamp.Month).Append(HYPHEN_CHAR);
                    timestamp.Append(e.Timestamp.Day).Append(SPACE_CHAR);
                    timestamp.Append(e.Timestamp.Hour).Append(COLON_CHAR);
                    timestamp.Append(e.Timestamp.Minute).Append(COLON_CHAR);
                    timestamp.Append(e.Timestamp.Second).Append(PERIOD_CHAR);
                    timestamp.Append(e.Timestamp.Millisecond);
                    return timestamp.ToString();

                // Chooses between the two cached offsets by calendar position only. Months 1 to 3,
                // 11 and 12, April 1 and 2, and October 30 and 31 return the value taken from
                // January. Every other day returns the value taken from July. The year is not
                // consulted.
                case EventPropertyType.TimeZone:
                    switch (e.Timestamp.Month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            return daylightSavingsTimeZone;

                        case 4:
                            if (e.Timestamp.Day > 2)
                            {
                                return timeZone;
                            }
                            else
                            {
                                return daylightSavingsTimeZone;
                            }

                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            return timeZone;

                        case 10:
                            if (e.Timestamp.Day < 30)
                            {
                                return timeZone;
                            }
                            else
                            {
                                return daylightSavingsTimeZone;
                            }

                        case 11:
                        case 12:
                            return daylightSavingsTimeZone;
                        // DateTime.Month is always 1 to 12, so no real timestamp reaches this
                        // branch; it keeps the outer case from falling through.
                        default:
                            return timeZone;
                    }

                case EventPropertyType.MonthName:
                    // Month 1 to 12 indexes directly past the blank slot 0; the name then gets the
                    // usual padding, truncation and case.
                    eventProperty = monthNames[e.Timestamp.Month];
                    break;

                case EventPropertyType.MonthShortName:
                    eventProperty = monthShortNames[e.Timestamp.Month];
                    break;

                case EventPropertyType.Weekday:
                    // DayOfWeek counts Sunday as 0, so adding 1 numbers the week from Sunday = 1
                    // to Saturday = 7.
                    return ((int)e.Timestamp.DayOfWeek + 1).ToString();

                case EventPropertyType.WeekdayName:
                    // Indexed by the raw DayOfWeek value, matching the Sunday-first order of the
                    // Constants table.
                    eventProperty = weekdayNames[(int)(e.Timestamp.DayOfWeek)];
                    break;

                case EventPropertyType.WeekdayShortName:
                    eventProperty = weekdayShortNames[(int)(e.Timestamp.DayOfWeek)];
                    break;

                case EventPropertyType.DayOfYear:
                    return e.Timestamp.DayOfYear.ToString();

                // Integer division by 7 plus 1: days 1 to 6 give 1, days 7 to 13 give 2, and day
                // 31 gives 5.
                case EventPropertyType.WeekOfMonth:
                    return (e.Timestamp.Day / 7 + 1).ToString();

                // Same arithmetic on the day of year: days 1 to 6 give 1, day 7 gives 2, and days
                // 364 to 366 give 53.
                case EventPropertyType.WeekOfYear:
                    return (e.Timestamp.DayOfYear / 7 + 1).ToString();
            }

            // A null value, including any property type not matched above, prints as blanks of the
            // minimum width, or as an empty string when that width is 0.
            if (eventProperty == null)
            {
                if (_minimumWidth == 0)
                {
                    eventProperty = string.Empty;
                }
                else
                {
                    eventProperty = string.Empty.PadLeft(_minimumWidth, SPACE_CHAR);
                }
            }
            else
            {
                if (eventProperty.Length < _minimumWidth)
                {
                    switch (_alignment)
                    {
                        case Alignment.Center:
                            // Centering example: width 8 and "WARN" give (8-4)/2 = 2 leading
                            // spaces and 2 trailing, "  WARN  ". An odd remainder lands on the
                            // right.
                            int spaceLength = (_minimumWidth - eventProperty.Length) / 2;
                            if (spaceLength > 0)
                            {
                                eventProperty = eventProperty.PadLeft(eventProperty.Length + spaceLength, SPACE_CHAR);
                            }
                            eventProperty = eventProperty.PadRight(_minimumWidth, SPACE_CHAR);
                            break;

                        case Alignment.Left:
                            eventProperty = eventProperty.PadRight(_minimumWidth, SPACE_CHAR);
                            break;

                        case Alignment.Right:
                            eventProperty = eventProperty.PadLeft(_minimumWidth, SPACE_CHAR);
                            break;

                        case Alignment.Default:
                            eventProperty = eventProperty.PadRight(_minimumWidth, SPACE_CHAR);
                            break;
                    }
                }
                else if (eventProperty.Length > _maximumWidth)
                {
                    // Cuts to the first maximum-width characters with no ellipsis, unlike the
                    // message token.
                    eventProperty = eventProperty.Substring(0, _maximumWidth);
                }
            }

            // Case conversion is applied after sizing, using the current culture.
            switch (_case)
            {
                case Case.Lower:
                    eventProperty = eventProperty.ToLower();
                    break;

                case Case.Upper:
                    eventProperty = eventProperty.ToUpper();
                    break;
                case Case.Default:
                    break;
            }
            return eventProperty;
        }

        public override void Format(Event e, StringBuilder sb)
        {
            // Appends the string produced by the overload above.
            sb.Append(Format(e));
        }

        private static string GetLocalTimeZone(int month, int day)
        {
            switch (month)
            {
                case 1:
                case 2:
                case 3:
                    return daylightSavingsTimeZone;

                case 4:
                    if (day > 2)
                    {
                        return timeZone;
                    }
                    else
                    {
                        return daylightSavingsTimeZone;
                    }

                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    return timeZone;

                case 10:
                    if (day < 30)
                    {
                        return timeZone;
                    }
                    else
                    {
                        return daylightSavingsTimeZone;
                    }

                case 11:
                case 12:
                    return daylightSavingsTimeZone;
            }
            return timeZone;
        }
    }
}
