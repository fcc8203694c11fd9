using System;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using BraneRix.Logging.Common;

namespace BraneRix.Logging
{
	/// <summary>
	/// Holds information about the thread and environment in which log entries are created.
	/// </summary>
	public abstract class Context
	{
        /// <summary>The name of the thread in which this Context was created.</summary>
        protected string _threadName;
        /// <summary>The priority of the thread in which this Context was created.</summary>
        protected System.Threading.ThreadPriority _threadPriority;
        /// <summary>The culture of the thread in which this Context was created.</summary>
        protected CultureInfo _culture;
        /// <summary>The UI culture of the thread in which this Context was created.</summary>
        protected CultureInfo _uiCulture;
        /// <summary>The name of the system at the time this Context was created.</summary>
        protected string _systemName;
        /// <summary>The name of the application at the time this Context was created.</summary>
        protected string _applicationName;
        /// <summary>The name of the user at the time this Context was created.</summary>
        protected string _userName;

        /// <summary>
        /// Determines whether the properties of this Context can be changed.
        /// </summary>
        /// <value><c>true</c> if this Context is mutable; otherwise, <c>false</c>.</value>
        public abstract bool IsMutable { get; }

        #region Properties { get; }
        /// <summary>
        /// Gets the property names in this Context.
        /// </summary>
        /// <value>The property names.</value>
        public abstract string[] PropertyNames { get; }

        /// <summary>
        /// Gets the number of properties in this Context.
        /// </summary>
        /// <value>The property count.</value>
        public abstract int PropertyCount { get; }

        /// <summary>
        /// Gets the property name at the specified index.
        /// </summary>
        /// <param name="index">The index of the property name.</param>
        public abstract string GetPropertyName(int index);
        /// <summary>
        /// Gets the property value at the specified index.
        /// </summary>
        /// <param name="index">The index of the property value.</param>
        public abstract string GetProperty(int index);
        /// <summary>
        /// Gets the value of the named property in the context.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public abstract string GetProperty(string propertyName);
        #endregion Properties { get; }

        #region Operations
        /// <summary>
        /// Rereads the properties of the <code>Thread</code> and <code>Environment</code> in which this Context is executing.
        /// </summary>
        public abstract void Refresh();
        /// <summary>
        /// Removes all properties from this Context.
        /// </summary>
        public abstract void ClearProperties();
        /// <summary>
        /// Removes the named property from this context.
        /// </summary>
        /// <param name="propertyName">The property to remove.</param>
        public abstract void RemoveProperty(string propertyName);
        /// <summary>
        /// Sets a named property in this Context.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value.</param>
        public abstract void SetProperty(string propertyName, string propertyValue);
        /// <summary>
        /// Returns a snapshot whose properties can no longer change; a snapshot returns itself, so
        /// copying it again never allocates.
        /// </summary>
        public abstract Context Copy();
        #endregion Operations

        #region CurrentContext { get; }
		/// <summary>
		/// Gets the current <code>Context</code> object, creating one if it doesn't exist.
		/// </summary>
        /// <remarks>
        /// This property is thread safe.
        /// </remarks>
        public static Context CurrentContext
        {
            get
            {
                // The slot name is fixed for the life of the process, so every call on the same
                // thread finds the same slot, and each thread gets its own value in it.
                LocalDataStoreSlot logContextSlot = Thread.GetNamedDataSlot(GUID);
                Context logContext = (Context)Thread.GetData(logContextSlot);
                // The first access on a thread creates its context, so the thread, culture and
                // priority it records are those of the reading thread at that moment.
                if (logContext == null)
                {
					// Only mutable contexts are ever stored in the slot; immutable ones exist only
					// as the result of Copy.
					logContext = new MutableContext();
                    Thread.SetData(logContextSlot, logContext);
                }
                return logContext;
            }
        }
		#endregion CurrentContext { get; }
		#region Overridden Implementations of Properties
		#region ApplicationName { get; set; }
		/// <summary>
        /// Gets or sets the application name.
		/// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }
        #endregion

        #region SystemName { get; set; }
        /// <summary>
        /// Gets or sets the name of the system.
        /// </summary>
        public string SystemName
        {
            get { return _systemName; }
            set { _systemName = value; }
        }
        #endregion

