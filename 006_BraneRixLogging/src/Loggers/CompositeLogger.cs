using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.Logging.Loggers
{
    /// <summary>
    /// CompositeLogger - forwards events to its child loggers
    /// </summary>
    public sealed class CompositeLogger : Logger
    {
        private List<ILogger> _children = new List<ILogger>();
        private readonly object _childMonitor = new object();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CompositeLogger()
        {
            Level = Level.All;
            // The default constructor buffers, flushing every 15 seconds. The batch Write below is
            // empty, so events flushed from the buffer are never forwarded to the children.
            IsBufferingEnabled = true; 
            AutoFlushInterval = 15000;

            _eventFormatter = compositeLoggerEventFormatter;
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="logger1">child logger</param>
        public CompositeLogger(Logger logger1)
            : this(new Logger[] { logger1 })
        {
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="logger1">child logger</param>
        /// <param name="logger2">child logger</param>
        public CompositeLogger(Logger logger1, Logger logger2)
            : this(new Logger[] { logger1, logger2 })
        {
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="logger1">child logger</param>
        /// <param name="logger2">child logger</param>
        /// <param name="logger3">child logger</param>
        public CompositeLogger(Logger logger1, Logger logger2, Logger logger3)
            : this(new Logger[] { logger1, logger2, logger3 })
        {
        }

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="children">child loggers</param>
        public CompositeLogger(Logger[] children)
        {
            if ((children != null) && (children.Length > 0))
            {
                foreach (Logger logger in children)
                {
                    AddChild(logger);
                }
            }

            Level = Level.All;
            // The child-list constructors do not buffer, so each event is forwarded synchronously
            // in Write(Event).
            IsBufferingEnabled = false;

            _eventFormatter = compositeLoggerEventFormatter;
        }

        /// <summary>
        /// Add a child ILogger.
        /// </summary>
        /// <param name="child">child logger to add</param>
        public void AddChild(ILogger child)
        {
            if (child == null)
            {
                throw new ArgumentNullException();
            }

            lock (_childMonitor)
            {
                if (!_children.Contains(child))
                {
                    // A child added after the composite has opened is opened now; children added
                    // earlier are opened by AcquireResources.
                    if ((!_isClosed) && (!child.IsOpen))
                    {
                        // open the child if we are active and the child is not yet opened
                        child.Open();
                    }

                    _children.Add(child);
                }
            }
        }

        /// <summary>
        /// Remove a child ILogger.
        /// </summary>
        /// <param name="child">child logger to remove</param>
        public void RemoveChild(ILogger child)
        {
            if (child == null)
            {
                throw new ArgumentNullException();
            }

            lock (_childMonitor)
            {
            	_children.Remove(child);
            }
        }

        /// <summary>
        /// Clear all registered children-loggers.
        /// </summary>
        public void ClearChildren()
        {

            lock (_childMonitor)
            {
            	_children.Clear();
            }
        }

        /// <summary>
        /// Test if a specific logger is a child of this logger.
        /// </summary>
        /// <param name="child">child logger</param>
        /// <returns>true if child; false otherwise</returns>
        public bool HasChild(ILogger child)
        {
            if (child == null)
            {
                throw new ArgumentNullException();
            }

            bool retval;
            lock (_childMonitor)
            {
            	retval = _children.Contains(child);
            }

            return (retval);
        }

        /// <summary>
        /// Get the number of children-loggers
        /// </summary>
        public int ChildCount
        {
            get
            {
                int count;
                lock (_childMonitor)
                {
                    count = _children.Count;
                }
                return (count);
            }
        }

        /// <summary>
        /// Get the array of children-loggers
        /// </summary>
        public ILogger[] Children
        {
            get
            {
                ILogger[] narray;
                lock (_childMonitor)
                {
                    narray = _children.ToArray();
                }
                return (narray);
            }
        }

        /// <summary>
        /// Get a ILogger by its index.
        /// </summary>
        /// <param name="index">0-based index of the child</param>
        /// <returns>memeber at index</returns>
        /// <exception cref="IndexOutOfRangeException">index &lt; 0 or &gt;= number of childs</exception>
        public ILogger GetChildAt(int index)
        {
            if (index < 0)
            {
                throw new IndexOutOfRangeException();
            }

            ILogger logger;
            lock(_childMonitor)
            {
            	logger = _children[index];
            }
            
            return (logger);
        }

        //
        // Implemented members
        //
        protected override void AcquireResources()
        {
            lock (_childMonitor)
            {
            	// Opens the children in order; if one throws, Open fails and later children stay
            	// closed. Every ILogger in the list is opened.
            	foreach (ILogger child in _children)
	            {
    	        		child.Open();
                }
            }
        }

        protected override void ReleaseResources()
        {
            lock (_childMonitor)
            {
	            foreach (ILogger child in _children)
    	        {
        	            try
            	        {
                	        child.Close();
                    	}
	                    catch
    	                {
        	            }
                }
            }
        }

        protected override void Write(Event eve)
        {
            if (_children.Count > 0)
            {
                System.Threading.Monitor.Enter(_childMonitor);
                try
                {
                foreach (ILogger child in _children)
                {
                    // Full Logger children receive every field. Other ILogger children receive
                    // only the message, and only for the Info, Warning and Exception levels;
                    // events at any other level are dropped for them.
                    if (child is Logger)
                    {
                        ((Logger)child).Log(eve.Level, eve.Message, eve.Data, eve.Category, eve.Code, eve.ID);
                    }
                    else
                    {
                        if (eve.Level.CompareTo(Level.Info) == 0) child.Info(eve.Message);
                        else if (eve.Level.CompareTo(Level.Warning) == 0) child.Warning(eve.Message);
                        else if (eve.Level.CompareTo(Level.Exception) == 0) child.Error(eve.Message);
                    }
                }
                }
                finally
                {
                    System.Threading.Monitor.Exit(_childMonitor);
                }
            }
        }

        protected override void Write(List<Event> events)
        {
        }

        public static CompositeLogger CreateCompositeLogger(Logger childLogger1, Logger childLogger2)
        {
            CompositeLogger logger = new CompositeLogger(childLogger1, childLogger2);
            return logger;
        }

        public static CompositeLogger CreateCompositeLogger(Logger childLogger1, Logger childLogger2, Logger childLogger3)
        {
            CompositeLogger logger = new CompositeLogger(childLogger1, childLogger2, childLogger3);
            return logger;
        }

        private static EventFormatter compositeLoggerEventFormatter = new EmptyEventFormatter();

        private sealed class EmptyEventFormatter : EventFormatter
        {
            private const string BLANK_STRING = "";

            public override string Format(Event _event)
            {
                return BLANK_STRING;
            }

            public override string GetEventListHeader()
            {
                return null;
            }

            public override string GetEventListFooter()
            {
                return null;
            }
        }
    }
}
