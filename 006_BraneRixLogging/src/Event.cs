using System;

namespace BraneRix.Logging
{
    /// <summary>
    /// One logged event: when, at which level, the message, the attached data, category, code and
    /// id, and the context of the thread that logged it (set when the event is buffered).
    /// </summary>
    public class Event
    {
        public Event(DateTime timestamp, Level level, string message, object data, string category, string code, string id)
        {
            Timestamp = timestamp;
            Level = level;
            Message = message;
            Data = data;
            Category = category;
            Code = code;
            ID = id;
        }

        public Event(Level level, string message, object data, string category, string code)
            : this(DateTime.Now, level, message, data, category, code, null)
        {
        }

        public DateTime Timestamp { get; }
        public Level Level { get; }
        public string Message { get; }
        public object Data { get; }
        public string Category { get; }
        public string Code { get; }
        public string ID { get; set; }
        public Context Context { get; set; }
    }
}
