/*
 * Reads and writes typed workspace settings held in one Properties set named WorkspaceSettings,
 * loaded from the given data at construction. Values are stored as long, double or string; ints
 * and bools share the long type, with bools stored as 1 or 0. A getter returns its default when
 * the name is absent or the stored value has a different runtime type. Setters change only the
 * in-memory set, and nothing is written until Save is called.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public class WorkspaceProperties : IWorkspaceProperties
    {
        private const string Name = "WorkspaceSettings";

        private readonly Properties _properties;
        private readonly IData _data;

        public WorkspaceProperties(IData data)
        {
            _data = data;

            _properties = Properties.Load(_data, Name);
        }

        public int GetIntValue(string propertyName, int defaultValue)
        {
            if (!_properties.ValueExists(propertyName))
            {
                return defaultValue;
            }

            var value = _properties[propertyName];
            // The cast is unchecked, so a long outside the int range wraps. For example,
            // 4294967297 reads back as 1.
            return value is long ? (int) (long) value : defaultValue;
        }

        public double GetDoubleValue(string propertyName, double defaultValue)
        {
            if (!_properties.ValueExists(propertyName))
            {
                return defaultValue;
            }

            var value = _properties[propertyName];
            // No numeric conversion is done here, so a value stored as long returns the default.
            return value is double ? (double) value : defaultValue;
        }

        public bool GetBoolValue(string propertyName, bool defaultValue)
        {
            if (!_properties.ValueExists(propertyName))
            {
                return defaultValue;
            }

            var value = _properties[propertyName];
            // Any nonzero long reads as true; for example, a stored 2 gives true.
            return value is long ? (long) value != 0 : defaultValue;
        }

        public string GetStringValue(string propertyName, string defaultValue)
        {
            if (!_properties.ValueExists(propertyName))
            {
                return defaultValue;
            }

            var value = _properties[propertyName];
            return value is string ? (string) value : defaultValue;
        }

        public void SetIntValue(string propertyName, int value)
        {
            _properties.Add(propertyName, FieldType.Long, value);
        }

        public void SetBoolValue(string propertyName, bool value)
        {
            // Stored as 1 or 0 so that GetBoolValue's nonzero test reads it back.
            _properties.Add(propertyName, FieldType.Long, value ? 1 : 0);
        }

        public void SetStringValue(string propertyName, string value)
        {
            _properties.Add(propertyName, FieldType.String, value);
        }

        public void SetDoubleValue(string propertyName, double value)
        {
            _properties.Add(propertyName, FieldType.Double, value);
        }

        public bool ValueExists(string propertyName)
        {
            return _properties.ValueExists(propertyName);
        }

        public void Save()
        {
            // When the object was built with null data, Save does nothing.
            if (_data != null)
            {
                _properties.Save(_data);
            }
        }
    }
}
