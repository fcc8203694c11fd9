/*
 * A settings record identified by category, name and key. It holds a value with a field type, a
 * lock flag and a user name, and it converts to and from a database row through IDbSerializable.
 * The raw value is kept exactly as it was supplied or read from the row, which is often text. The
 * Value getter converts it on every read according to Type. WriteTo and the getter share that
 * conversion, so a value read in as text is written back in its typed, invariant-culture form.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Value for settings table
    /// </summary>
    [DebuggerStepThrough]
    public class SettingsValue : IDbSerializable
    {
        private object _value;
        private string _category;
        private string _name;
        private string _key;
        private FieldType _type;
        private bool _locked;
        private string _userName;

        /// <summary>
        /// Initializes a new instance of <see cref="SettingsValue" /> class.
        /// </summary>
        public SettingsValue()
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsValue"/> class.
        /// </summary>
        /// <param name="category">Category</param>
        /// <param name="name">Name</param>
        /// <param name="key">Key</param>
        /// <param name="type">Field type</param>
        /// <param name="value">Value</param>
        /// <param name="locked">Locked</param>
        /// <param name="userName">Username</param>
        public SettingsValue(string category, string name, string key, FieldType type, object value, bool locked, string userName)
        {
            // string.Intern throws on null, so category, name and key must be non-null here, while
            // userName is checked first. Interning lets the many records that repeat the same
            // category or name share one string instance.
            SetCategory(string.Intern(category));
            SetName(string.Intern(name));
            SetKey(string.Intern(key));
            SetUserName(userName == null ? null : string.Intern(userName));
            SetType(type);
            // Assigned to the field directly rather than through the Value setter, so a null
            // value, or a value passed with locked set to true, is still stored.
            _value = value;
            SetLocked(locked);
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public string Category
        {
            get { return _category; }
        }

        internal void SetCategory(string value)
        {
            _category = value;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        internal void SetName(string value)
        {
            _name = value;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        internal void SetKey(string value)
        {
            _key = value;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public FieldType Type
        {
            get { return _type; }
        }
        internal void SetType(FieldType value)
        {
            _type = value;
        }

        /// <summary>
        /// Gets if value is locked.
        /// </summary>
        public bool Locked
        {
            get { return _locked; }
        }

        internal void SetLocked(bool value)
        {
            _locked = value;
        }

        /// <summary>
        /// Gets the username.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
        }

        internal void SetUserName(string value)
        {
            _userName = value;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value
        {
            get
            {
                // A null raw value reads back as null whatever the field type.
                if (_value == null)
                {
                    return _value;
                }
                object val;
                switch (Type)
                {
                    case FieldType.Byte:
                        // Convert throws on stored text that does not parse, so Byte, Long, Ticks
                        // and Bool fail loudly, unlike Double, which falls back to NaN.
                        val = Convert.ToByte(_value);
                        break;
                    case FieldType.Long:
                        val = Convert.ToInt64(_value);
                        break;
                    case FieldType.Double:
                        try
                        {
                            val = _value;
                            if (val is string)
                            {
                                // Commas become periods before an invariant-culture parse, so
                                // stored text "3,5" reads as 3.5.
                                val = ((string)val).Replace(',', '.');
                            }
                            val = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            // Any conversion failure yields NaN instead of an exception, so
                            // callers may see NaN for unreadable stored text.
                            val = double.NaN;
                        }
                        break;
                    case FieldType.Ticks:
                        // Ticks values are a long tick count; GetDateTimeValue rebuilds a DateTime
                        // from it.
                        val = Convert.ToInt64(_value);
                        break;
                    case FieldType.Text:
                        val = _value;
                        break;
                    case FieldType.Bool:
                        val = Convert.ToBoolean(_value);
                        break;
                    default:
                        // Types without a case, such as Blob, read as null.
                        val = null;
                        break;
                }

                return val;
            }
            set
            {
                // Writes to a locked value and writes of null are silently ignored, so this setter
                // can never clear a value.
                if (Locked || value == null)
                    return;
                // Compares with the converted value, so assigning 5L to a Long value stored as
                // text "5" keeps the raw text unchanged.
                if (!value.Equals(Value))
                {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// Information about table structure for <see cref="IData" /> database access.
        /// </summary>
        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("SettingsValue", "Settings");
            schema.AddField("Category", FieldType.Text, true);
            schema.AddField("Name", FieldType.Text, true);
            schema.AddField("Key", FieldType.Text, true);
            // Type and Value are stored as text for every field type, which is why ReadFrom parses
            // Type back and the Value getter converts.
            schema.AddField("Type", FieldType.Text);
            schema.AddField("Value", FieldType.Text);
            schema.AddField("Locked", FieldType.Bool);
            schema.AddField("UserName", FieldType.Text);
            return schema;
        }

        /// <summary>
        /// Fills record with the value of instance.
        /// </summary>
        /// <param name="record">Record to write to.</param>
        void IDbSerializable.WriteTo(Record record)
        {
            record["Category"] = Category;
            record["Name"] = Name;
            record["Key"] = Key;
            record["Type"] = Type.ToString();
            // Goes through the converted Value with the invariant culture, so a double 3.5 is
            // written as "3.5" whatever the current culture.
            record["Value"] = Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
            record["Locked"] = Locked;
            record["UserName"] = UserName;
        }

        /// <summary>
        /// Fills instance with the value of the record.
        /// </summary>
        /// <param name="record">Record to read from.</param>
        void IDbSerializable.ReadFrom(Record record)
        {
            SetCategory((string)record["Category"]);
            SetName((string)record["Name"]);
            SetKey((string)record["Key"]);
            // Parses the name written by Type.ToString() in WriteTo; an unknown name makes
            // Enum.Parse throw.
            SetType((FieldType)Enum.Parse(typeof(FieldType), (string)record["Type"]));
            // Kept unconverted; conversion is deferred to the Value getter.
            _value = record["Value"];
            SetLocked((bool)record["Locked"]);
            SetUserName((string)record["UserName"]);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public SettingsValue Clone()
        {
            // Passes the raw _value rather than Value, so the clone keeps the stored form and its
            // lock. It also goes through the interning constructor, which needs non-null category,
            // name and key.
            return new SettingsValue(Category, Name, Key, Type, _value, Locked, UserName);
        }
    }
}
