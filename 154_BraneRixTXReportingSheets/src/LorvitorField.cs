/*
 * Wraps one TX Text Control application field of format REF that stands for a parameter. Alongside
 * it the class keeps a FieldContent holding the parameter's definition, type, label and value. A
 * field is built either from a parameter, for insertion, or from an existing ApplicationField,
 * when pasting. In the pasting case the FieldContent is decoded from the field's first parameter
 * string, which is the same string ToAppField encodes. Before output, GenerateValueAsync reads the
 * current parameter value from a workspace into Value, and UpdateFieldWithValue writes that value
 * into the field's visible text, optionally rewriting numbers in invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    public class LorvitorField
    {
        private readonly ApplicationField _field;
        private readonly FieldContent _fieldContent;
        private readonly string _label;
        /// <summary>
        /// Definitions whose value is always written as its plain text and never rewritten as a
        /// number; it holds only the subject ID.
        /// </summary>
        private readonly List<string> _forceStringValueFields = new List<string> { Strings.SubjectIDConstant };

        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(LorvitorField));

        public LorvitorField(IParameter parameter, bool useRealLabel)
        {
            // The display label is either the parameter's own label or the "-" placeholder. The
            // content starts with an empty value until a value is generated.
            _label = useRealLabel ? parameter.Label : this.DefaultLabel;
            _fieldContent = new FieldContent(parameter, string.Empty);
            _field = ToAppField(_label, _fieldContent);
        }

        public LorvitorField(IParameter parameter, string value, bool useInvariantCulture)
        {
            // Here the value also serves as the label, so the field displays the value itself.
            _label = value;
            _fieldContent = new FieldContent(parameter, value);
            _field = ToAppField(_label, _fieldContent);
            //to accomondate for the neutral culture is en-US. So when saved it is saved in en-US format but stored as de-DE so to avoid error of number saved as date we force fully covert add hide the en-US human readable
            //eg - "0,0" in de-DE is saved as "0.0" but when tied to start/end date becomes "7/1/1889+12:00:00 AM"
            //if you change your OS date time in de-De format and open any question saved with "0.0" it will show as "7/1/1889+12:00:00 AM"
            //if we force cast  it saved as "0" yet
            if (_forceStringValueFields.Contains(this.Definition))
            {
                _field.Text = Value.ToString(CultureInfo.InvariantCulture);
            }
            else if (useInvariantCulture && double.TryParse(value, out double val))
            {
                // For other fields, a value that parses as a number in the current culture is
                // relabelled in invariant form; in en-US, "44.000" becomes "44". Only _label
                // changes here: the field built above keeps the original label, and ToCoreField
                // builds a new field that carries the new one.
                _label = val.ToString(CultureInfo.InvariantCulture);
            }
        }

        //This is used while pasting
        public LorvitorField(ApplicationField field)
        {
            // No label is set for pasted fields, and the FieldContent stays null unless the field
            // carries at least one parameter string.
            _field = field;
            if (field.Parameters != null && field.Parameters.Length > 0)
            {
                _fieldContent = FieldContent.FromEncodedString(field.Parameters[0]);
            }
        }

        //Get version stored in tx package to TX text control
        public ApplicationField ToCoreField()
        {
            // Builds a fresh ApplicationField from the stored label and content rather than
            // returning the wrapped field.
            return ToAppField(this._label, this._fieldContent);
        }

        public static ApplicationField ToAppField(string label, FieldContent fieldContent)
        {
            // LorvitorField -> ApplicationField (format-REF)
            // IconField -> ApplicationField (format-other)
            // TextBlock -> TextField

            var field = new ApplicationField(ApplicationFieldFormat.REF, "REF", label, fieldContent == null ? new string[0] : new[] { fieldContent.ToString() });
            field.DoubledInputPosition = true;
            field.HighlightMode = HighlightMode.Always;
            field.Deleteable = true;
            field.Editable = true;
            return field;
        }

        private string DefaultLabel => "-";

        public string GetLabel(bool showRealLabel)
        {
            // Falls back to the "-" placeholder when real labels are not wanted or there is no
            // content.
            return (showRealLabel && _fieldContent != null) ? _fieldContent.Label : this.DefaultLabel;
        }

        public virtual void GenerateValueAsync(IWorkspace workspace)
        {
            try
            {
                if (workspace != null)
                {
                    // Looks the parameter up by Definition. With no workspace, no matching
                    // parameter or an exception, Value keeps its previous content.
                    var parameter = workspace.Application.Parameters.Get(Definition);
                    if (parameter != null)
                    {
                        var valueString = ApplicationParameterTranslator.GetValueAsString(parameter, workspace, null, null);
                        var value = ApplicationParameterTranslator.GetValue(parameter, workspace, null, null);

                        // A zero written with either decimal separator is shortened to "0", and an
                        // unset date (DateTime.MinValue) is shown as "-".
                        if (valueString == "0,0" || valueString == "0.0")
                        {
                            valueString = "0";
                        }
                        else if (value is DateTime && (DateTime)value == DateTime.MinValue)
                        {
                            valueString = "-";
                        }
                        this.Value = valueString;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at debug level and swallowed, so the caller carries on with
                // the previous value.
                _logger.Debug("Caught exception while getting parameter value", ex);
            }
        }

        public virtual void UpdateFieldWithValue(ServerTextControl control, IWorkspace workspace, bool useInvariantCulture)
        {
            // Numbers are rewritten in invariant form only when they do not also match the current
            // culture's short date pattern, so date-like text is kept as it is. In en-US, for
            // example, "44.000" is written as "44", while a field in the forced-string list keeps
            // its text as entered.
            if (useInvariantCulture
                && double.TryParse(this.Value, out double doubleResult)
                && !this.CanParseValueAsDateTime(this.Value))
            {
                _field.Text = this._forceStringValueFields.Contains(Definition) ?
                                Value.ToString(CultureInfo.InvariantCulture) : doubleResult.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _field.Text = Value;
            }

            // The type name is set back to REF after every update.
            _field.TypeName = "REF";
        }

        private bool CanParseValueAsDateTime(string value)
        {
            var culture = CultureInfo.CurrentCulture;
            return DateTime.TryParseExact(value, culture.DateTimeFormat.ShortDatePattern, culture, DateTimeStyles.None, out _);
        }

        public string Definition
        {
            get
            {
                // Recognised fields report their definition, other fields fall back to the
                // content's type, and fields without content report an empty string.
                if (this.IsValidField && _fieldContent != null)
                {
                    return _fieldContent.Definition;
                }

                if (_fieldContent != null)
                {
                    return _fieldContent.Type;
                }

                return string.Empty;
            }
        }

        //can take TX package text into parameter
        public static void PerformImport(ApplicationField field, string code, IParameters parameters)
        {
            // If the code does not parse into a parameter, the field's parameters are left
            // unchanged. Otherwise they are replaced with one encoded FieldContent that has a null
            // value.
            IParameter parameter = parameters.Parse(code);

            if (parameter != null)
            {
                var fieldContent = new FieldContent(parameter, null);
                field.Parameters = new[] { fieldContent.ToString() };
            }
        }

        public string Text
        {
            get => this._field.Text;
            set => this._field.Text = value;
        }

        //Value as "44.000" for parameter value
        public string Value
        {
            get => _fieldContent == null ? string.Empty : _fieldContent.Value;
            set
            {
                // Null assignments are ignored, which leaves the stored value unchanged.
                if (value == null)
                {
                    return;
                }

                _fieldContent.Value = value;
            }
        }

        public FieldContent FieldContent => this._fieldContent;

        //handle direct TX field operation
        public TextField CoreField => _field;

        public bool IsValidField
        {
            get
            {
                // A field counts as valid when its type name is FORMDROPDOWN or its content type
                // is LorvitorField or BKM.
                return (_field.TypeName == "FORMDROPDOWN") ||
                       (_fieldContent != null && (_fieldContent.Type == "LorvitorField" || _fieldContent.Type == "BKM"));
            }
        }

        public string ToolTip
        {
            get
            {
                // Unrecognised fields get a fixed "Unknown field" tooltip. Recognised ones show
                // the content's tooltip, or an empty string when there is none.
                if (!this.IsValidField)
                {
                    return "Unknown field";
                }

                return _fieldContent?.ToolTip ?? string.Empty;
            }
        }
    }
}
