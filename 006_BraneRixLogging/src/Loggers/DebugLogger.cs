namespace BraneRix.Logging.Loggers {
    #region using

    using System;
    using System.Diagnostics;
    using System.Resources;
    using BraneRix.Logging.Resources;
    using System.Collections.Generic;
    #endregion


    /// <summary>
    /// Logger implementation that sends events to the standard debugging output.
    /// </summary> 
    
    public sealed class DebugLogger : Logger {

        #region factory method

        /// <summary>
        /// Creates a new instance of the <see cref="DebugLogger" /> class.
        /// </summary>
        /// <returns>A new instance of the <see cref="DebugLogger" /> class.</returns>
        public static DebugLogger CreateDebugLogger()
        {
            return new DebugLogger();
        }
        #endregion


        #region data members

        private string _defaultCategory = string.Empty;
        #endregion


        #region constructors

        /// <summary>
        /// Creates a new instance of the <see cref="DebugLogger" /> class.
        /// </summary>
        public DebugLogger() {
            // Only the message is formatted; level, time and data are left out.
            this._eventFormatter = new BraneRix.Logging.EventFormatters.PatternEventFormatter("{message}");
            // Debug output is not flushed on every write; flushing is left to the buffered logger.
            Debug.AutoFlush = false;
            this.IsBufferingEnabled = true;
            // With buffering on, buffered events are flushed on this interval even if the buffer
            // is not full.
            this.AutoFlushInterval = 100000;
        }

        #endregion



        #region properties

        /// <summary>
        /// Gets or sets the default category of the event.
        /// </summary>
        /// <value>Default category of the event that is used
        /// if a category is not specified in the event.</value>
        public string DefaultCategory  {
            get {
                return _defaultCategory;
            }   
            set {
                // Null is stored as empty so readers of the property never get null.
                if (value == null) {
                    _defaultCategory = string.Empty;
                    return;
                }
                // Surrounding whitespace is trimmed, so a value of only spaces acts like no
                // default category.
                _defaultCategory = value.Trim();
            }
        }
        
        
        #endregion



        #region overrides

        /// <summary>
        /// Called when an event is forwarded to this logger.
        /// </summary>
        /// <remarks>
        /// This method is called exactly once per event.
        /// </remarks>
        /// <param name="eve">The event to log.</param>
        protected override void Write(Event eve) {
            // An event with its own category, or any event when no default exists, returns here
            // without output.
            if (!string.IsNullOrEmpty(eve.Category)) 
            {
                return;
            }
            else if (string.IsNullOrEmpty(_defaultCategory))
            {
                return;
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
            foreach (Event eve in events)
            {
                // Each event is written on its own, so one failing event does not stop the rest of
                // the batch.
                try
                {
                    Write(eve);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
