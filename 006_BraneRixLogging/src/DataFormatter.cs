/*
 * Holds the settings and helpers shared by formatters that turn objects into text: the words for
 * booleans, numeric and date format patterns, a maximum depth, an output encoding, sorting
 * switches and a table of per-type TypeFormatter objects. Subclasses supply Format and Copy and
 * use the protected helpers to collect an enumerable's elements or a dictionary's keys, sorted or
 * in enumeration order. Each numeric pattern setter first formats sample values with the new
 * pattern, then, under the shared _monitor lock, stores it and copies it into any related pattern
 * that is still empty. Each TypeFormatter is registered for one exact type and is given a
 * reference back to this formatter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.Logging.Common;
using Constants = BraneRix.Logging.Common.Constants;

namespace BraneRix.Logging
{
	[BraneRix.ComponentModel.Component(IsConfigurable=true)]
    public abstract class DataFormatter
    {
        #region TypeName Constants
        /// <summary>
        /// These Type objects are resolved by name once, when the class is initialized, and are
        /// shared by every subclass.
        /// </summary>
        protected static readonly Type STRING = Type.GetType("System.String");
        protected static readonly Type BOOLEAN = Type.GetType("System.Boolean");
        protected static readonly Type BYTE = Type.GetType("System.Byte");
        protected static readonly Type SBYTE = Type.GetType("System.SByte");
        protected static readonly Type INT16 = Type.GetType("System.Int16");
        protected static readonly Type UINT16 = Type.GetType("System.UInt16");
        protected static readonly Type INT32 = Type.GetType("System.Int32");
        protected static readonly Type UINT32 = Type.GetType("System.UInt32");
        protected static readonly Type INT64 = Type.GetType("System.Int64");
        protected static readonly Type UINT64 = Type.GetType("System.UInt64");
        protected static readonly Type CHAR = Type.GetType("System.Char");
        protected static readonly Type DOUBLE = Type.GetType("System.Double");
        protected static readonly Type SINGLE = Type.GetType("System.Single");
        protected static readonly Type DECIMAL = Type.GetType("System.Decimal");
        protected static readonly Type DATE_TIME = Type.GetType("System.DateTime");
        protected static readonly Type TIMESPAN = Type.GetType("System.TimeSpan");
        protected static readonly Type XML_DOCUMENT = Type.GetType("System.Xml.XmlDocument");

        /// <summary>
        /// Static copies of the shared ISO 8601 zone constants; GetLocalTimeZone picks one of these
        /// two.
        /// </summary>
        private static string TimeZone = Constants.ISO_8601_TIME_ZONE;
        private static string DaylightSavingsTimeZone = Constants.ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE;
        private const string DEFAULT_TRUE_VALUE = "true";
        private const string DEFAULT_FALSE_VALUE = "false";        
        #endregion TypeName Constants        

        #region Properties
        private int _maximumDepth = 20;
        
        private Encoding _encoding = System.Text.Encoding.Unicode;
        /// <summary>
        /// Registered formatters keyed by their supported type; TypeComparer gives the table its
        /// ordering, so TypeFormatters lists them in that order rather than in the order they were
        /// added.
        /// </summary>
        private SortedList<Type, TypeFormatter> _typeFormatters = new SortedList<Type, TypeFormatter>(new TypeComparer());
        protected string _trueValue = DEFAULT_TRUE_VALUE;
        protected string _falseValue = DEFAULT_FALSE_VALUE;
        /// <summary>
        /// The empty string means no pattern has been chosen yet; the numeric setters treat empty
        /// or null as unset when they copy one pattern into another.
        /// </summary>
        protected string _dateTimeFormat = string.Empty;
        protected string _decimalFormat = string.Empty;
        protected string _doubleFormat = string.Empty;
        protected string _floatFormat = string.Empty;
        protected string _integerFormat = string.Empty;
        protected string _longFormat = string.Empty;
        protected bool _isKeySortingEnabled = false;
        protected bool _isListSortingEnabled = false;

        /// <summary>
        /// Lock shared by the numeric format properties, the type formatter table and the Encoding
        /// setter, so a pattern change and its copies into related patterns happen as one step.
        /// </summary>
        protected object _monitor = new object();
        #endregion Properties

        #region Operations
        public abstract string Format(object o);

        public abstract void Format(object o, StringBuilder sb);

        public abstract DataFormatter Copy();
        #endregion Operations        

        #region MaximumDepth { get; set; }
        [BraneRix.ComponentModel.Property(Name="MaximumDepth")]
        public int MaximumDepth
        {
            get { return _maximumDepth; }
            // Negative values are clamped, so setting -5 stores 0.
            set { _maximumDepth = Math.Max(0, value); }
        }
        #endregion MaximumDepth { get; set; }

        #region TrueValue { get; set; }
        [BraneRix.ComponentModel.Property(Name="TrueValue")]
        public string TrueValue
        {
            get { return _trueValue; }
            set { _trueValue = value; }
        }
        #endregion TrueValue { get; set; }

        #region FalseValue { get; set; }
        [BraneRix.ComponentModel.Property(Name="FalseValue")]
        public string FalseValue
        {
            get { return _falseValue; }
            set { _falseValue = value; }
        }
        #endregion FalseValue { get; set; }

        #region DateTimeFormat { get; set; }
        [BraneRix.ComponentModel.Property]
        public string DateTimeFormat
        {
            get { return _dateTimeFormat; }
            set
            {
                // The result is discarded; the call runs only so that an invalid pattern throws
                // FormatException before the field changes.
                if (value != null) DateTime.Now.ToString(value);
                _dateTimeFormat = value;
            }
        }
        #endregion DateTimeFormat { get; set; }

        #region DecimalFormat { get; set; }
        public string DecimalFormat
        {
            get
            {
                lock (_monitor)
                {
                    return _decimalFormat;
                }
            }
            set
            {
                // A null value skips the test and is stored, and it is also copied into any
                // related pattern that is still empty.
                if (value != null)
                {
                    decimal testDec = 1000.0001m;
                    // Formatting a sample value makes an invalid pattern throw here, before the
                    // lock is taken and before any field changes.
                    testDec.ToString(value);
                }

                lock (_monitor)
                {
                    _decimalFormat = value;
                    // Only empty patterns are filled. On a fresh formatter, setting DecimalFormat
                    // to "0.00" also sets FloatFormat and DoubleFormat to "0.00"; setting
                    // DoubleFormat to "0.0" afterwards changes only the double pattern, because
                    // the other two are no longer empty.
                    if (string.IsNullOrEmpty(_floatFormat)) _floatFormat = value;
                    if (string.IsNullOrEmpty(_doubleFormat)) _doubleFormat = value;
                }
            }
        }
        #endregion DecimalFormat { get; set; }

        #region DoubleFormat { get; set; }
        public string DoubleFormat
        {
            get
            {
                lock (_monitor)
                {
                    return _doubleFormat;
                }
            }
            set
            {
                if (value != null)
                {
                    decimal maxDoubleDec = Decimal.MaxValue;
                    // The pattern is tried at both extremes so that it must handle the largest and
                    // the most negative values without throwing.
                    maxDoubleDec.ToString(value);
                    decimal minDoubleDec = Decimal.MinValue;
                    minDoubleDec.ToString(value);
                }

                lock (_monitor)
                {
                    _doubleFormat = value;
                    // Same rule as DecimalFormat: the new pattern is copied only into the float
                    // and decimal patterns that are still unset.
                    if (string.IsNullOrEmpty(_floatFormat)) _floatFormat = _doubleFormat;
                    if (string.IsNullOrEmpty(_decimalFormat)) _decimalFormat = _doubleFormat;
                }
            }
        }
        #endregion DoubleFormat { get; set; }

        #region FloatFormat { get; set; }
        public string FloatFormat
        {
            get
            {
                lock (_monitor)
                {
                    return _floatFormat;
                }
            }
            set
            {
                if (value != null)
                {
                    float maxFloat = Single.MaxValue;
                    // Testing at Single.MaxValue and Single.MinValue covers both signs at the
                    // largest magnitude.
                    maxFloat.ToString(value);
                    float minFloat = Single.MinValue;
                    minFloat.ToString(value);
                }

                lock (_monitor)
                {
                    _floatFormat = value;
                    if (string.IsNullOrEmpty(_doubleFormat)) _doubleFormat = _floatFormat;
                    if (string.IsNullOrEmpty(_decimalFormat)) _decimalFormat = _floatFormat;
                }
            }
        }
        #endregion FloatFormat { get; set; }

        #region IntegerFormat { get; set; }
        public string IntegerFormat
        {
            get
            {
                lock (_monitor)
                {
                    return _integerFormat;
                }
            }
            set
            {
                if (value != null)
                {
                    // Signed and unsigned extremes are both tried because one integer pattern is
                    // meant to serve both kinds of value.
                    int maxInt = Int32.MaxValue;
                    maxInt.ToString(value);
                    int minInt = Int32.MinValue;
                    minInt.ToString(value);
                    uint maxUint = UInt32.MaxValue;
                    maxUint.ToString(value);
                    uint minUint = UInt32.MinValue;
                    minUint.ToString(value);
                }

                lock (_monitor)
                {
                    _integerFormat = value;
                    // Integer and long patterns seed each other the same way: whichever is set
                    // first also fills the other while it is empty.
                    if (string.IsNullOrEmpty(_longFormat)) _longFormat = _integerFormat;
                }
            }
        }
        #endregion IntegerFormat { get; set; }

        #region LongFormat { get; set; }
        public string LongFormat
        {
            get
            {
                lock (_monitor)
                {
                    return _longFormat;
                }
            }
            set
            {
                if (value != null)
                {
                    // All four 64-bit extremes must format without throwing before the pattern is
                    // accepted.
                    long maxLong = Int64.MaxValue;
                    maxLong.ToString(value);
                    long minLong = Int64.MinValue;
                    minLong.ToString(value);
                    ulong maxUlong = UInt64.MaxValue;
                    maxUlong.ToString(value);
                    ulong minUlong = UInt64.MinValue;
                    minUlong.ToString(value);
                }

                lock (_monitor)
                {
                    _longFormat = value;
                    // Mirrors IntegerFormat, so setting LongFormat to "N0" on a fresh formatter
                    // also sets IntegerFormat to "N0".
                    if (string.IsNullOrEmpty(_integerFormat)) _integerFormat = _longFormat;
                }
            }
        }
        #endregion LongFormat { get; set; }

        #region Type Formatters
        public void AddTypeFormatter(TypeFormatter typeFormatter)
        {
            // Registration needs a formatter that reports a supported type; a missing formatter or
            // a null type is rejected before the lock is taken.
            if (typeFormatter == null)
            {
                throw new ArgumentNullException();
            }
            Type typeName = typeFormatter.SupportedType;
            if (typeName == null)
            {
                throw new ArgumentException("No supported data type");
            }

            lock (_monitor)
            {
                // Each type can have only one formatter; registering a second one for the same
                // type throws rather than replacing the first.
                if (_typeFormatters.ContainsKey(typeName))
                {
                    throw new InvalidOperationException("Type " + typeName + " already has a supporting TypeFormatter");
                }
                // The back reference is set before the entry is added, inside the lock, so a
                // formatter is in the table only once it points back to this formatter.
                typeFormatter.DataFormatter = this;
                _typeFormatters.Add(typeName, typeFormatter);
            }
        }

        [BraneRix.ComponentModel.Property(Name="TypeFormatter")]
        public TypeFormatter[] TypeFormatters
        {
            get
            {
                TypeFormatter[] typeFormatters;
                lock (_monitor)
                {
                    // The values are copied into a new array under the lock, so callers get a
                    // snapshot that later registrations do not change.
                    typeFormatters = new TypeFormatter[_typeFormatters.Values.Count];
                    _typeFormatters.Values.CopyTo(typeFormatters, 0);
                }
                return typeFormatters;
            }
        }

        public TypeFormatter GetTypeFormatter(Type dataType)
        {
            lock (_monitor)
            {
                // The lookup is by exact type, so a formatter registered for a base type is not
                // returned for a derived type; an unregistered type gives null.
                return _typeFormatters.ContainsKey(dataType) ? _typeFormatters[dataType] : null;
            }
        }

        /// <summary>
        /// Orders types by name so the sorted table can use them as keys.
        /// </summary>
        private sealed class TypeComparer : IComparer<Type>
        {
            public int Compare(Type x, Type y)
            {
                // Equal references compare as equal; otherwise a null type sorts before any
                // non-null one.
                if (x == y) return 0;
                if (x == null) return -1;
                if (y == null) return 1;
                // Ordinal comparison of the assembly-qualified name falls back to the full name
                // and then the simple name when a type has no assembly-qualified name, for example
                // a generic type parameter.
                return string.CompareOrdinal(x.AssemblyQualifiedName ?? x.FullName ?? x.Name,
                    y.AssemblyQualifiedName ?? y.FullName ?? y.Name);
            }
        }
        #endregion Type Formatters

        #region Encoding { get; set; }
        public Encoding Encoding
        {
            get { return _encoding; }
            set
            {
                // Null is rejected before the lock; any other encoding is stored only if
                // UpdateEncoding accepts it, otherwise ArgumentException is thrown and the current
                // encoding is kept.
                if (value == null) throw new ArgumentNullException();
                lock (_monitor)
                {
                    if (UpdateEncoding(value))
                    {
                        _encoding = value;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid encoding");
                    }
                }
            }
        }

        /// <summary>
        /// Called under _monitor before the new encoding is stored; returning false makes the
        /// Encoding setter throw. The base version accepts every encoding.
        /// </summary>
        protected virtual bool UpdateEncoding(Encoding newEncoding)
        {
            return true;
        }
        #endregion Encoding { get; set; }

        #region IsKeySortingEnabled { get; set; }
        [BraneRix.ComponentModel.Property(Name="KeySortingEnabled")]
        public bool IsKeySortingEnabled
        {
            get { return _isKeySortingEnabled; }
            set { _isKeySortingEnabled = value; }
        }
        #endregion IsKeySortingEnabled { get; set; }

        #region IsListSortingEnabled { get; set; }
        [BraneRix.ComponentModel.Property(Name="ListSortingEnabled")]
        public bool IsListSortingEnabled
        {
            get { return _isListSortingEnabled; }
            set { _isListSortingEnabled = value; }
        }
        #endregion IsListSortingEnabled { get; set; }

        #region IsSortingEnabled { set; }
        /// <summary>
        /// Write-only shortcut that sets key and list sorting together; read the two separate
        /// properties to see the current state.
        /// </summary>
        public bool IsSortingEnabled
        {
            set
            {
                _isKeySortingEnabled = value;
                _isListSortingEnabled = value;
            }
        }
        #endregion IsSortingEnabled { set; }

        #region Helper Functions
        protected static object[] Sort(System.Array array)
        {
            // The elements are copied out first, so the caller's array is never reordered.
            object[] sortedArray = new object[array.Length];
            array.CopyTo(sortedArray, 0);
            try
            {
                // Array.Sort relies on the elements comparing with each other; mixed or
                // non-comparable elements throw, and the exception is swallowed, so the copy is
                // still returned but its order is not guaranteed.
                System.Array.Sort(sortedArray);
            }
            catch
            {
                // This is a best effort try to get the sorting order. Don't worry if it fails.
            }
            return sortedArray;
        }

        protected static object[] Sort(IEnumerable enumerable)
        {
            // The enumerable is read once into a list, then copied to an array so it can be sorted
            // in place without touching the source.
            ArrayList elements = new ArrayList(50);
            IEnumerator e = enumerable.GetEnumerator();
            while (e.MoveNext())
            {
                elements.Add(e.Current);
            }
            object[] sortedArray = new object[elements.Count];
            elements.CopyTo(sortedArray);
            try
            {
                System.Array.Sort(sortedArray);
            }
            catch
            {
                // This is a best effort try to get the sorting order. Don't worry if it fails.
            }
            return sortedArray;
        }

        /// <summary>
        /// Same collection step as Sort(IEnumerable) but without sorting, so elements stay in the
        /// source's enumeration order.
        /// </summary>
        protected static object[] GetElements(IEnumerable enumerable)
        {
            ArrayList elements = new ArrayList(50);
            IEnumerator e = enumerable.GetEnumerator();
            while (e.MoveNext())
            {
                elements.Add(e.Current);
            }
            object[] sortedArray = new object[elements.Count];
            elements.CopyTo(sortedArray);
            return sortedArray;
        }

        protected object[] SortKeys(IDictionary dictionary)
        {
            // The list capacity comes from dictionary.Count, and the keys are collected into a
            // separate array so that sorting never changes the dictionary.
            ArrayList keys = new ArrayList(dictionary.Count);
            IEnumerator e = dictionary.Keys.GetEnumerator();
            while (e.MoveNext())
            {
                keys.Add(e.Current);
            }
            object[] sortedKeys = new object[keys.Count];
            keys.CopyTo(sortedKeys);
            try
            {
                // As in Sort, keys that cannot be compared with each other leave the order
                // unspecified instead of failing the formatting.
                Array.Sort(sortedKeys);
            }
            catch
            {
                // This is a best effort try to get the sorting order. Don't worry if it fails.
            }
            return sortedKeys;
        }

        /// <summary>
        /// Unsorted counterpart of SortKeys, returning keys in the dictionary's own enumeration
        /// order.
        /// </summary>
        protected object[] GetKeys(IDictionary dictionary)
        {
            ArrayList keys = new ArrayList(dictionary.Count);
            IEnumerator e = dictionary.Keys.GetEnumerator();
            while (e.MoveNext())
            {
                keys.Add(e.Current);
            }
            object[] sortedKeys = new object[keys.Count];
            keys.CopyTo(sortedKeys);
            return sortedKeys;
        }

        /// <remarks>
        /// This method is an approximation based only on the month and day. Within the months April and October
        /// the change is assumed at a fixed day, so dates close to the actual change may give a wrong result.
        /// </remarks>
        protected static string GetLocalTimeZone(int month, int day)
        {
            // Traces: month 4 day 2 gives DaylightSavingsTimeZone and day 3 gives TimeZone; month
            // 10 day 29 gives TimeZone and day 30 gives DaylightSavingsTimeZone; a month outside 1
            // to 12 falls to the default and gives TimeZone.
            switch (month)
            {
                case 1:
                case 2:
                case 3:
                    return DaylightSavingsTimeZone;
                case 4:
                    return (day > 2) ? TimeZone : DaylightSavingsTimeZone;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    return TimeZone;
                case 10:
                    return (day < 30) ? TimeZone : DaylightSavingsTimeZone;
                case 11:
                case 12:
                    return DaylightSavingsTimeZone;
                default:
                    return TimeZone;
            }
        }
        #endregion Helper Functions
    }
}
