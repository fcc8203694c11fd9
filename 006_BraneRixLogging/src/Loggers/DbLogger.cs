namespace BraneRix.Logging.Loggers {
    #region namespace imports

    using System.Security.Principal;
    using BraneRix.ComponentModel;
    using IData = Lorvitor.ComponentModel.IData;
    using System.Collections.Generic;
    #endregion


    
    /// <summary>
    /// Logger implementation that write events to a database.
    /// </summary>   
    
    public class DbLogger : Logger
    {
        /// <summary>
        /// Null when the logger was built without a data interface; both Write overloads then drop
        /// events silently.
        /// </summary>
        private IData _dataInterface;
        private string _user;


        #region constructors
        /// <summary>
        /// Creates a new instance of DbLogger.
        /// </summary>
        /// <param name="data">Database interface</param>
        /// <param name="identity">User identity</param>
        public DbLogger(IData data, IIdentity identity)
        {
            // Starts empty so a null identity still gives every entry a non-null user name.
            _user = string.Empty;
            if (identity != null)
            {
                _user = identity.Name;
            }
            _dataInterface = data;
            // Buffering lets the base class hand over batches, so the list overload can pass many
            // entries to the data interface in one call.
            base.IsBufferingEnabled = true;

        }
        #endregion


        #region overrides

        /// <summary>
        /// Called when an event is forwarded to this logger.
        /// </summary>
        /// <remarks>
        /// This method is called exactly once per event.
        /// </remarks>
        /// <param name="_event">The event to log.</param>
        protected override void Write(Event _event)
        {
            if (_dataInterface != null)
            {
                // A null Data payload is stored as an empty string rather than null.
                LogEntry entry = new LogEntry (_event.Timestamp , _user , _event.Level.ID   , _event.Level.IDString , _event.Message, _event.Category, (_event.Data == null)? string.Empty : _event.Data.ToString());
                _dataInterface.Write<LogEntry>(entry);
            }
        }


        /// <summary>
        /// Called when a list of events is forwarded to this logger.
        /// </summary>
        /// <remarks>
        /// This method is called exactly once per group of events.
        /// </remarks>
        /// <param name="events">The list of events to log.</param>
        protected override void Write(List<Event> events)
        {
            // Null or empty batches make no call to the data interface.
            if (_dataInterface != null && events != null && events.Count > 0)
            {
                List<LogEntry> list = new List<LogEntry>();
                LogEntry entry;
                foreach (Event _event in events)
                {
                    entry = new LogEntry(
                        _event.Timestamp,
                        _user,
                        _event.Level.ID,
                        _event.Level.IDString,
                        _event.Message,
                        _event.Category,
                        (_event.Data == null) ? string.Empty : _event.Data.ToString());
                    list.Add(entry);
                }
                // The whole batch goes out in one call, so it reaches the data interface together
                // rather than entry by entry.
                _dataInterface.Write<LogEntry>(list);
            }
        }
        #endregion

    }// DbLogger

}//BraneRix.Logging.Loggers