        #region UserName { get; set; }
		/// <summary>
        /// Gets or sets the user name.
		/// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        #endregion

        #region ThreadName { get; }
        /// <summary>
        /// Gets the name of the thread in which this <code>Context</code> was created.
        /// </summary>
        public string ThreadName
        {
            get { return _threadName; }
		}
		#endregion ThreadName { get; }

        #region Culture { get; }
        /// <summary>
        /// Gets the culture of the thread in which this <code>Context</code> was created.
        /// </summary>
        public CultureInfo Culture
        {
            get { return _culture; }
        }
        #endregion Culture { get; }

        #region UICulture { get; }
        /// <summary>
        /// Gets the UI culture of the thread in which this <code>Context</code> was created.
        /// </summary>
        public CultureInfo UICulture
        {
            get { return _uiCulture; }
        }
        #endregion UICulture { get; }

        #region ThreadPriority { get; }
        /// <summary>
        /// Gets the priority of the thread in which this <code>Context</code> was created.
        /// </summary>
        public System.Threading.ThreadPriority ThreadPriority
        {
            get { return _threadPriority; }
        }
        #endregion ThreadPriority { get; }
		#endregion Properties

		#region Mutable Context
        /// <summary>
        /// Holds the per-thread context that can change; it is only reachable through the thread
        /// data slot and is not locked, so only its own thread should change it.
        /// </summary>
        private sealed class MutableContext : Context
        {
            #region Properties
            /// <summary>
            /// Keys are kept in ordinal sorted order, so the index-based getters and PropertyNames
            /// always list names alphabetically.
            /// </summary>
            private SortedList<string, string> _properties;
            #endregion Properties

            public MutableContext()
            {
                _properties = new SortedList<string, string>();
                UpdateThreadInfo();
            }

            /// <summary>
            /// Captures the calling thread's state, so Refresh must run on the thread that owns
            /// this context or it will record another thread's values.
            /// </summary>
            private void UpdateThreadInfo()
            {
                Thread thread = Thread.CurrentThread;
                _threadName = thread.Name;
                _culture = thread.CurrentCulture;
                _uiCulture = thread.CurrentUICulture;
                _threadPriority = thread.Priority;

                // A system name set before the first context is made is reused here, and an empty
                // one falls back to the machine name further down.
                _systemName = _defaultSystemName;
                _userName = System.Environment.UserName;
                // This is empty for most hosted and console domains; the domain friendly name is
                // then used with a known file extension removed, e.g. "Service.EXE" becomes
                // "Service".
                _applicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName;
                if (string.IsNullOrEmpty(_applicationName))
                {
                    _applicationName = Thread.GetDomain().FriendlyName;
                    // The comparison is done on a lower-cased copy so extensions match in any
                    // case, while the cut is made on the original string so its casing is kept.
                    string lower = _applicationName.ToLower();
                    foreach (string fileEx in FILE_EXTENSIONS)
                    {
                        if (lower.EndsWith(fileEx))
                        {
                            _applicationName = _applicationName.Substring(0, _applicationName.Length - fileEx.Length);
                            // Only the first matching extension is removed, so "a.dll.exe" becomes
                            // "a.dll".
                            break;
                        }
                    }
                }

                if (string.IsNullOrEmpty(_systemName))
                {
                    _systemName = System.Environment.MachineName;
                }
                if (string.IsNullOrEmpty(_userName))
                {
                    _userName = System.Environment.UserName;
                }
            }

            #region Properties
            public override int PropertyCount
            {
                get { return _properties.Count; }
            }

            public override string[] PropertyNames
            {
                get
                {
                    string[] propertyNames = new string[_properties.Keys.Count];
                    _properties.Keys.CopyTo(propertyNames, 0);
                    return propertyNames;
                }
            }

            public override string GetPropertyName(int index)
            {
                return _properties.Keys[index];
            }

            public override string GetProperty(int index)
            {
                return _properties.Values[index];
            }

            public override string GetProperty(string propertyName)
            {
                // Throws KeyNotFoundException for an unknown name, while the snapshot returns null
                // in the same case.
                return _properties[propertyName];
            }
            #endregion Properties

            #region Operations
            public override void Refresh()
            {
                UpdateThreadInfo();
            }

            public override void ClearProperties()
            {
                _properties.Clear();
            }

