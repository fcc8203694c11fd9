/*
 * Moves settings values between SettingsProperties entries and WinForms controls in both
 * directions. The SetControlValue overloads read a value, or its default, into a control, after
 * first disabling the control or making it read-only when the entry is Locked. The Get overloads
 * parse the control's content and write it back with SetValue, falling back to the default when
 * parsing fails. Storage formats differ from what is shown: TimeSpans are stored as ticks but
 * edited as seconds, Keys as a long but shown as text, and colors as HTML strings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
    public static class SettingsPropertiesExtensions
    {
        public static void SetControlValue(this SettingsProperties properties, string key, bool defaultValue,
            CheckBox checkBox, bool invert = false)
        {
            SetControlValueEnabledState(properties, key, checkBox);
            var value = properties.GetBoolValue(key, defaultValue);
            // With invert, a stored true shows as an unchecked box; GetControlValue reverses it
            // the same way.
            checkBox.Checked = invert ? !value : value;
        }

        public static void SetControlValue(this SettingsProperties properties, string key, int defaultValue, TrackBar trackBar)
        {
            SetControlValueEnabledState(properties, key, trackBar);
            trackBar.Value = properties.GetIntValue(key, defaultValue);
        }

        public static void SetControlValue(this SettingsProperties properties, string key, string defaultValue, TextBox textBox)
        {
            SetTextBoxReadOnlyState(properties, key, textBox);
            textBox.Text = properties.GetStringValue(key, defaultValue);
        }

        public static void SetControlValueOrDefault(this SettingsProperties properties, string key, string defaultValue, TextBox textBox)
        {
            SetTextBoxReadOnlyState(properties, key, textBox);
            textBox.Text = properties.GetStringValueOrDefault(key, defaultValue);
        }

        public static void SetControlValue(this SettingsProperties properties, string key, double defaultValue, TextBox textBox, string format = "")
        {
            SetTextBoxReadOnlyState(properties, key, textBox);
            var value = properties.GetDoubleValue(key, defaultValue);
            // NaN is the unset marker for doubles and shows as an empty box.
            if (double.IsNaN(value))
            {
                textBox.Text = string.Empty;
            }
            else
            {
                textBox.Text = value.ToString(format);
            }
        }

        public static void SetControlValue(this SettingsProperties properties, string key, TimeSpan defaultValue, TextBox textBox, string format = "")
        {
            SetTextBoxReadOnlyState(properties, key, textBox);
            // The value is stored as ticks but edited in seconds; for example, 25,000,000 ticks
            // shows as "2.5".
            var value = TimeSpan.FromTicks(properties.GetLongValue(key, defaultValue.Ticks));
            textBox.Text = value.TotalSeconds.ToString();
        }

        public static void SetControlValue(this SettingsProperties properties, string key, int defaultValue, TextBox textBox)
        {
            SetTextBoxReadOnlyState(properties, key, textBox);
            textBox.Text = properties.GetIntValue(key, defaultValue).ToString();
        }

        public static void SetControlValue(this SettingsProperties properties, string key, Keys defaultValue, TextBox textBox)
        {
            SetTextBoxReadOnlyState(properties, key, textBox);
            // The stored long is cast to Keys and shown as readable text, so the matching Get
            // overload must map that text back.
            textBox.Text = AppUtilities.ParseKeyData((Keys)properties.GetLongValue(key, (long)defaultValue));
        }

        public static void SetControlValue(this SettingsProperties properties, string key, Color defaultValue, Control colorControl, Control buttonControl)
        {
            SetControlValueEnabledState(properties, key, buttonControl);
            // The color is stored as an HTML color string; the button control, not the swatch, is
            // disabled for locked entries.
            colorControl.BackColor = ColorTranslator.FromHtml(properties.GetStringValue(key, ColorTranslator.ToHtml(defaultValue)));
        }

        public static void SetControlValue(this SettingsProperties properties, string key, object defaultValue, ComboBox comboBox, Func<object, ComboBox, bool> setValueFunction = null)
        {
            SetControlValueEnabledState(properties, key, comboBox);
            var value = properties.GetValue(key, defaultValue);
            if (setValueFunction != null)
            {
                // A custom setter returns false when it can't match the value, and the selection
                // is then cleared.
                if (!setValueFunction(value, comboBox))
                {
                    comboBox.SelectedIndex = -1;
                }
            }
            else
            {
                // A numeric value is treated as an item index; an index outside 0..Count-1 leaves
                // the current selection unchanged.
                if ((value is int || value is long) && comboBox.Items.Count > 0)
                {
                    var index = Convert.ToInt32(value);
                    if (index >= 0 && index < comboBox.Items.Count)
                    {
                        comboBox.SelectedIndex = index;
                    }
                }
                else if (value is string && comboBox.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    comboBox.Text = value as string;
                }
            }
        }

        // GET VALUE FROM CONTROLS
        public static void GetControlValue(this SettingsProperties properties, string key, CheckBox checkBox, bool invert = false)
        {
            properties.SetValue(key, invert ? !checkBox.Checked : checkBox.Checked);
        }

        public static void GetTextControlValue(this SettingsProperties properties, string key, TextBox textBox)
        {
            properties.SetValue(key, textBox.Text);
        }

        public static void GetControlValue(this SettingsProperties properties, string key, double defaultValue, TextBox textBox)
        {
            var value = defaultValue;
            // TryParse writes 0 on failure, so the default has to be assigned again.
            if (!double.TryParse(textBox.Text, out value))
            {
                value = defaultValue;
            }
            properties.SetValue(key, value);
        }

        public static void GetControlValue(this SettingsProperties properties, string key, TimeSpan defaultValue, TextBox textBox)
        {
            var value = defaultValue.TotalSeconds;
            if (!double.TryParse(textBox.Text, out value))
            {
                value = defaultValue.TotalSeconds;
            }
            // The text is read as seconds and stored as ticks; for example, "1.5" is stored as
            // 15,000,000.
            properties.SetValue(key, TimeSpan.FromSeconds(value).Ticks);
        }

        public static void GetControlValue(this SettingsProperties properties, string key, int defaultValue, TextBox textBox)
        {
            var value = defaultValue;
            if (!int.TryParse(textBox.Text, out value))
            {
                value = defaultValue;
            }
            properties.SetValue(key, value);
        }

        public static void GetControlValue(this SettingsProperties properties, string key, Keys defaultValue, TextBox textBox)
        {
            long value = (int)defaultValue;
            if (!long.TryParse(textBox.Text, out value))
            {
                var stored = properties.GetLongValue(key, (long)defaultValue);
                // Text that isn't a number is taken to be the display text of a key; if it matches
                // the stored key's text, the stored value is kept, and otherwise the default is
                // stored.
                value = textBox.Text == AppUtilities.ParseKeyData((Keys)stored) ? stored : (long)defaultValue;
            }
            properties.SetValue(key, value);
        }

        public static void GetControlValue(this SettingsProperties properties, string key, TrackBar trackBar)
        {
            properties.SetValue(key, trackBar.Value);
        }

        public static void GetBackColorControlValue(this SettingsProperties properties, string key, Control colorControl)
        {
            properties.SetValue(key, ColorTranslator.ToHtml(colorControl.BackColor));
        }

        public static object GetControlValue(this SettingsProperties properties, string key, ComboBox comboBox, Func<ComboBox, object> getValueFunction = null)
        {
            object value = null;
            if (getValueFunction != null)
            {
                value = getValueFunction(comboBox);
            }
            else if (comboBox.DropDownStyle == ComboBoxStyle.DropDown)
            {
                value = comboBox.Text;
            }
            else
            {
                // SelectedIndex is -1 when nothing is selected, and that -1 is stored as well.
                value = comboBox.SelectedIndex;
            }

            // Only a custom getter can return null, and a null value is not stored.
            if (value != null)
            {
                properties.SetValue(key, value);
            }

            return value;
        }

        public static void SetControlDefaultReadOnlyState(this SettingsProperties properties, string key, TextBox textBox)
        {
            textBox.ReadOnly = true;
        }

        public static void SetControlDefaultEnableState(this SettingsProperties properties, string key, Control textBox)
        {
            // The control is enabled only while the entry holds something other than its default.
            textBox.Enabled = !properties.IsDefaultValue(key);
        }

        public static void SetControlValueEnabledState(this SettingsProperties properties, string key, Control control)
        {
            if (properties == null || control == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            // A key with no entry leaves Enabled as it was.
            var value = properties[key];
            if (value != null)
            {
                control.Enabled = !value.Locked;
            }
        }

        private static void SetTextBoxReadOnlyState(SettingsProperties properties, string key, TextBox control)
        {
            if (properties == null || control == null || string.IsNullOrEmpty(key))
            {
                return;
            }

            var value = properties[key];
            if (value != null)
            {
                // Uses ReadOnly instead of Enabled, so a locked text box still shows its text and
                // can still be selected.
                control.ReadOnly = value.Locked;
            }
        }
    }
}
