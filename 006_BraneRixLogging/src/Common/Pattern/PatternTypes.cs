namespace BraneRix.Logging.Common.Pattern
{
    /// <summary>The kinds of token a pattern is parsed into.</summary>
    internal enum TokenType { Text, Separator, ContextProperty, EventProperty, Event, Message, Data }

    /// <summary>How a token's text is aligned within its minimum width.</summary>
    public enum Alignment { Default, Left, Right, Center }

    /// <summary>How a token's text is cased (Default leaves it as it is).</summary>
    public enum Case { Default, Lower, Upper, HeadsDownCamel, HeadsUpCamel }

    /// <summary>The properties of the logging thread's <see cref="Context"/> a token can show.</summary>
    public enum ContextPropertyType { ApplicationName, SystemName, UserName, ThreadName, ThreadPriority, Property }

    /// <summary>The properties of an <see cref="Event"/> a token can show.</summary>
    public enum EventPropertyType
    {
        LevelID, LevelName, LevelPriority, ID, Category, Code,
        Year, Month, Day, Hour, Minute, Second, Millisecond, Date, Time, Timestamp, TimeZone,
        MonthName, MonthShortName, Weekday, WeekdayName, WeekdayShortName, DayOfYear, WeekOfMonth, WeekOfYear
    }
}
