/*
 * Holds one subject's demographic record: names, ID and SocialSecurity, birth date, height and
 * weight, contact fields and a store of custom fields. Each setter that changes a value raises
 * PropertyChanged. SaveProperties and LoadProperties write and read a property set named by
 * Schema.PropertyName through DataProperties. ToXML and FromXML round-trip the public properties
 * with XmlSerializer. A middle name is folded into the first name by the full constructor, on save
 * and on load, so MiddleName always reads empty. The subject GUID links the record to its custom
 * fields and guards saves: data whose stored GUID differs is never overwritten.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Lorvitor.ComponentModel;
using LorvitorLogger = log4net.ILog;
using Lorvitor.SystemUtilities.Extensions;
#endregion
// ReSharper disable RedundantNameQualifier

namespace BraneRix.DataEngine
{
    /// <summary>
    ///     Summary description for SubjectInfo
    /// </summary>
    public class SubjectInfo : ISubjectInfo, IComparable<ISubjectInfo>
    {
        /// <summary>
        /// Used only to log the GUID mismatch in SaveProperties before it throws.
        /// </summary>
        private static LorvitorLogger _logger = log4net.LogManager.GetLogger(typeof(SubjectInfo));

        #region Schema

        /// <summary>
        /// Keys of the stored property set. PropertyName names the set itself. Changing any string
        /// means LoadProperties no longer finds values already saved under the old key.
        /// </summary>
        private static class Schema
        {
            internal const string SubjectGuid = "SubjectGuid";
            internal const string FirstName = "FirstName";
            internal const string MiddleName = "MiddleName";
            internal const string LastName = "LastName";
            internal const string ID = "ID";
            internal const string SocialSecurity = "SocialSecurity";
            internal const string DateOfBirth = "DateOfBirth";
            internal const string Notes = "Notes";
            internal const string Gender = "Gender";
            internal const string Species = "Species";
            internal const string Height = "Height";
            internal const string Weight = "Weight";
            internal const string AgeAtTimeOfRecording = "AgeAtTimeOfRecording";
            internal const string Address = "Address";
            internal const string City = "City";
            internal const string State = "State";
            internal const string PostalCode = "PostalCode";
            internal const string Phone = "Phone";
            internal const string Email = "Email";
            internal const string PropertyName = "SubjectInfo";
            internal const string IdIsReadOnly = "IDIsReadOnly";
            internal const string Reserved = "Reserved";
        }

        #endregion

        #region Field Declarations

        private string _firstName;
        private string _middleName;
        private string _lastName;
        private string _notes;
        private string _id;
        /// <summary>
        /// The contact and reserved strings start empty. Names, notes and ID get their values in
        /// the constructors.
        /// </summary>
        private string _socialSecurity = string.Empty;

        /// <summary>
        /// The simple constructor sets both to -1, which IsHeightWeightValueValid treats as
        /// unknown.
        /// </summary>
        private double _height;
        private double _weight;

        /// <summary>
        /// Null means no age was given. SaveProperties writes it as 0, and LoadProperties turns 0
        /// back into null.
        /// </summary>
        private long? _ageAtTimeOfRecording;
        private DateTime? _dateOfBirth;
        private GenderType _gender;
        private string _address = string.Empty;
        private string _city = string.Empty;
        private string _state = string.Empty;
        private string _postalCode = string.Empty;
        private string _phone = string.Empty;
        private string _email = string.Empty;
        private string _reserved = string.Empty;
        private bool _idIsReadOnly;
        /// <summary>
        /// The GUID in string form. It is passed to the custom-field store when that store is
        /// created and again through SetPatientGuid when the GUID changes.
        /// </summary>
        private string _subjectGuid;
        /// <summary>
        /// Every assignment in this class creates a MemoryCustomSubjectFields or copies one from
        /// another SubjectInfo. The casts to that type elsewhere depend on this.
        /// </summary>
        private ICustomPatientFields _customFields;

        #endregion //  Field Declarations

        #region Constructors

        /// <summary>
        /// Gives a new GUID, empty names, Nonbinary gender, and -1 for height and weight.
        /// XmlSerializer in ToXML and FromXML needs this public parameterless constructor.
        /// </summary>
        public SubjectInfo()
            : this(string.Empty, string.Empty)
        {
        }

        // For copying
        protected SubjectInfo(SubjectInfo other)
        {
            // Copies field by field. _customFields copies the reference, so a clone and its source
            // share one custom-field object.
            _firstName = other._firstName;
            _id = other._id;
            _middleName = other._middleName;
            _lastName = other._lastName;
            _socialSecurity = other._socialSecurity;
            _notes = other._notes;
            _dateOfBirth = other._dateOfBirth;
            _gender = other._gender;
            _weight = other._weight;
            _height = other._height;
            _ageAtTimeOfRecording = other._ageAtTimeOfRecording;
            _address = other._address;
            _city = other._city;
            _state = other._state;
            _postalCode = other._postalCode;
            _phone = other._phone;
            _email = other._email;
            _idIsReadOnly = other._idIsReadOnly;
            _subjectGuid = other._subjectGuid;
            _customFields = other._customFields;
            _reserved = other._reserved;
        }

        public SubjectInfo(string firstName, string id)
        {
            // The GUID must be set before CreateCustomFields, because the store is created with
            // _subjectGuid; reversing the order would key it to null.
            _subjectGuid = Guid.NewGuid().ToString();
            _firstName = firstName;
            _id = id;
            _middleName = string.Empty;
            _lastName = string.Empty;
            _notes = string.Empty;
            _gender = GenderType.Nonbinary;
            // -1 fails IsHeightWeightValueValid, so IsHeightValid, IsWeightValid and BMI report no
            // data.
            _weight = -1;
            _height = -1;
            CreateCustomFields();
        }

        public SubjectInfo(string firstName, string middleName, string lastName, string id, string notes,
            DateTime dateOfBirth, GenderType gender, double height, double weight)
        {
            _subjectGuid = Guid.NewGuid().ToString();
            // Any middle name is joined onto the first name. For example, "Mary" and "Ann" give a
            // first name of "Mary Ann", and _middleName stays empty.
            _firstName = firstName + (!string.IsNullOrEmpty(middleName) ? " " + middleName : "");
            _id = id;
            _middleName = "";
            _lastName = lastName;
            _notes = notes;
            // The parameter is not nullable, so this constructor always stores a birth date.
            _dateOfBirth = dateOfBirth;
            _gender = gender;
            _weight = weight;
            _height = height;
            CreateCustomFields();
        }
        #endregion

        #region ISubject implementation

        public SubjectInfo Clone()
        {
            // Returns a shallow copy made by the copying constructor; the explicit interface
            // version below returns the same kind of copy.
            return new SubjectInfo(this);
        }

        ISubjectInfo ISubjectInfo.Clone()
        {
            return Clone();
        }

        #endregion //  ISubject implementation

        #region Public Methods

        /// <summary>
        ///     The name we display in the Start window.  Either the full name, the SSN or the ID.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Checks FullName, then SocialSecurity, then ID, and returns the first that
                // HasContent accepts. If none passes, it returns null rather than an empty string.
                if (FullName.HasContent())
                    return FullName;
                if (SocialSecurity.HasContent())
                    return SocialSecurity;
                if (ID.HasContent())
                    return ID;
                return null;
            }
        }

        public string GetFullName(bool lastNameFirst)
        {
            // Each part is added only when non-empty and is followed by its separator.
            // Last-name-first with "Lee", "Ann" and no middle name builds "Lee, Ann " and returns
            // "Lee, Ann".
            var builder = new StringBuilder();
            if (lastNameFirst)
            {
                if (!string.IsNullOrEmpty(_lastName))
                {
                    builder.Append(_lastName);
                    builder.Append(", ");
                }
                if (!string.IsNullOrEmpty(_firstName))
                {
                    builder.Append(_firstName);
                    builder.Append(" ");
                }
                if (!string.IsNullOrEmpty(_middleName))
                {
                    builder.Append(_middleName);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(_firstName))
                {
                    builder.Append(_firstName);
                    builder.Append(" ");
                }
                if (!string.IsNullOrEmpty(_middleName))
                {
                    builder.Append(_middleName);
                    builder.Append(" ");
                }
                if (!string.IsNullOrEmpty(_lastName))
                {
                    builder.Append(_lastName);
                }
            }


            // Trim removes only the space left after the last part. With a last name alone, the
            // last-first form still returns "Lee," with its comma.
            return builder.ToString().Trim();
        }

        public void SetFullName(string fullName)
        {
            // fullName must not be null, since Split is called on it.
            _firstName = string.Empty;
            _middleName = string.Empty;
            _lastName = string.Empty;

            // Splits on spaces, commas and semicolons, dropping empty pieces. Every token but the
            // last joins the first name, and the last token becomes the last name. For example,
            // "Ann Marie Lee" gives first "Ann Marie" and last "Lee", and a single token "Lee"
            // leaves the first name empty.
            var names = fullName.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            _middleName = "";

            for (var nameIndex = 0; nameIndex < names.Length; nameIndex++)
            {
                var name = names[nameIndex];
                // Tokens ending in a period are dropped, so "John Q. Smith" gives first "John" and
                // last "Smith". If the final token ends in a period, the last name stays empty.
                if (name.EndsWith(".")) continue;
                if (nameIndex < names.Length - 1)
                {
                    _firstName += string.IsNullOrEmpty(_firstName) ? name : " " + name;
                }
                else
                {
                    _lastName = name;
                }
            }
            // Only a FirstName change is raised, even though the last name may have changed too.
            NotifyPropertyChanged("FirstName");
        }

        #endregion //  Public Methods

        #region Public Properties

        /// <summary>
        ///     The full name
        /// </summary>
        public string FullName
        {
            get { return GetFullName(false); }
        }

        /// <summary>
        ///     First name.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // This setter and the ones like it raise PropertyChanged only when the new value
                // differs, so assigning the same value raises nothing.
                if (_firstName != value)
                {
                    _firstName = value;
                    NotifyPropertyChanged("FirstName");
                }
            }
        }

        /// <summary>
        /// Middle name field no longer used.
        ///
        /// Full name must be entered in FirstName field.
        /// </summary>
        public string MiddleName
        {
            // Always returns empty. The setter still stores the value in _middleName, and
            // SaveProperties later joins it onto the first name.
            get { return ""; }
            set
            {
                if (_middleName != value)
                {
                    _middleName = value;
                    NotifyPropertyChanged("MiddleName");
                }
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    NotifyPropertyChanged("LastName");
                }
            }
        }

        /// <summary>
        ///     ID.
        /// </summary>
        public string ID
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        ///     SocialSecurity.
        /// </summary>
        public string SocialSecurity
        {
            get { return _socialSecurity; }
            set
            {
                if (_socialSecurity != value)
                {
                    _socialSecurity = value;
                    NotifyPropertyChanged("SocialSecurity");
                }
            }
        }


        /// <summary>
        ///     Get/Set Date of Birth. Can be null.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get { return _dateOfBirth; }
            set
            {
                // Nullable comparison: changing between null and a date counts as a change and
                // raises the event.
                if (_dateOfBirth != value)
                {
                    _dateOfBirth = value;
                    NotifyPropertyChanged("DateOfBirth");
                }
            }
        }

        /// <summary>
        ///     Get the age based on the DOB and the passed date
        /// </summary>
        /// <param name="date">the date to use for age calculation</param>
        /// <returns>the age</returns>
        public int? GetAgeAt(DateTime? date)
        {
            // Returns null when either the stored birth date or the reference date is missing.
            if (!DateOfBirth.HasValue || !date.HasValue)
                return null;
            return CalculateAge(DateOfBirth.Value, date.Value);
        }

        private int CalculateAge(DateTime dob, DateTime reference)
        {
            // Year difference, minus one if the birthday has not yet come in the reference year.
            // For example, a year difference of 24 with the reference one day before the birthday
            // in the same month gives 23.
            var age = reference.Year - dob.Year;
            if (reference.Month < dob.Month || (reference.Month == dob.Month && reference.Day < dob.Day))
                age--;
            return age;
        }

        /// <summary>
        ///     Get/Set Notes. Can be null.
        /// </summary>
        public string Notes
        {
            get
            {
                // A stored null reads as empty here, but SaveProperties writes the raw field.
                if (_notes == null)
                    return string.Empty;
                return _notes;
            }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        ///     Get/Set gender of subject
        /// </summary>
        public GenderType Gender
        {
            get { return _gender; }
            set
            {
                if (_gender != value)
                {
                    _gender = value;
                    NotifyPropertyChanged("Gender");
                }
            }
        }

        /// <summary>
        ///     Get/Set height in meters. Can be NaN.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                // NaN never equals itself, so each assignment of NaN raises PropertyChanged, even
                // when the height is already NaN.
                if (_height != value)
                {
                    _height = value;
                    NotifyPropertyChanged("Height");
                }
            }
        }

        /// <summary>
        ///     Get/Set weight in kilograms. Can be NaN.
        /// </summary>
        public double Weight
        {
            get { return _weight; }
            set
            {
                if (_weight != value)
                {
                    _weight = value;
                    NotifyPropertyChanged("Weight");
                }
            }
        }


        /// <summary>
        ///     Return whether the height property is valid.
        /// </summary>
        public bool IsHeightValid
        {
            get { return IsHeightWeightValueValid(_height); }
        }

        /// <summary>
        ///     Return whether the weight property is valid.
        /// </summary>
        public bool IsWeightValid
        {
            get { return IsHeightWeightValueValid(_weight); }
        }

        private bool IsHeightWeightValueValid(double value)
        {
            // Valid means positive and not NaN, so the -1 default and 0 both count as invalid.
            return !double.IsNaN(value) && value > 0;
        }

        /// <summary>
        ///     External facilities can specific the age at the start of the recording.
        /// </summary>
        public long? AgeAtTimeOfRecording
        {
            get { return _ageAtTimeOfRecording; }
            set
            {
                // Same change-only rule as the other setters, written as an early return.
                if (_ageAtTimeOfRecording == value)
                    return;
                _ageAtTimeOfRecording = value;
                NotifyPropertyChanged("AgeAtTimeOfRecording");
            }
        }

        public event EventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Handlers receive the property name as the sender argument, not this object, with
            // empty event args.
            PropertyChanged?.Invoke(propertyName, EventArgs.Empty);
        }

        public double CalculateBMI(double height, double weight)
        {
            // Both values must be valid, otherwise the result is NaN. For example, 81 kg at 1.8 m
            // gives 81 / 3.24 = 25.0 after rounding to one decimal.
            if (IsHeightWeightValueValid(height) && IsHeightWeightValueValid(weight))
                return Math.Round(weight / Math.Pow(height, 2), 1);
            return double.NaN;
        }


        /// <summary>
        ///     Get and set the subject custom fields xml in string format
        ///     NOTE: this is for persistence in XML ONLY, custom fields at runtime should
        ///     be accessed via CustomFields
        /// </summary>
        public string CustomPropertiesAsXML
        {
            get
            {
                try
                {
                    // Writes the custom fields through an XmlWriter into a string. Any exception,
                    // including a failed cast, yields an empty string.
                    var stringWriter = new StringWriter();
                    XmlWriter writer = new XmlTextWriter(stringWriter);
                    ((MemoryCustomSubjectFields)CustomFields).Save(writer);
                    return stringWriter.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
                try
                {
                    // Replaces the custom-field object with a new one keyed to the current GUID,
                    // then loads the XML into it. A failed load is swallowed and leaves the new
                    // object in place.
                    CreateCustomFields();
                    ((MemoryCustomSubjectFields)CustomFields).Load(value);
                }
                catch
                {
                }
            }
        }

        #endregion //  Public Properties

        #region Calculated properties

        public double BMI
        {
            // Computed on each read from the stored height and weight, so it is NaN until both are
            // valid.
            get { return CalculateBMI(_height, _weight); }
        }

        #endregion // Calculated properties

        #region serialization

        public string ToXML()
        {
            // Serializes the public read/write properties, then reloads the text as an
            // XmlDocument. Taking the root element's OuterXml drops the XML declaration.
            var currSer = new XmlSerializer(typeof(SubjectInfo));
            var currWriter = new StringWriter();

            currSer.Serialize(currWriter, this);

            var xmlString = new XmlDocument();
            var inBoundString = currWriter.GetStringBuilder().ToString();

            xmlString.LoadXml(inBoundString);

            // Strips hexadecimal character references of one or two uppercase hex digits from the
            // serialized text.
            var currXML =
                Regex.Replace(xmlString.DocumentElement.OuterXml, "&#x([0-9A-F]{1,2});", string.Empty,
                    RegexOptions.Compiled);

            return currXML;
        }

        public static SubjectInfo FromXML(string xml)
        {
            var deSer = new XmlSerializer(typeof(SubjectInfo));
            var strReader = new StringReader(xml);
            // Deserializing first runs the parameterless constructor, which makes a GUID and a
            // custom-field store, and then assigns the serialized properties.
            var info = (SubjectInfo)deSer.Deserialize(strReader);
            // If the XML held an empty GUID, a new one is set through the property, which also
            // updates the custom fields.
            if (string.IsNullOrEmpty(info.SubjectGuid))
                info.SubjectGuid = Guid.NewGuid().ToString();
            return info;
        }

        #endregion
        #region IComparable

        public int CompareTo(ISubjectInfo other)
        {
            // Returns 0 only when first name, middle name, last name, ID and gender all match, and
            // -1 for any difference. It tells equal from unequal but gives no sort order.
            if (FirstName == other.FirstName && MiddleName == other.MiddleName && LastName == other.LastName &&
                ID == other.ID && Gender == other.Gender)
                return 0;
            return -1;
        }
        #endregion

        #region Members used for CGRL
        /// <summary>
        /// Contact fields. They follow the same change-only notification as the name setters and
        /// are persisted under their own Schema keys.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    NotifyPropertyChanged("Address");
                }
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    NotifyPropertyChanged("City");
                }
            }
        }

        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    NotifyPropertyChanged("State");
                }
            }
        }

        public string PostalCode
        {
            get { return _postalCode; }
            set
            {
                if (_postalCode != value)
                {
                    _postalCode = value;
                    NotifyPropertyChanged("PostalCode");
                }
            }
        }

        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    NotifyPropertyChanged("Phone");
                }
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        public string Reserved
        {
            get { return _reserved; }
            set
            {
                if (_reserved != value)
                {
                    _reserved = value;
                    NotifyPropertyChanged("Reserved");
                }
            }
        }
        #endregion

        #region ISubjectInfo.Properties implementation

        public void SaveProperties(IData data)
        {
            DataProperties modelProp = new DataProperties("SubjectInfo");

            // Joining the middle name changes this object as well as the saved data. For example,
            // "Mary" plus "Ann" leaves _firstName as "Mary Ann" and _middleName empty.
            if (!string.IsNullOrEmpty(_middleName.Trim()))
            {
                _firstName = _firstName + " " + _middleName;
                _middleName = "";
            }

            // The stored set is read only to compare its GUID with this object's GUID.
            var p = DataProperties.Load(data, Schema.PropertyName);

            // Guard against saving subject info on wrong subject
            if (!string.IsNullOrEmpty(_subjectGuid) && p.ValueExists(Schema.SubjectGuid, Lorvitor.ComponentModel.FieldType.String))
            {
                var guid = (string)p[Schema.SubjectGuid];
                // The comparison ignores case. A mismatch is logged and throws before anything is
                // written. If either GUID is missing, the check is skipped.
                if (!guid.Equals(_subjectGuid, StringComparison.InvariantCultureIgnoreCase))
                {
                    _logger.Error("Error saving subject info, subject guid does not match subject guid in database, guid in db : "
                        + guid + ", guid to write " + _subjectGuid);
                    throw new Exception("Error saving subject info, subject guid does not match subject guid in database.");
                }
            }

            modelProp.Add(Schema.FirstName, Lorvitor.ComponentModel.FieldType.String, _firstName);
            modelProp.Add(Schema.MiddleName, Lorvitor.ComponentModel.FieldType.String, _middleName);
            modelProp.Add(Schema.LastName, Lorvitor.ComponentModel.FieldType.String, _lastName);
            modelProp.Add(Schema.Notes, Lorvitor.ComponentModel.FieldType.String, _notes);
            modelProp.Add(Schema.ID, Lorvitor.ComponentModel.FieldType.String, _id);
            modelProp.Add(Schema.SocialSecurity, Lorvitor.ComponentModel.FieldType.String, _socialSecurity);
            modelProp.Add(Schema.Height, Lorvitor.ComponentModel.FieldType.Double, _height);
            modelProp.Add(Schema.Weight, Lorvitor.ComponentModel.FieldType.Double, _weight);
            // A null age is written as 0.
            modelProp.Add(Schema.AgeAtTimeOfRecording, Lorvitor.ComponentModel.FieldType.Integer,
                _ageAtTimeOfRecording.GetValueOrDefault());
            // The birth date is stored as ticks, with 0 for null. LoadProperties reads 0 or less
            // back as null.
            modelProp.Add(Schema.DateOfBirth, Lorvitor.ComponentModel.FieldType.Date, _dateOfBirth?.Ticks ?? 0);
            // Gender is stored by enum name and parsed back with Enum.Parse on load.
            modelProp.Add(Schema.Gender, Lorvitor.ComponentModel.FieldType.String, _gender.ToString());
            modelProp.Add(Schema.Address, Lorvitor.ComponentModel.FieldType.String, _address);
            modelProp.Add(Schema.City, Lorvitor.ComponentModel.FieldType.String, _city);
            modelProp.Add(Schema.State, Lorvitor.ComponentModel.FieldType.String, _state);
            modelProp.Add(Schema.PostalCode, Lorvitor.ComponentModel.FieldType.String, _postalCode);
            modelProp.Add(Schema.Phone, Lorvitor.ComponentModel.FieldType.String, _phone);
            modelProp.Add(Schema.Email, Lorvitor.ComponentModel.FieldType.String, _email);
            modelProp.Add(Schema.Reserved, Lorvitor.ComponentModel.FieldType.String, _reserved);
            modelProp.Add(Schema.IdIsReadOnly, Lorvitor.ComponentModel.FieldType.Bool, _idIsReadOnly);
            modelProp.Add(Schema.SubjectGuid, Lorvitor.ComponentModel.FieldType.String, _subjectGuid);
            // The main property set is written first, then the custom fields through their own
            // Save.
            modelProp.Save(data);

            ((MemoryCustomSubjectFields)CustomFields).Save(data);
        }

        public void SaveNotes(IData data)
        {
            // Only the notes value changes; the other stored properties are written back as loaded.
            var p = DataProperties.Load(data, Schema.PropertyName);
            p.Add(Schema.Notes, Lorvitor.ComponentModel.FieldType.String, _notes);
            p.Save(data);
        }

        public void LoadProperties(IData data)
        {
            ((MemoryCustomSubjectFields)CustomFields).Load(data);

            var p = DataProperties.Load(data, Schema.PropertyName);

            // Each value is taken only if stored with the expected field type. A missing value
            // keeps the current field, for example a constructor default.
            if (p.ValueExists(Schema.FirstName, Lorvitor.ComponentModel.FieldType.String))
                _firstName = (string)p[Schema.FirstName];
            if (p.ValueExists(Schema.MiddleName, Lorvitor.ComponentModel.FieldType.String))
            {
                // A non-blank stored middle name is appended to the first name, just as
                // SaveProperties does.
                if (!string.IsNullOrEmpty(((string)p[Schema.MiddleName]).Trim()))
                {
                    _middleName = "";
                    _firstName = _firstName + " " + (string)p[Schema.MiddleName];
                }
            }
            if (p.ValueExists(Schema.LastName, Lorvitor.ComponentModel.FieldType.String))
                _lastName = (string)p[Schema.LastName];
            if (p.ValueExists(Schema.Notes, Lorvitor.ComponentModel.FieldType.String))
                _notes = (string)p[Schema.Notes];
            if (p.ValueExists(Schema.ID, Lorvitor.ComponentModel.FieldType.String))
                _id = (string)p[Schema.ID];
            if (p.ValueExists(Schema.SocialSecurity, Lorvitor.ComponentModel.FieldType.String))
                _socialSecurity = (string)p[Schema.SocialSecurity];
            if (p.ValueExists(Schema.Height, Lorvitor.ComponentModel.FieldType.Double))
                _height = (double)p[Schema.Height];
            if (p.ValueExists(Schema.Weight, Lorvitor.ComponentModel.FieldType.Double))
                _weight = (double)p[Schema.Weight];
            if (p.ValueExists(Schema.AgeAtTimeOfRecording, Lorvitor.ComponentModel.FieldType.Integer))
            {
                // Reset first, then kept only if positive, so a stored 0 or less becomes null.
                _ageAtTimeOfRecording = null;
                var ageAtTimeOfRecording = (long)p[Schema.AgeAtTimeOfRecording];
                if (ageAtTimeOfRecording > 0)
                    _ageAtTimeOfRecording = (int)ageAtTimeOfRecording;
            }

            if (p.ValueExists(Schema.DateOfBirth, Lorvitor.ComponentModel.FieldType.Date))
            {
                var dateLen = (long)p[Schema.DateOfBirth];
                // Ticks greater than 0 rebuild the date with an unspecified kind. Otherwise the
                // birth date becomes null.
                if (dateLen > 0)
                    _dateOfBirth = new DateTime(dateLen, DateTimeKind.Unspecified);
                else
                {
                    _dateOfBirth = null;
                }
            }
            if (p.ValueExists(Schema.Gender, Lorvitor.ComponentModel.FieldType.String))
            {
                try
                {
                    // A name that does not parse falls back to Nonbinary instead of failing the
                    // load.
                    _gender = (GenderType)Enum.Parse(typeof(GenderType), (string)p[Schema.Gender]);
                }
                catch
                {
                    _gender = GenderType.Nonbinary;
                }
            }
            if (p.ValueExists(Schema.Address, Lorvitor.ComponentModel.FieldType.String))
                _address = (string)p[Schema.Address];
            if (p.ValueExists(Schema.City, Lorvitor.ComponentModel.FieldType.String))
                _city = (string)p[Schema.City];
            if (p.ValueExists(Schema.State, Lorvitor.ComponentModel.FieldType.String))
                _state = (string)p[Schema.State];
            if (p.ValueExists(Schema.PostalCode, Lorvitor.ComponentModel.FieldType.String))
                _postalCode = (string)p[Schema.PostalCode];
            if (p.ValueExists(Schema.Phone, Lorvitor.ComponentModel.FieldType.String))
                _phone = (string)p[Schema.Phone];
            if (p.ValueExists(Schema.Email, Lorvitor.ComponentModel.FieldType.String))
                _email = (string)p[Schema.Email];
            if (p.ValueExists(Schema.Reserved, Lorvitor.ComponentModel.FieldType.String))
                _reserved = (string)p[Schema.Reserved];
            if (p.ValueExists(Schema.IdIsReadOnly, Lorvitor.ComponentModel.FieldType.Bool))
                _idIsReadOnly = (bool)p[Schema.IdIsReadOnly];
            if (p.ValueExists(Schema.SubjectGuid, Lorvitor.ComponentModel.FieldType.String))
                _subjectGuid = (string)p[Schema.SubjectGuid];
            // A stored empty GUID is treated as missing. A missing or empty GUID is replaced with
            // a new one, and then the custom fields are pointed at the final GUID.
            if (_subjectGuid == Guid.Empty.ToString())
                _subjectGuid = string.Empty;
            if (string.IsNullOrEmpty(_subjectGuid))
                _subjectGuid = Guid.NewGuid().ToString();

            ((MemoryCustomSubjectFields)_customFields).SetPatientGuid(_subjectGuid);
        }

        /// <summary>
        ///     The unique identifier for this subject record.
        /// </summary>
        public string SubjectGuid
        {
            // Setting the GUID raises no PropertyChanged. It keeps the custom fields in step,
            // which needs _customFields to exist; every constructor sets it.
            get { return _subjectGuid; }
            set
            {
                _subjectGuid = value;
                ((MemoryCustomSubjectFields)_customFields).SetPatientGuid(_subjectGuid);
            }
        }
        #endregion

        #region Custom Fields
        public ICustomPatientFields CustomFields
        {
            get { return _customFields; }
        }

        private void CreateCustomFields()
        {
            // Creates a new store keyed to the current _subjectGuid, so the GUID must be set
            // before this is called.
            _customFields = new MemoryCustomSubjectFields(_subjectGuid);
        }
        #endregion

        #region ID Readonly
        public bool IDIsReadOnly
        {
            // A plain flag with no change notification. It is persisted under the IDIsReadOnly
            // key.
            get { return _idIsReadOnly; }
            set { _idIsReadOnly = value; }
        }
        #endregion
    }
}
