/*
 * Fills the NaN samples of a single waveform source by one of four methods. The signal holds the
 * chosen method and replacement value and passes both to a new NanSubstitutionSession each time a
 * session is created. Both settings travel through a property bag and through XML elements, and
 * both routes take their keys from the Schema constants. The label joins the source's label with a
 * suffix chosen by the method. OnInitialize requires exactly one source and throws before it sets
 * the source type or label.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Resources;
using System.Xml.Serialization;

using BraneRix.DataEngine.DerivedSignals.UI;
using BraneRix.DataEngine.DerivedSignals.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Nan substitution derived signal wrapper
    /// </summary>
    public class NanSubstitutionSignal : CustomDerivedSignal
    {
        /// <summary>
        /// Specifies the substitution method
        /// </summary>
        public enum NanSubstitutionType
        {
            /// <summary>
            /// Specifies that the nan's should be replaced by an absolute value
            /// </summary>
            ReplaceValue,
            /// <summary>
            /// Specifies that the nan's should be replace by the previous value
            /// </summary>
            PreviousValue,
            /// <summary>
            /// Specifies that the nan's should be replaced by the next value
            /// </summary>
            NextValue,
            /// <summary>
            /// Specifies that the nan's should be interpolated
            /// </summary>
            Interpolate
        }

        /// <summary>
        /// Starts as ReplaceValue, the enum member with value 0. A signal with no stored settings
        /// therefore replaces NaNs with _substitutionValue, which starts at 0.
        /// </summary>
        NanSubstitutionType _type = default(NanSubstitutionType);
        double _substitutionValue;

        /// <summary>
        /// Key names shared by the property-bag methods and the XML methods. If one is renamed,
        /// settings written under the old key are no longer read back.
        /// </summary>
        static class Schema
        {
            public const string Type = "Type";
            public const string Value = "Value";
        }

        #region Methods

        protected override void OnInitialize()
        {
            // Zero sources are rejected just like two or more, so Sources[0] can be relied on once
            // initialization has passed.
            if (Sources.Length != 1) throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
            SetSourceType(SourceType.Waveform);
            Info.Label = Label;
        }
        protected override ISession OnCreateSession(ISession session)
        {
            // The enum and the double are value types, so the session gets copies. Later changes
            // to SubstitutionType or SubstitutionValue do not reach a session that already exists.
            return new NanSubstitutionSession(session, _type, _substitutionValue);
        }
        protected override void PopulateProperties(PropertyBag properties)
        {
            // The type is stored by name, for example "Interpolate", rather than by number.
            properties[Schema.Type] = _type.ToString();
            properties[Schema.Value] = _substitutionValue;
        }
        protected override void ApplyProperties(PropertyBag properties)
        {
            // Accepts the type either as a name string or as an int, so "Interpolate" and 3 both
            // give Interpolate. Enum.Parse throws on a name it does not recognise. A key that is
            // missing, or holds another type, leaves the current value unchanged.
            if (properties.ValueExists(Schema.Type, typeof(string)))
                _type = (NanSubstitutionType)Enum.Parse(typeof(NanSubstitutionType), (string)properties[Schema.Type]);
            else if (properties.ValueExists(Schema.Type, typeof(int)))
                _type = (NanSubstitutionType)((int)properties[Schema.Type]);

            if (properties.ValueExists(Schema.Value, typeof(double)))
                _substitutionValue = (double)properties[Schema.Value];
        }
        [Browsable(false)]
        public string Label
        {
            get
            {
                // For example, with a source labelled "EEG" and the PreviousValue method, the
                // label is "EEG (" followed by Strings.SubPrev and ")". With no sources yet, only
                // Strings.NanSub is returned.
                if (Sources.Length > 0)
                    return string.Format("{0} ({1})", Sources[0].Info.Label, GetLabelExtension());
                return string.Format("{0}", Strings.NanSub);
            }
            // Assignments are ignored because the label is always computed from the sources and
            // the method.
            set { }
        }
        private string GetLabelExtension()
        {
            string substr = string.Empty;

            switch (_type)
            {
                case NanSubstitutionType.ReplaceValue:
                    // Only ReplaceValue puts a number in the suffix: the substitution value goes
                    // through the Strings.SubG3 format string.
                    substr = string.Format(Strings.SubG3, this._substitutionValue);
                    break;
                case NanSubstitutionType.PreviousValue:
                    substr = Strings.SubPrev;
                    break;
                case NanSubstitutionType.NextValue:
                    substr = Strings.SubNext;
                    break;
                case NanSubstitutionType.Interpolate:
                    substr = Strings.Interpolate;
                    break;
                default:
                    // A value outside the four members leaves the suffix empty, so the label ends
                    // in " ()".
                    break;
            }

            return substr;
        }
        public override string GetSignalID()
        {
            return "BraneRix.NanSubstitutionSignal";
        }
        protected override void LoadSignalProperties(XmlNode node)
        {
            // The base class loads first, then the two elements are read. An element that is
            // absent keeps the current value, and type text that is not a member name makes
            // Enum.Parse throw.
            base.LoadSignalProperties(node);
            if (node[Schema.Type] != null) 
                _type = (NanSubstitutionType)Enum.Parse(typeof(NanSubstitutionType),node[Schema.Type].InnerText);
            // Parsed with DoubleUtils to match the DoubleValueToString call in
            // SaveSignalProperties, so a saved value reads back the same way.
            if (node[Schema.Value] != null) _substitutionValue = DoubleUtils.DoubleStringToValue(node[Schema.Value].InnerText);
        }
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            // The name is written rather than the number, so that LoadSignalProperties can read it
            // back with Enum.Parse.
            writer.WriteElementString(Schema.Type, _type.ToString());
            writer.WriteElementString(Schema.Value, DoubleUtils.DoubleValueToString(_substitutionValue));
        }

        #endregion

        #region Properties

        public NanSubstitutionType SubstitutionType
        {
            get { return _type; }
            set { _type = value; }
        }
        public double SubstitutionValue
        {
            get { return _substitutionValue; }
            set { _substitutionValue = value; }
        }

        #endregion
    }
}
