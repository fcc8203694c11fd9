using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Illustrates how a module may record entries into its own log, using the same process, without
    /// have to open, close and maintain additional files. The module names each category as prefix when
    /// created (at start time). Logs have time-stamps, but that is shown in the log itself.
    /// </summary>
    public class RecordingLogger : ILogger
    {
        private string _Prefix;
        private ILogger _BaseLogger;

        public RecordingLogger(ILogger baseLogger, string name)
        {
            _BaseLogger = baseLogger;
            _Prefix = name;
        }

        /// <summary>
        /// Each message gets this logger's prefix so its lines can be told apart from others in the
        /// shared log.
        /// </summary>
        private string GetPrefixedMessage( string message )
        {
            // An empty name gives "1"; for example the name "7" gives the prefix "R7".
            string prefix = string.IsNullOrEmpty(_Prefix) ? "1" : string.Format("R{0}", _Prefix);
            // Threads are not an issue here, because the baseLogger is the one keepinge track of writing context.
            return string.Format("({0}:{1}", prefix, message);
        }

        public void Info(string message, string category, object data)
        {
            // All overloads end here, so the prefix is added exactly once per message.
            _BaseLogger.Info( GetPrefixedMessage(message), category, data );
        }

        public void Info(string message, string category)
        {
            Info(message, category, null);
        }

        public void Info(string message, object data)
        {
            Info(message, null, data);
        }

        public void Info(string message)
        {
            Info(message, null, null);
        }

        public void Warning(string message, string category, object data)
        {
            _BaseLogger.Warning( GetPrefixedMessage(message), category, data );
        }

        public void Warning(string message, string category)
        {
            Warning(message, category, null);
        }

        public void Warning(string message, object data)
        {
            Warning(message, null, data);
        }

        public void Warning(string message)
        {
            Warning(message, null, null);
        }

        public void Error(string message, string category, object data)
        {
            _BaseLogger.Error( GetPrefixedMessage(message), category, data );
        }

        public void Error(string message, string category)
        {
            Error(message, category, null);
        }

        public void Error(string message, object data)
        {
            Error(message, null, data);
        }

        public void Error(string message)
        {
            Error(message, null, null);
        }

        /// <summary>
        /// Check if the logger is opened or not.
        /// </summary>
        public bool IsOpen
        {
            get { return _BaseLogger.IsOpen; }
        }

        /// <summary>
        /// Open the logger.
        /// </summary>
        public void Open()
        {
            // Open and Close act on the shared base logger, so they affect every user of that
            // logger.
            _BaseLogger.Open();
        }

        /// <summary>
        /// Close the logger.
        /// </summary>
        public void Close()
        {
            _BaseLogger.Close();
        }
        public void WriteIsWaiting()
        {
            _BaseLogger.WriteIsWaiting();
        }
    }
}