            public override void RemoveProperty(string propertyName)
            {
                _properties.Remove(propertyName);
            }

            /// <summary>
            /// Setting a name that is already present does nothing, so the first value is kept;
            /// call RemoveProperty first to replace it.
            /// </summary>
            public override void SetProperty(string propertyName, string propertyValue)
            {
                if (!_properties.ContainsKey(propertyName))
                {
                    _properties.Add(propertyName, propertyValue);
                }
            }

            public override Context Copy()
            {
                // Hands this context to the snapshot constructor, which reads the fields directly,
                // so this must stay a MutableContext.
                return new ImmutableContext(this);
            }
            #endregion Operations

            public override bool IsMutable { get { return true; } }
        }
        #endregion Mutable Context

        #region Immutable Context
        /// <summary>
        /// A frozen copy of a context: every operation that would change it does nothing and makes
        /// no error, so callers can use either kind without checking IsMutable.
        /// </summary>
        private sealed class ImmutableContext : Context
        {
            #region Properties
            private string[] propertyNames;
            private string[] propertyValues;
            #endregion Properties

            public ImmutableContext(MutableContext context)
			{
				_threadName = context._threadName;
                _culture = context._culture;
                _uiCulture = context._uiCulture;
                _threadPriority = context._threadPriority;
                _applicationName = context._applicationName;
                _systemName = context._systemName;
                _userName = context._userName;

                // Uses PropertyNames, which returns a new array, so later changes to the source do
                // not reach this snapshot; values are looked up by name in the same sorted order,
                // so index i matches in both arrays.
                propertyNames = context.PropertyNames;
                if (propertyNames.Length == 0)
                {
                    // The shared empty array is returned for every empty snapshot, so nothing may
                    // write into it.
                    propertyValues = EMPTY_STRING_ARRAY;
                }
                else
                {
                    propertyValues = new string[propertyNames.Length];
                    for (int i = 0; i < propertyValues.Length; i++)
                    {
                        propertyValues[i] = context.GetProperty(propertyNames[i]);
                    }
                }
            }

            #region Properties
            public override int PropertyCount
            {
                get { return propertyNames.Length; }
            }

            /// <summary>
            /// Returns a copy so callers can't alter the snapshot through the array it hands out.
            /// </summary>
            public override string[] PropertyNames
            {
                get
                {
                    int count = propertyNames.Length;
                    if (count == 0) return EMPTY_STRING_ARRAY;
                    string[] copy = new string[count];
                    Array.Copy(propertyNames, 0, copy, 0, count);
                    return copy;
                }
            }

            public override string GetPropertyName(int index)
            {
                return propertyNames[index];
            }

            public override string GetProperty(int index)
            {
                return propertyValues[index];
            }

            public override string GetProperty(string propertyName)
            {
                // A linear ordinal search; an unknown name gives null rather than an exception.
                for (int i = 0; i < propertyNames.Length; i++)
                {
                    if (propertyNames[i].Equals(propertyName))
                    {
                        return propertyValues[i];
                    }
                }
                return null;
            }
            #endregion Properties

            #region Operations
            public override void Refresh()
            {
            }

            public override void ClearProperties()
            {
            }

            public override void RemoveProperty(string propertyName)
            {
            }

            public override void SetProperty(string propertyName, string propertyValue)
            {
            }

            public override Context Copy()
            {
                return this;
            }
            #endregion Operations

            public override bool IsMutable { get { return false; } }
        }
        #endregion Immutable Context

        #region Miscellaneous
        /// <summary>
        /// Shared by all contexts; it must stay empty.
        /// </summary>
        protected static string[] EMPTY_STRING_ARRAY = new string[] { };
        private static string[] FILE_EXTENSIONS = new string[] { ".asp", ".aspx", ".dll", ".exe" };

        // This guid is used to produce consistent data slot name. A data slot is allocated for each thread and the
        // context information is stored in the data slot hence inherit inheriting self management capability.
        private static readonly string GUID = System.Guid.NewGuid().ToString().ToUpper().Substring(0, 16);
        /// <summary>
        /// Read once when the class is first used; setting SystemName on one context does not
        /// change this default.
        /// </summary>
        protected static string _defaultSystemName = System.Environment.MachineName;
        #endregion Miscellaneous
    }
}
