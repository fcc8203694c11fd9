using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public static class SettingsPropertiesExtensions
    {
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, object value)
        {
            SetValue(properties, key, value is DateTime ? ((DateTime)value).Ticks : value, value.GetSettingsFieldType());
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, string value)
        {
            SetValue(properties, key, value, FieldType.Text);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, double value)
        {
            SetValue(properties, key, value, FieldType.Double);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, int value)
        {
            SetValue(properties, key, value, FieldType.Long);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, long value)
        {
            SetValue(properties, key, value, FieldType.Long);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, DateTime value)
        {
            SetValue(properties, key, value.Ticks, FieldType.Ticks);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this SettingsProperties properties, string key, bool value)
        {
            SetValue(properties, key, value, FieldType.Bool);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static object GetValue(this SettingsProperties properties, string key, object defaultValue)
        {
            object value = GetValue(properties, key);
            return value ?? defaultValue;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string GetStringValue(this SettingsProperties properties, string key, string defaultValue)
        {
            object value = GetValue(properties, key);

            return value == null || !(value is string) ? defaultValue : Convert.ToString(value);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string GetStringValueOrDefault(this SettingsProperties properties, string key, string defaultValue)
        {
            string value = GetValue(properties, key) as string;
            if (Constants.Settings.AdminMode && string.IsNullOrEmpty(value))
            {
                SettingsValue settingsValue = properties.GetDefault(key);
                return (settingsValue == null || !(settingsValue.Value is string)) ? defaultValue : settingsValue.Value as string;
            }

            return string.IsNullOrEmpty(value) ? defaultValue : Convert.ToString(value);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static double GetDoubleValue(this SettingsProperties properties, string key, double defaultValue)
        {
            object value = GetValue(properties, key);
            // Only a stored double counts. Long or int values return the default.
            return value == null || (!(value is double)) ? defaultValue : Convert.ToDouble(value);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static int GetIntValue(this SettingsProperties properties, string key, int defaultValue)
        {
            object value = GetValue(properties, key);
            return value == null || (!(value is int) && !(value is long)) ? defaultValue : Convert.ToInt32(value);
        }

        /// <summary>
        /// Gets the long value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static long GetLongValue(this SettingsProperties properties, string key, long defaultValue)
        {
            object value = GetValue(properties, key);
            return value == null || (!(value is int) && !(value is long)) ? defaultValue : Convert.ToInt64(value);
        }

        /// <summary>
        /// Gets the date value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static DateTime GetDateTimeValue(this SettingsProperties properties, string key, DateTime defaultValue)
        {
            object value = GetValue(properties, key);
            // Read back from the ticks that SetValue(DateTime) stores. An int value is accepted
            // too.
            return value == null || (!(value is int) && !(value is long)) ? defaultValue : new DateTime(Convert.ToInt64(value), DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static bool GetBoolValue(this SettingsProperties properties, string key, bool defaultValue)
        {
            object value = GetValue(properties, key);
            return value == null || !(value is bool) ? defaultValue : Convert.ToBoolean(value);
        }

        /// <summary>
        /// Resets the key to default.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        public static void ResetToDefault(this SettingsProperties properties, string key)
        {
            if (!properties.IsDefaultValue(key))
            {
                properties.Remove(key);
            }
        }

        private static void SetValue(SettingsProperties properties, string key, object value, FieldType type)
        {
            properties.Update(new SettingsValue(properties.Category, properties.Name, key, type, value, false, properties.UserName));
        }

        private static object GetValue(SettingsProperties properties, string key)
        {
            SettingsValue value = properties[key];
            return value != null ? value.Value : null;
        }

        /// <summary>
        /// Unknown types fall back to Text. DateTime maps to Ticks, and the caller passes the
        /// DateTime ticks as the value.
        /// </summary>
        internal static FieldType GetSettingsFieldType(this object value)
        {
            FieldType type;
            
            if (value is string)
            {
                type = FieldType.Text;
            }
            else if (value is double)
            {
                type = FieldType.Double;
            }
            else if (value is DateTime)
            {
                type = FieldType.Ticks;
            }
            else if (value is int || value is long)
            {
                type = FieldType.Long;
            }
            else
            {
                if (value is bool)
                {
                    return FieldType.Bool;
                }

                if (value is byte)
                {
                    return FieldType.Byte;
                }

                type = FieldType.Text;
            }
            
            return type;
        }
    }
}
