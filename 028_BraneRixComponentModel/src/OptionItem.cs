/*
 * Pairs a display label with a LicenseOption value and offers two persistence routes: a
 * brace-delimited string through Serialize and DeSerialize, and database records through the
 * explicit IDbSerializable members. ToString returns the label, so the item shows its label
 * wherever it is converted to text.
 */
using System;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
    public class OptionItem : IDbSerializable
    {
        private string _label;
        private LicenseOption _licenseOption;

        public OptionItem()
        {
        }

        public OptionItem(string label, LicenseOption licenseOption)
        {
            Init(label);
            Init(licenseOption);
        }

        public string Label
        {
            get { return _label; }
        }

        private void Init(string value)
        {
            _label = value;
        }

        public LicenseOption LicenseOption
        {
            get { return _licenseOption; }
        }

        private void Init(LicenseOption value)
        {
            _licenseOption = value;
        }

        /// <summary>
        /// Returns the Label.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }

        /// <summary>
        /// Serialized format in string form.
        /// </summary>
        public static OptionItem DeSerialize(string serialized)
        {
            // The label is matched lazily up to the first "}{Options:" sequence, and the option
            // must be decimal digits; for example "{Serialized}{Label:Pro}{Options:3}" yields the
            // label "Pro" and option value 3.
            var match = Regex.Match(serialized, @"{Serialized\}{Label:(?<Label>.*?)\}{Options:(?<Options>\d+)\}");

            // Input that does not match returns null instead of throwing, although Enum.Parse
            // below can still throw on a number too large for the enum.
            if (!match.Success)
                return null;

            string label = match.Groups["Label"].Value;
            var license = (LicenseOption) Enum.Parse(typeof (LicenseOption), match.Groups["Options"].Value);

            return new OptionItem(label, license);
        }

        /// <summary>
        /// Returns the serialized format in string form.
        /// </summary>
        public string Serialize()
        {
            // Doubled braces emit literal braces, and the option is formatted with its default
            // enum ToString.
            return String.Format(@"{{Serialized}}{{Label:{0}}}{{Options:{1}}}", Label, LicenseOption);
        }

        #region IDbSerializable Members

        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("OptionItems", "OptionItem");
            schema.AddField("Label", FieldType.Text);
            schema.AddField("Options", FieldType.Text);

            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["Label"] = Label;
            // The enum value is stored as is in a Text field; ReadFrom turns it back through
            // ToString and Enum.Parse, which accepts either a name or a number.
            record["Options"] = _licenseOption;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            Init(record["Label"].ToString());
            Init((LicenseOption) Enum.Parse(typeof (LicenseOption), record["Options"].ToString()));
        }

        #endregion
    }
}
