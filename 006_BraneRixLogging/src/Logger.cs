using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using BraneRix.ComponentModel;
using BraneRix.Logging.Common;
using BraneRix.Logging.Exceptions;
using Utilities = BraneRix.Logging.Common.Utilities;

namespace BraneRix.Logging
{
    /// <summary>
    /// Base for concrete loggers: subclasses supply Write(Event) and may override the resource
    /// hooks and the batch Write. All mutable state is guarded by _monitor, except the buffer
    /// flush, which runs under _writeBufferMonitor so the flushing thread does not hold _monitor
    /// while writing.
    /// </summary>
    public abstract class Logger : ILogger, IExceptionHandler
    {
        /// <summary>
        /// Number of buffered events at which the flushing thread is woken early, before its
        /// interval elapses.
        /// </summary>
        private const int DEFAULT_BUFFER_SIZE = 100;
        /// <summary>
        /// BufferSize never goes below this; smaller values are raised to 5.
        /// </summary>
        private const int MINIMUM_BUFFER_SIZE = 5;

        private const int DEFAULT_AUTO_FLUSH_INTERVAL = 5000; // 5 seconds
        /// <summary>
        /// AutoFlushInterval never goes below this; a request for 200 ms becomes 1000 ms.
        /// </summary>
        private const int MINIMUM_AUTO_FLUSH_INTERVAL = 1000; // 1 second

        /// <summary>
        /// Shared by every logger created while it is set; changing it later does not touch loggers
        /// that already hold the old handler.
        /// </summary>
        private static IExceptionHandler _defaultExceptionHandler = new SilentExceptionHandler();
        protected IExceptionHandler _exceptionHandler = _defaultExceptionHandler;
        
        private readonly System.Collections.Hashtable _registrations = new System.Collections.Hashtable(DEFAULT_BUFFER_SIZE);
        
        /// <summary>
        /// A logger starts closed; nothing is logged until Open succeeds.
        /// </summary>
        protected bool _isClosed = true;

        private bool _isContextEnabled = false;
        private bool _isExceptionAutoFlushEnabled = false;
        private bool _isBufferingEnabled = false;
        
        private FlushingThread _flushingThread = null;
        
        private Level _defaultEventLevel = Level.Info;
        private Level _level = Level.All;
        /// <summary>
        /// Cached copy of _level.Priority so the hot path in LogEvent compares ints; it must be
        /// updated together with _level.
        /// </summary>
        private int _levelPriority = Level.All.Priority;

        private int _bufferSize = DEFAULT_BUFFER_SIZE;
        private List<BufferDataEntry> _dataBuffer = new List<BufferDataEntry>();
        private List<Event> _writeBuffer = new List<Event>();
        private int _autoFlushInterval = DEFAULT_AUTO_FLUSH_INTERVAL;
        
        private ThreadPriority _threadPriority = ThreadPriority.AboveNormal;
        
        protected Encoding _encoding = Encoding.Unicode;
        private Filter _filter = null;
        protected EventFormatter _eventFormatter = null;
        private bool _isIDGenerationEnabled = false;

        /// <summary>
        /// Guards lifecycle, configuration and the data buffer. LogEvent and Flush take it with
        /// explicit Monitor.Enter/Exit, so every exit path there must stay balanced.
        /// </summary>
        protected readonly object _monitor = new object();
        /// <summary>
        /// Serialises flushes so the background thread and an explicit Flush or Close never fill or
        /// write _writeBuffer at the same time.
        /// </summary>
        private readonly object _writeBufferMonitor = new object();
        

        protected Logger()
        {
        }

        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                if (value == null)
                 {
                    throw new ArgumentNullException();
                 }

