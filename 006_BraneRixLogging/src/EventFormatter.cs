using System.Text;
using BraneRix.Logging.Common;

namespace BraneRix.Logging
{
    /// <summary>
    /// Base of the event formatters: turns an <see cref="Event"/> into text, with a suffix after
    /// each event, a data formatter for the attached data, and an optional list header/footer.
    /// A changed suffix, data formatter or encoding is taken only when the subclass's Update hook
    /// accepts it.
    /// </summary>
    public abstract partial class EventFormatter
    {
        protected DataFormatter _dataFormatter;
        protected string _suffix = string.Empty;
        protected Encoding _encoding = Encoding.Unicode;
        protected readonly object _monitor = new object();

        public abstract string Format(Event _event);

        public virtual string GetEventListHeader() { return string.Empty; }

        public virtual string GetEventListFooter() { return string.Empty; }

        /// <summary>Called by the logger when it opens.</summary>
        public virtual void Initialize() { }

        public string Suffix
        {
            get { return _suffix; }
            set { lock (_monitor) { if (UpdateSuffix(value)) _suffix = value; } }
        }

        public DataFormatter DataFormatter
        {
            get { return _dataFormatter; }
            set { lock (_monitor) { if (UpdateDataFormatter(value)) _dataFormatter = value; } }
        }

        public Encoding Encoding
        {
            get { return _encoding; }
            set { lock (_monitor) { if (UpdateEncoding(value)) _encoding = value; } }
        }

        protected virtual bool UpdateSuffix(string _newSuffix) { return true; }

        protected virtual bool UpdateDataFormatter(DataFormatter _newDataFormatter) { return _newDataFormatter != null; }

        protected virtual bool UpdateEncoding(Encoding _newEncoding) { return _newEncoding != null; }

        /// <summary>
        /// The same month/day approximation as DataFormatter's: standard zone from 3 April to
        /// 29 October, daylight-savings zone otherwise.
        /// </summary>
        protected static string GetLocalTimeZone(int month, int day)
        {
            bool dst = month < 4 || month > 10 || (month == 4 && day <= 2) || (month == 10 && day >= 30);
            return dst ? Constants.ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE : Constants.ISO_8601_TIME_ZONE;
        }
    }
}
