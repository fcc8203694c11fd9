/*
 * Collects one Validation result for each of eleven header fields of the device configuration and
 * summarizes them. AllFieldsHaveBeenValidated only requires every slot to be assigned. Valid also
 * requires each assigned result to report Valid. Errors builds a line-by-line report of null and
 * failing fields. A null slot counts as unassigned in the first check and as a failure in the
 * other two.
 */
using System.Text;
using Lorvitor.ComponentModel;

namespace QuadeZo.ObtaVo.Models
{
    /// <summary>
    /// Holds un-interpreted data from the device's header/ config.
    /// Fields that can be interpreted
    /// </summary>
    public class ConfigValidation
    {
        public ConfigValidation() { }

        /// <summary>
        /// Every slot starts null, and no member of this class assigns one, so callers must fill
        /// all eleven.
        /// </summary>
        private Validation _header;
        public Validation Header   // trackit...something
        {
            get { return _header; }
            set { _header = value; }
        }

        private Validation _labels;
        public Validation Labels
        {
            get { return _labels; }
            set { _labels = value; }
        }

        private Validation _transducerType;
        public Validation TransducerType
        {
            get { return _transducerType; }
            set { _transducerType = value; }
        }

        private Validation _dimensions;
        public Validation Dimensions
        {
            get { return _dimensions; }
            set { _dimensions = value; }
        }

        private Validation _phyMin;
        public Validation PhyMin
        {
            get { return _phyMin; }
            set { _phyMin = value; }
        }

        private Validation _phyMax;
        public Validation PhyMax
        {
            get { return _phyMax; }
            set { _phyMax = value; }
        }

        private Validation _digMin;
        public Validation DigMin
        {
            get { return _digMin; }
            set { _digMin = value; }
        }

        private Validation _digMax;
        public Validation DigMax
        {
            get { return _digMax; }
            set { _digMax = value; }
        }

        private Validation _preFilter;
        public Validation PreFilter
        {
            get { return _preFilter; }
            set { _preFilter = value; }
        }

        private Validation _samplesPerSec;
        public Validation SamplesPerSec
        {
            get { return _samplesPerSec; }
            set { _samplesPerSec = value; }
        }

        private Validation _Reserved2;
        public Validation Reserved2
        {
            get { return _Reserved2; }
            set { _Reserved2 = value; }
        }

        /// <summary>
        /// True once all eleven slots are non-null, whatever their results, so it can be true while
        /// Valid is false.
        /// </summary>
        public bool AllFieldsHaveBeenValidated
        {
            get
            {
                return 
                       Header != null &&
                       Labels != null &&
                       TransducerType != null &&
                       Dimensions != null &&
                       PhyMin != null &&
                       PhyMax != null &&
                       DigMin != null &&
                       DigMax != null &&
                       PreFilter != null &&
                       SamplesPerSec != null &&
                       Reserved2 != null;
            }
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so each null check guards the following .Valid
        /// access and the result is false at the first missing or failing field.
        /// </summary>
        public bool Valid
        {
            get
            {
                return 
                       Header != null && Header.Valid &&
                       Labels != null && Labels.Valid &&
                       TransducerType != null && TransducerType.Valid &&
                       Dimensions != null && Dimensions.Valid &&
                       PhyMin != null && PhyMin.Valid &&
                       PhyMax != null && PhyMax.Valid &&
                       DigMin != null && DigMin.Valid &&
                       DigMax != null && DigMax.Valid &&
                       PreFilter != null && PreFilter.Valid &&
                       SamplesPerSec != null && SamplesPerSec.Valid &&
                       Reserved2 != null && Reserved2.Valid;
            }
        }

        /// <summary>
        /// Returns an empty string when every field is assigned and valid, which is exactly when
        /// Valid is true. With Labels null and DigMax invalid, the result is "Labels is null", then
        /// "Invalid Field DigMax", then DigMax's ErrorMessage.
        /// </summary>
        public string Errors()
        {
            StringBuilder _sb = new StringBuilder();

            // The call order sets the order of report lines and matches the order of checks in
            // Valid.
            ValidateHelper(_sb, "Header", Header);
            ValidateHelper(_sb, "Labels", Labels);
            ValidateHelper(_sb, "TransducerType", TransducerType);
            ValidateHelper(_sb, "Dimensions", Dimensions);
            ValidateHelper(_sb, "PhyMin", PhyMin);
            ValidateHelper(_sb, "PhyMax", PhyMax);
            ValidateHelper(_sb, "DigMin", DigMin);
            ValidateHelper(_sb, "DigMax", DigMax);
            ValidateHelper(_sb, "PreFilter", PreFilter);
            ValidateHelper(_sb, "SamplesPerSec", SamplesPerSec);
            ValidateHelper(_sb, "Reserved2", Reserved2);

            return _sb.ToString();
        }

        /// <summary>
        /// A null field produces one line and an invalid field produces two, the second being its
        /// ErrorMessage; a valid field adds nothing.
        /// </summary>
        private void ValidateHelper(StringBuilder _sb, string s, Validation validation)
        {
            if (validation == null)
            {
                _sb.AppendLine(s + " is null");
                return;
            }
            if (!validation.Valid)
            {
                _sb.AppendLine("Invalid Field " + s);
                _sb.AppendLine(validation.ErrorMessage);
            }
        }
    }
}