                 // Subclasses may reject the encoding through UpdateEncoding; the field is only
                 // replaced when they accept it.
                 lock(_monitor)
                    {
                        if (UpdateEncoding(value)) 
                        {
                            _encoding = value;
                        }
                        else
                        {
                        throw new ApplicationException("Invalid encoding");
                        }
                    }
            }
        }

        protected virtual bool UpdateEncoding(Encoding _encoding)
        {
            return true;
        }

        public Filter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }

        public EventFormatter EventFormatter
        {
            get
            {
                lock(_monitor)
                {
                    return _eventFormatter;
                }
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                
                lock(_monitor)
                {
                    // The formatter is bound back to this logger before it becomes current, so it
                    // can be used as soon as it is visible.
                    if (UpdateEventFormatter(value)) 
                    {
                        value.Logger = this;
                        _eventFormatter = value;
                    }
                    else {
                        throw new ApplicationException("Invalid event formatter");
                    }
                }
            }
        }

        protected virtual bool UpdateEventFormatter(EventFormatter _eventFormatter)
        {
            return true;
        }

        public static IExceptionHandler DefaultExceptionHandler
        {
            get
            {
                return _defaultExceptionHandler;
            }
            set
            {
                if (value == null)
                {
                    _defaultExceptionHandler = new SilentExceptionHandler();
                }
                else
                {
                    _defaultExceptionHandler = value;
                }
            }
        }

        public IExceptionHandler ExceptionHandler
        {
            get
            {
                return _exceptionHandler;
            }
            // Null falls back to a new silent handler instead of the shared default, so exceptions
            // are dropped rather than thrown.
            set
            {
                if (value == null)
                {
                    _exceptionHandler = new SilentExceptionHandler();
                }
                else if (value == this)
                {
                    throw new ArgumentException("A logger cannot handle its own exceptions");
                }
                else
                {
                    lock(_monitor)
                    {
                        // When the logger is already open the new handler must be opened now,
                        // because Open will not run again; if opening fails the old handler stays
                        // in place.
                        if (!_isClosed)
                        {
                            try
                            {
                                value.Open();
                            }
                            catch (Exception e)
                            {
                                throw new ApplicationException("Could not open the exception handler: " + e.GetType().FullName + ": " + e.Message);
                            }
                        }

                        _exceptionHandler = value;
                    }
                }
            }
        }

        public Level Level
        {
            get
            {
                return _level;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                lock(_monitor)
                {
                    _level = value;
                    // Level and its cached priority change together under the lock so LogEvent
                    // never sees a mismatched pair.
                    _levelPriority = _level.Priority;
                }
            }
        }

        public bool IsLoggingEnabled
        {
            get
            {
                // Only Level.None counts as disabled here; other levels still filter by priority
                // in LogEvent.
                return (!_isClosed && _level != Level.None);
            }
        }

        public Level DefaultEventLevel
        {
            get
            {
                return _defaultEventLevel;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _defaultEventLevel = value;
            }
        }

        public bool IsContextEnabled
        {
            get
            {
                return _isContextEnabled;
            }
            set
            {
                _isContextEnabled = value;
            }
        }

        public bool IsIDGenerationEnabled
        {
            get { return _isIDGenerationEnabled; }
            set { _isIDGenerationEnabled = value; }
        }

        //
        // ILogger Implementation
        //

        //
        // Assertions
        //
        #region Assertions

        /// <summary>
        /// Test if an assertion holds.  If not, log the error message.
        /// </summary>
        /// <param name="expression">expression to evaluate</param>
        /// <param name="failureMessage">message to log if expression is false</param>
        public void Assert(bool expression, string failureMessage)
        {
            Assert(null, expression, failureMessage, string.Empty);
        }

        /// <summary>
        /// Test if an assertion holds.  If not, log the error message at the indicated level.
        /// </summary>
        /// <param name="level">level to use</param>
        /// <param name="expression">expression to evaluate</param>
        /// <param name="failureMessage">message to log if expression is false</param>
        public void Assert(Level level, bool expression, string failureMessage)
        {
            Assert(level, expression, failureMessage, string.Empty);
        }

        /// <summary>
        /// Test if an assertion holds.  If not, log the failure message, if successful, log the success message
        /// </summary>
        /// <param name="level">level to use, ignored if success message is empty or null</param>
        /// <param name="expression">expression to evaluate</param>
        /// <param name="failureMessage">message to log if expression is false</param>
        /// <param name="successMessage">message to log if expression is true</param>
        public void Assert(Level _level, bool expression, string failureMessage, string successMessage)
        {
            // An empty or null success message means a passing assertion logs nothing. A null
            // level falls back to DefaultEventLevel.
            string message = expression ? successMessage : failureMessage;

            if (!String.IsNullOrEmpty(message))
            {
                LogEvent((_level ?? _defaultEventLevel), message, null, null, null, null);
            }
        }

        /// <summary>
        /// Test if an assertion holds.  If not, log the failure message, if successful, log the success message
        /// </summary>
        /// <param name="level">level to use, ignored if success message is empty or null</param>
        /// <param name="expression">expression to evaluate</param>
        /// <param name="failureMessage">message to log if expression is false</param>
        /// <param name="successMessage">message to log if expression is true</param>
        public void Assert(bool expression, string failureMessage, string successMessage)
        {
            Assert(null, expression, failureMessage, successMessage);
        }

        #endregion

        //
        // Simple logging
        //
        #region Simple Logging

        /// <summary>
        /// Quickly log a message.
        /// </summary>
        /// <param name="message">message to log</param>
        public void Log(string message)
        {
            Log(_defaultEventLevel, message, null, string.Empty, string.Empty, CreateID());
        }

        /// <summary>
        /// Returns true when the event was queued and must not also be written directly. Callers
        /// hold _monitor. Reaching exactly _bufferSize wakes the flusher once; later additions past
        /// that count do not wake it again.
        /// </summary>
        private bool BufferEvent(Context context, Event ev)
        {
            if (_isBufferingEnabled)
            {
                BufferDataEntry dataEntry = new BufferDataEntry(context, ev);
        
                _dataBuffer.Add(dataEntry);

                // Flushing the buffer will occur in another thread
                if (_dataBuffer.Count == _bufferSize)
                {
                    _flushingThread.Awaken();
                }
            }

            return _isBufferingEnabled;
        }

        /// <summary>
        /// Returns null when the filter rejects the event; WriteEvent skips null. A filter that
        /// throws lets the event through.
        /// </summary>
        private Event FilterEvent(Event ev)
        {
            if (_filter != null)
            {
                try
                {
                    return (_filter.Accepts(ev) ? ev : null);
                }
                catch
                {
                    // if the rule is in error, assume the event is to be accepted
                    return ev;
                }
            }
            else
            {
                return ev;
            }
        }

        /// <summary>
        /// Yields an empty string, not null, when ID generation is off, so Flush and the batch Log
        /// do not replace these IDs later.
        /// </summary>
        private string CreateID()
        {
            string id = string.Empty;

            if (_isIDGenerationEnabled)
            {
                id = Utilities.CreateGUID();
            }

            return id;
        }

        /// <summary>
        /// Write failures never reach the caller; they go to the exception handler wrapped with the
        /// failed event.
        /// </summary>
        private void WriteEvent(Event ev)
        {
            if (ev != null)
            {
                try
                {
                    Write(ev);
                }
                catch (Exception e)
                {
                    _exceptionHandler.Handle(new LoggerException(this, ev, e));
                }
            }
        }

        private Context GetCurrentContext()
        {
            Context context = null;

            // only need context if it is enabled
            if (_isContextEnabled)
            {
                // A copy is taken so later changes to the caller's context do not alter what is
                // recorded with this event.
                context = Context.CurrentContext.Copy();
            }

            return context;
        }

        /// <summary>
        /// Called just after Monitor.Enter in LogEvent. It releases the lock when the logger is
        /// closed, and LogEvent then returns without exiting the lock again, so each Enter is
        /// matched with one Exit.
        /// </summary>
        private void TestIfClosed()
        {
            if (_isClosed)
            {
                Monitor.Exit(_monitor);
            }
        }

        /// <summary>
        /// Log a message with a category.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="category">category to log under</param>
        public void Log(string message, string category)
        {
            Log(_defaultEventLevel, message, null, category, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with a level.
        /// </summary>
        /// <param name="level">level to use</param>
        /// <param name="message">a message</param>
        public void Log(Level level, string message)
        {
            Log(level, message, null, string.Empty, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with a level.
        /// </summary>
        /// <param name="level">level to use</param>
        /// <param name="message">message to log</param>
        /// <param name="category">category to log under</param>
        public void Log(Level level, string message, string category)
        {
            Log(level, message, null, category, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with a category and code.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="category">category to log under</param>
        /// <param name="code">code to assign to the event</param>
        public void Log(string message, string category, string code)
        {
            Log(_defaultEventLevel, message, null, category, code, CreateID());
        }

        /// <summary>
        /// Log a message with a category, code and id.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="category">category to log under</param>
        /// <param name="code">code to assign to the event</param>
        public void Log(string message, string category, string code, string id)
        {
            Log(_defaultEventLevel, message, null, category, code, id);
        }

        /// <summary>
        /// Log a message with a category and code and level.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="category">category to log under</param>
        /// <param name="code">code to assign to the event</param>
        /// <param name="level">label to be applied to the event</param>
        public void Log(Level level, string message, string category, string code)
        {
            Log(level, message, null, category, code, CreateID());
        }

        /// <summary>
        /// Log a message with a category and code and level.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="category">category to log under</param>
        /// <param name="code">code to assign to the event</param>
        /// <param name="level">label to be applied to the event</param>
        public void Log(Level level, string message, string category, string code, string id)
        {
            Log(level, message, null, category, code, id);
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(string message, object data)
        {
            Log(_defaultEventLevel, message, data, string.Empty, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(string message, object data, string category)
        {
            Log(_defaultEventLevel, message, data, category, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(Level level, string message, object data)
        {
            Log(level, message, data, string.Empty, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(Level level, string message, object data, string category)
        {
            Log(level, message, data, category, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(string message, object data, string category, string code)
        {
            Log(_defaultEventLevel, message, data, category, code, CreateID());
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(string message, object data, string category, string code, string id)
        {
            Log(_defaultEventLevel, message, data, category, code, id);
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(Level level, string message, object data, string category, string code)
        {
            Log(level, message, data, category, code, CreateID());
        }

        /// <summary>
        /// Log a message with user-defined data.
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="data">object to attach to the event</param>
        public void Log(Level _level, string _message, object _data, string _category, string _code, string _id)
        {
            // An event needs a message or data; with both null nothing is logged. An empty message
            // counts as present.
            if ((_message == null) && (_data == null))
            {
                return;
            }

            LogEvent((_level ?? _defaultEventLevel), _message, _data, _category, _code, _id);
        }

        #endregion

        //
        // Logging through objects
        //
        #region Logging with objects

        /// <summary>
        /// Quickly log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        public void Log(object data)
        {
            Log(_defaultEventLevel, string.Empty, data, string.Empty, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        /// <param name="category">category to log under</param>
        public void Log(object data, string category)
        {
            Log(_defaultEventLevel, string.Empty, data, category, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        public void Log(Level level, object data)
        {
            Log(level, string.Empty, data, string.Empty, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        /// <param name="category">category to log under</param>
        public void Log(Level level, object data, string category)
        {
            Log(level, string.Empty, data, category, string.Empty, CreateID());
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        public void Log(object data, string category, string code)
        {
            Log(_defaultEventLevel, string.Empty, data, category, code, CreateID());
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        public void Log(object data, string category, string code, string id)
        {
            Log(_defaultEventLevel, string.Empty, data, category, code, id);
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        public void Log(Level level, object data, string category, string code)
        {
            Log(level, string.Empty, data, category, code, CreateID());
        }

        /// <summary>
        /// Log a message with an object.
        /// </summary>
        /// <param name="data">object to send</param>
        public void Log(Level level, object data, string category, string code, string id)
        {
            Log(level, string.Empty, data, category, code, id);
        }

        #endregion

        //
        // Exception Logging
        //
        #region Exception Logging

        /// <summary>
        /// Log an exception
        /// </summary>
        /// <param name="exception">exception to log</param>
        public void Log(Exception exception)
        {
            Log(exception, CreateID());
        }

        /// <summary>
        /// Log an exception
        /// </summary>
        /// <param name="exception">exception to log</param>
        public void Log(Exception exception, string id)
        {
            if (exception == null)
            {
                return;
            }

            // With auto-flush on, the exception event is queued and the flusher is woken inside
            // one lock, so the failure and the entries before it are flushed together.
            if (_isExceptionAutoFlushEnabled)
            {
                // in order to properly auto-flush, the fail itself must to also be 
                // logged within the same lock as the synchronous-flush - which means
                // we need to make a DIRECT call to logEvent() on the master-logger
                // WITHIN a lock - otherwise, the thread would be able to release its
                // lock before the log-entry is entered, which means we would have
                // to release our lock 
                lock (_monitor)
                {
                    // Make a direct call to avoid releasing/aquiring lock in midstream
                    LogEvent(Level.Exception, exception.ToString(), null, string.Empty, string.Empty, id);

                    // flush prior to leaving the lock.  this forces the most RECENT
                    // log entries out as soon as something BAD happens.  
                    if (_isBufferingEnabled && (_dataBuffer.Count < _bufferSize))
                    {
                        try
                        {
                            _flushingThread.Awaken();
                        }
                        catch
                        {
                            // we tried...
                        }
                    }
                }
            }
            else
            {
                LogEvent(Level.Exception, exception.ToString(), null, string.Empty, string.Empty, id);
            }
        }

        #endregion

        #region Exception Handling

        /// <summary>
        /// Lets one logger act as another's exception handler by logging the failed event again
        /// here. Exceptions from that attempt go to this logger's own handler, and any failure
        /// there is swallowed so handling cannot throw.
        /// </summary>
        public void Handle(LoggerException e)
        {
            if (e == null)
            {
                return;
            }

            if (e.IsBatchException)
            {
                // Each pass re-logs e.Event, not the matching entry of e.Exceptions, so a batch
                // failure logs the same event Exceptions.Length times.
                for (int index = 0; index < e.Exceptions.Length; index++)
                {
                    Event failedEvent = e.Event;

                    if (failedEvent != null)
                    {
                        try
                        {
                            lock (_monitor)
                            {
                                LogEvent(failedEvent.Level, failedEvent.Message, failedEvent.Data, failedEvent.Category, failedEvent.Code, failedEvent.ID);
                            }
                        }
                        catch (LoggerException inner)
                        {
                            try
                            {
                                _exceptionHandler.Handle(inner);
                            }
                            catch
                            {
                                // ignore
                            }
                        }
                    }
                }

                return;
            }

            Event ev = e.Event;

            try
            {
                LogEvent(ev.Level, ev.Message, ev.Data, ev.Category, ev.Code, ev.ID);
            }
            catch (LoggerException inner)
            {
                try
                {
                    _exceptionHandler.Handle(inner);
                }
                catch
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Level and open-state checks run before the lock so dropped events cost no locking. The
        /// context and timestamp are also taken before the lock, so the timestamp records when the
        /// call was made, not when the lock was won.
        /// </summary>
        private void LogEvent(Level _level, string _message, object _data, string _category, string _code, string _id)
        {
            if (!IsOpen || (_level.Priority < _levelPriority))
            {
                return;
            }

            Context context = GetCurrentContext();
            DateTime timestamp = DateTime.Now;

            Monitor.Enter(_monitor);
            if (_isClosed)
            {
                TestIfClosed();
                return;
            }

            Event ev = new Event(timestamp, _level, _message, _data, _category, _code, _id);

            // Buffered events are filtered only when flushed; unbuffered events are filtered and
            // written right away under the lock.
            if (!BufferEvent(context, ev))
            {
                WriteEvent(FilterEvent(ev));
            }

            Monitor.Exit(_monitor);
        }

        #endregion

        #region Lifecycle Management

        /// <summary>
        /// Order matters: the formatter, the exception handler and the subclass resources are all
        /// ready before the flushing thread starts and before _isClosed turns false. If any step
        /// throws, the logger stays closed.
        /// </summary>
        public void Open()
        {
            lock (_monitor)
            {
                if (!_isClosed)
                {
                    return; // fine - its already open
                }
                
                if (_eventFormatter != null)
                {
                    _eventFormatter.Initialize();
                }

                try
                {
                    _exceptionHandler.Open();
                }
                catch (Exception e)
                {
                    throw new ApplicationException("Could not open exception handler", e);
                }

                AcquireResources();

                if (_isBufferingEnabled)
                {
                    _flushingThread = new FlushingThread(this, _autoFlushInterval, _threadPriority);
                }

                _isClosed = false;
            }
        }

        /// <summary>
        /// The flushing thread is stopped and waited for before the final Flush, so only the remaining
        /// buffered entries are written after it. The exception handler is closed last so it can
        /// still handle failures raised while releasing resources.
        /// </summary>
        public void Close()
        {
            lock (_monitor)
            {
                if (_isClosed)
                {
                    return;
                }

                if (_isBufferingEnabled)
                {
                    // The wait releases _monitor so a flush already under way can finish.
                    _flushingThread.Stop();
                    while (_flushingThread.IsRunning())
                    {
                        Monitor.Wait(_monitor, 10);
                    }

                    if (_isClosed)
                    {
                        return;
                    }
                }

                Flush();

                try
                {
                    ReleaseResources();
                }
                catch
                {
                    // ignore
                }

                // The wait above has already seen the thread finish, so this loop only waits for the
                // running flag to drop.
                if (_isBufferingEnabled)
                {
                    while (_flushingThread.IsRunning())
                    {
                        try
                        {
                            Thread.Sleep(10);
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                }

                try
                {
                    _exceptionHandler.Close();
                }
                catch
                {
                    // ignore
                }

                // Entries the final Flush could not take are discarded here.
                _dataBuffer.Clear();

                _isClosed = true;
            }
        }

        public bool IsOpen
        {
            get
            {
                lock(_monitor)
                {
                    return (!_isClosed);
                }
            }
        }

        #endregion

        #region Buffer Management

        public bool IsBufferingEnabled
        {
            get
            {
                lock(_monitor)
                {
                    return _isBufferingEnabled;
                }
            }
            set
            {
                lock(_monitor)
                {
                    // The flushing thread is created only in Open, so changing buffering while
                    // open would leave _flushingThread out of step with the flag.
                    if (!_isClosed)
                    {
                        throw new ApplicationException("Cannot set this property while the instance is running");
                    }
                    _isBufferingEnabled = value;
                }
            }
        }

        public bool IsExceptionAutoFlushEnabled
        {
            get
            {
                return _isExceptionAutoFlushEnabled;
            }
            set
            {
                _isExceptionAutoFlushEnabled = value;
            }
        }

        public int BufferSize
        {
            get
            {
                return _bufferSize;
            }                           
            set
            {
                lock(_monitor)
                {
                    if (IsOpen)
                    {
                        throw new ApplicationException("Cannot set this property while the logger is open");
                    }

                    // Requests below 5 are raised, so a buffer of 0 or a negative size cannot
                    // occur.
                    _bufferSize = Math.Max(value, MINIMUM_BUFFER_SIZE);
                }
            }
        }

        public int BufferCount
        {
            get
            {
                lock(_monitor)
                {
                    return _dataBuffer.Count;
                }
            }
        }

        public int AutoFlushInterval
        {
            get
            {
                lock(_monitor)
                {
                    return _autoFlushInterval;
                }
            }
            set
            {
                int actualValue = Math.Max(value, MINIMUM_AUTO_FLUSH_INTERVAL);

                lock(_monitor)
                {
                    _autoFlushInterval = actualValue;

                    // The interval takes effect on the live thread at once. A shorter interval
                    // also flushes now, so entries queued under the longer wait are not held back.
                    if (!_isClosed && _isBufferingEnabled)
                    {
                        // Increase the interval first, flush second; 
                        // Reverse if decreasing interval.
                        int oldInterval = _flushingThread.FlushInterval;
                        _flushingThread.FlushInterval = actualValue;

                        if (oldInterval > actualValue)
                        {
                            Flush();
                        }
                    }
                }
            }
        }

        public ThreadPriority ThreadPriority
        {
            get
            {
                return _threadPriority;
            }
            set
            {
                lock(_monitor)
                {
                    if (!_isClosed)
                    {
                        throw new ApplicationException("Cannot set this property while the logger is open");
                    }

                    _threadPriority = value;
                }
            }
        }

        /// <summary>
        /// The pending entries are taken from _dataBuffer under _monitor, and _writeBufferMonitor is
        /// entered before _monitor is released, so batches are written in order; events logged
        /// during the write are left for the next flush.
        /// </summary>
        public void Flush()
        {
            Monitor.Enter(_monitor);
            if (_isClosed || (_dataBuffer.Count == 0))
            {
                Monitor.Exit(_monitor);
                return;
            }
            List<BufferDataEntry> entries = new List<BufferDataEntry>(_dataBuffer);
            _dataBuffer.Clear();

            Monitor.Enter(_writeBufferMonitor);
            Monitor.Exit(_monitor);
            try
            {
                Event ev;
                string eventID;
                Filter filter = _filter; // to avoid excessive dereferencing

                foreach (BufferDataEntry entry in entries)
                {
                    ev = entry.Event;

                    // Only null IDs are filled in; an empty ID from CreateID is kept as is.
                    if (_isIDGenerationEnabled)
                    {
                        eventID = ev.ID;
                        if (eventID == null)
                        {
                            eventID = Utilities.CreateGUID();
                        }
                        ev.ID = eventID;
                    }

                    if (filter != null)
                    {
                        // Unlike FilterEvent, a filter that throws here drops the event.
                        try
                        {
                            if (filter.Accepts(ev))
                            {
                                _writeBuffer.Add(ev);
                            }
                            continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    _writeBuffer.Add(ev);
                }

                if (_writeBuffer.Count > 0)
                {
                    try
                    {
                        Write(_writeBuffer);
                    }
                    catch (LoggerException e)
                    {
                        try
                        {
                            _exceptionHandler.Handle(e);
                        }
                        catch
                        {
                            // ignore
                        }

                    }
                    catch (Exception e)
                    {
                        foreach (Event failed in _writeBuffer)
                        {
                            try
                            {
                                _exceptionHandler.Handle(new LoggerException(this, failed, e));
                            }
                            catch
                            {
                                // ignore
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // a really bad error
            }
            finally
            {
                // The write buffer is cleared even when Write failed, so failed events are not
                // retried by the next flush.
                _writeBuffer.Clear();
                Monitor.Exit(_writeBufferMonitor);
            }
        }

        #endregion

        /// <summary>
        /// Batch entry point: applies the level, ID and filter rules to each event and writes the
        /// accepted ones in one batch. Here a filter that throws keeps the event, as FilterEvent
        /// does.
        /// </summary>
        private void Log(List<Event> events)
        {
            Monitor.Enter(_monitor);
            var eveList = new List<Event>();
            if (_isIDGenerationEnabled)
            {
                if (_filter == null)
                {
                    foreach (Event ev in events)
                    {
                        if (ev.Level.Priority >= _level.Priority)
                        {
                            if (ev.ID == null)
                            {
                                ev.ID = Utilities.CreateGUID();
                            }
                            eveList.Add(ev);
                        }
                    }
                }
                else
                {
                    foreach (Event ev in events)
                    {
                        if (ev.Level.Priority >= _level.Priority)
                        {
                            if (ev.ID == null)
                            {
                                ev.ID = Utilities.CreateGUID();
                            }
                            try
                            {
                                if (_filter.Accepts(ev))
                                {
                                    eveList.Add(ev);
                                }
                            }
                            catch
                            {
                                eveList.Add(ev);
                            }
                        }
                    }
                }
            }
            else
            {
                if (_filter == null)
                {
                    foreach (Event ev in events)
                    {
                        if (ev.Level.Priority >= _level.Priority)
                        {
                            eveList.Add(ev);
                        }
                    }
                }
                else
                {
                    foreach (Event ev in events)
                    {
                        if (ev.Level.Priority >= _level.Priority)
                        {
                            try
                            {
                                if (_filter.Accepts(ev))
                                {
                                    eveList.Add(ev);
                                }
                            }
                            catch
                            {
                                eveList.Add(ev);
                            }
                        }
                    }
                }
            }
            if (eveList.Count > 0)
            {
                try
                {
                    Write(eveList);
                }
                catch (LoggerException e)
                {
                    _exceptionHandler.Handle(e);
                }
            }
            Monitor.Exit(_monitor);
        }

        //
        // Internal methods
        //
        protected abstract void Write(Event _event);

        protected virtual void AcquireResources()
        {
        }

        protected virtual void ReleaseResources()
        {
        }

        /// <summary>
        /// Default batch write sends events one at a time, so one failure does not stop the rest.
        /// </summary>
        protected virtual void Write(List<Event> events)
        {
            foreach (Event ev in events)
            {
                try
                {
                    Write(ev);
                }
                catch (Exception e)
                {
                    _exceptionHandler.Handle(new LoggerException(this, ev, e));
                }
            }
        }

        /// <summary>
        /// Closing from the finalizer stops the background thread and flushes buffered entries; any
        /// exception is swallowed because it cannot be reported from the finalizer.
        /// </summary>
        ~Logger()
        {
            try
            {
                Close();
            }
            catch
            {
                // well, nothing we can do about this
            }
        }

        #region Logger Members

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="data">The data.</param>
        public void Info(string message, string category, object data)
        {
            this.Log(Level.Info, message, data, category);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public void Info(string message, string category)
        {
            this.Log(Level.Info, message, category);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="data">The data.</param>
        public void Info(string message, object data)
        {
            this.Log(Level.Info, message, data);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Info(string message)
        {
            this.Log(Level.Info, message);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="data">The data.</param>
        public void Warning(string message, string category, object data)
        {
            this.Log(Level.Warning, message, data, category);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public void Warning(string message, string category)
        {
            this.Log(Level.Warning, message, category);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="data">The data.</param>
        public void Warning(string message, object data)
        {
            this.Log(Level.Warning, message, data);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Warning(string message)
        {
            this.Log(Level.Warning, message);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="data">The data.</param>
        public void Error(string message, string category, object data)
        {
            this.Log(Level.Exception, message, data, category);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public void Error(string message, string category)
        {
            this.Log(Level.Exception, message, category);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="data">The data.</param>
        public void Error(string message, object data)
        {
            this.Log(Level.Exception, message, data);
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Error(string message)
        {
            this.Log(Level.Exception, message);
        }
        #endregion

        public void WriteIsWaiting()
        {
        }

        /// <summary>
        /// Background worker that calls Flush each interval or when Awaken pulses it. A pulse sent
        /// while it is busy flushing is lost, so that batch waits until the next timeout.
        /// </summary>
        private class FlushingThread
        {
            Thread thread;
            Logger logger;
            object monitor = new object();
            bool running = true;
            bool interrupted = false;
            int flushInterval;

            public FlushingThread(Logger _logger, int _flushInterval, ThreadPriority _priority)
            {
                this.logger = _logger;
                this.flushInterval = _flushInterval;
                thread = new Thread(new ThreadStart(this.Run));
                thread.IsBackground = true;
                thread.Priority = _priority;

                thread.Start();
            }

            public int FlushInterval
            {
                get
                {
                    return flushInterval;
                }
                set
                {
                    flushInterval = value;
                }
            }

            public void Stop()
            {
                lock (monitor)
                {
                    // Repeated Stop calls send only one pulse.
                    if (!interrupted) // if stop has been issued more than once, don't stop again
                    {
                        interrupted = true;

                        // stop it from waiting so that we can end it
                        Monitor.Pulse(monitor);
                    }
                }
            }

            public void StopAndWait()
            {
                Stop();
                thread.Join();
            }

            public bool IsRunning()
            {
                return (running);
            }

            public void Awaken()
            {
                lock (monitor)
                {
                    try
                    {
                        Monitor.Pulse(monitor);
                    }
                    catch
                    {
                        // just in case
                    }
                }
            }

            private void Run()
            {
                while (!interrupted)
                {
                    try
                    {
                        lock (monitor)
                        {
                            // The timeout doubles as the flush period; a change to FlushInterval
                            // applies from the next wait.
                            Monitor.Wait(monitor, flushInterval);
                        }
                    }
                    catch
                    {
                        // just in case
                    }

                    // A flush is skipped once a stop has been requested; Close does the final
                    // flush itself.
                    if (!interrupted)
                    {
                        try
                        {
                            logger.Flush();
                        }
                        catch
                        {
                            // just in case
                        }
                    }
                }

                running = false;
            }

            ~FlushingThread()
            {
                this.Stop();
            }
        }
    }
}
