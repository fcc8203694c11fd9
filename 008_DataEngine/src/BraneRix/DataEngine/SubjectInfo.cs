namespace BraneRix.DataEngine
{
	using System;
	using System.IO;
	using System.Text;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
    using BraneRix.ComponentModel;

	/// <summary>
	/// Holds the identifying and demographic information of a subject.
	/// </summary>
	public class SubjectInfo : ISubjectInfo
	{

		//===============================================================
		//
		// Private Member Variables
		//
		//===============================================================

		public static bool UseLastNameFirstSetting = false;
		
		
		string firstName = string.Empty;
		string middleName = string.Empty;
		string lastName = string.Empty;
		string sid = string.Empty;
		string notes = string.Empty;
		string ssn = string.Empty;
		string address = string.Empty;
		string city = string.Empty;
		string state = string.Empty;
		string postalCode = string.Empty;
		string phone = string.Empty;
		string email = string.Empty;

        double height = -1.0;
        double weight = -1.0;

        Nullable<DateTime> dob;
		Nullable<DateTime> recordingDate;

		GenderType gender;
        SpeciesType species = SpeciesType.Human;

		event EventHandler subjectPropertyChanged;
		/// <summary>
		/// Raised when a property of this subject changes; the sender
		/// is the name of the changed property.
		/// </summary>
		public event EventHandler PropertyChanged
		{
			add
			{
				// Lock-free add: retries until no other thread has replaced the delegate between
				// reading and swapping it, so a subscription is never lost.
				while ( true )
				{
					EventHandler subscribers = subjectPropertyChanged;
					EventHandler additions = (EventHandler)Delegate.Combine( subscribers, value );

					if ( System.Threading.Interlocked.CompareExchange( ref subjectPropertyChanged, additions, subscribers ) == subscribers )
						break;

				}
			}
			remove
			{
				// Lock-free remove, with the same retry rule as add.
				while ( true )
				{
					EventHandler subscribers = subjectPropertyChanged;
					EventHandler removals = (EventHandler)Delegate.Remove( subscribers, value );

					if ( System.Threading.Interlocked.CompareExchange( ref subjectPropertyChanged, removals, subscribers ) == subscribers )
						break;
				}
			}
		}


        //===============================================================
        //
        // Construction
        //
        //===============================================================
        public SubjectInfo() : this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Copies every field, including the GUID, so a clone keeps the same identity. The custom
        /// fields object is shared by reference, not copied.
        /// </summary>
        protected SubjectInfo(SubjectInfo other)
        {
            this.firstName = other.firstName;
            this.lastName = other.lastName;
            this.middleName = other.middleName;
            this.sid = other.sid;
            this.notes = other.notes;
            this.ssn = other.ssn;
            this.dob = other.dob;
            this.recordingDate = other.recordingDate;
            this.gender = other.gender;
            this.species = other.species;
            this.weight = other.weight;
            this.height = other.height;
            this.address = other.address;
            this.city = other.city;
            this.state = other.state;
            this.postalCode = other.postalCode;
            this.phone = other.phone;
            this.email = other.email;
            this.isIDReadOnly = other.isIDReadOnly;
            this.subjectGUID = other.subjectGUID;
            this.subjectCustomPatientFields = other.subjectCustomPatientFields;
            this.reserved = other.reserved;
        }

        public SubjectInfo(string firstName, string id)
		{
            // A new subject always gets a fresh GUID before its custom fields are created, because
            // those fields are keyed by it.
            this.subjectGUID = Guid.NewGuid().ToString();
			this.firstName = firstName;
			this.sid = id;
            middleName = string.Empty;
			lastName = string.Empty;
			notes = string.Empty;
			gender = GenderType.Unknown;
			species = SpeciesType.Human;
			weight = -1;
			height = -1;
            createCustomPatientFields();
		}

        public SubjectInfo(string firstName, string middleName, string lastName
			, string id, string notes
			, DateTime dateOfBirth, GenderType gender
			, SpeciesType species, double height
			, double weight)
		{
            this.subjectGUID = Guid.NewGuid().ToString();
            // The middle name is folded into the first name and the middle field is left empty.
            // For example, "Ann" and "Marie" become first name "Ann Marie".
            this.firstName = firstName + (!String.IsNullOrEmpty(middleName) ? " " + middleName : string.Empty);
			this.sid = id;
            this.middleName = string.Empty;
			this.lastName = lastName;
			this.notes = notes;
			this.dob = dateOfBirth;
			this.gender = gender;
			this.species = species;
			this.weight = weight;
			this.height = height;
            createCustomPatientFields();
		}

		//===============================================================
		//
		// Public Functions
		//
		//===============================================================

		// Public so that a copy can be made from outside a derived class.
		public SubjectInfo Clone()
		{
            SubjectInfo clone = new SubjectInfo(this);
			return clone;
		}

        ISubjectInfo ISubjectInfo.Clone()
        {
            return Clone();
        }

		/// <summary>
		/// Returns a name formatted for display using either
		/// last name first or first name first
		/// </summary>
		/// <param name="lastNameFirst">Specifies whether last name appears first</param>
		/// <returns></returns>
		public string GetFullName( bool lastNameFirst )
		{
			StringBuilder sb = new StringBuilder();

			if ( lastNameFirst )
			{
				if ( lastName.Length > 0 )
				{
					sb.Append(lastName);
					sb.Append( ", ");
				}
				if ( firstName.Length > 0 )
				{
					sb.Append( firstName );
					sb.Append( ' ' );
				}
				// Middle name is appended last here. It is normally empty, since the save, load
				// and constructor paths fold it into the first name.
				sb.Append( middleName );
			}
			else
			{
				if ( firstName.Length > 0 )
				{
					sb.Append( firstName );
					sb.Append( ' ' );
				}
				if ( middleName.Length > 0 )
				{
					sb.Append( middleName );
					sb.Append( ' ' );
				}
				sb.Append( lastName );
			}

			return sb.ToString().Trim();
		}
		/// <summary>
		/// Sets the name of the subject and parses it into 
		/// a first and last name.
		/// </summary>
		public void SetFullName( string fullName )
		{
			firstName = string.Empty;
			middleName = string.Empty;
			lastName = string.Empty;

			// Tokens are split on spaces, commas and semicolons. Tokens ending in '.' are dropped,
			// and the last token becomes the last name. For example, "John Q. Public Smith" gives
			// first "John Public" and last "Smith". A single token becomes the last name only.
			string[] parts = fullName.Split( new char[] {' ', ',', ';'}, StringSplitOptions.RemoveEmptyEntries );

			List<string> filtered = new List<string>();

			middleName = string.Empty;
			for ( int i = 0; i < parts.Length; ++i )
			{
				string part = parts[i];

				if ( part.EndsWith( "." ) )
				{
					continue; // discard filler names
				}
				else if ( i < parts.Length - 1 )
				{
					firstName += (string.IsNullOrEmpty( firstName ) ? part : " " + part);
				}
				else
				{
					lastName = part;
				}

				filtered.Add( part );
			}
			// Only one notification is raised, although the first, middle and last names may all
			// have changed.
			raisePropertyChanged( "FirstName" );
		}

		/// <summary>
		/// Returns the Full name of the this subject using the user's
		/// selected name preference
		/// </summary>
		/// <returns></returns>
		public string FullName
		{
			get
			{
				return GetFullName( UseLastNameFirst );
			}
		}

		/// <summary>
		/// Returns the first name name of the subject
		/// </summary>
		public string FirstName
		{
			get
			{
				return firstName;
			}
			set
			{
				if ( firstName != value )
				{
					firstName = value;
					raisePropertyChanged( "FirstName" );
				}
			}
		}

		/// <summary>
		/// Returns the middle name of the subject
		/// </summary>
		public string MiddleName
		{
			get
			{
				// The getter always returns empty, whatever the stored middle name is.
				return string.Empty;
			}
			set
			{
				if ( middleName != value )
				{
					middleName = value;
					raisePropertyChanged( "MiddleName" );
				}
			}
		}

		/// <summary>
		/// Returns the last name ( also known as surname or family name) of the subject
		/// </summary>
		public string LastName
		{
			get
			{
				return lastName;
			}
			set
			{
				if ( lastName != value )
				{
					lastName = value;
					raisePropertyChanged( "LastName" );
				}
			}
		}
		/// <summary>
		/// Returns or sets the subject identifier. The subject ID
		/// is used to uniquely identify individuals. This property
		/// can also be set to names and addresses of any recording site
		/// or any other identifier.
		/// </summary>
		public string ID
		{
			get { return sid; }
			set
			{
				if ( sid != value )
				{
					sid = value;
					// The event sender is the key name "SID", not the property name "ID".
					// Listeners must match on "SID".
					raisePropertyChanged( "SID" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the social security number of the subject
		/// </summary>
		public string SocialSecurity
		{
			get
			{
				return ssn;
			}
			set
			{
				if ( ssn != value )
				{
					ssn = value;
					raisePropertyChanged( "SSN" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the date of birth of the subject
		/// </summary>
		public Nullable<DateTime> DateOfBirth
		{
			get { return dob; }
			set
			{
				if ( dob != value )
				{
					dob = value;
					raisePropertyChanged( "DOB" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the date of recording of the subject
		/// </summary>
		public Nullable<DateTime> DateOfRecording
		{
			get { return recordingDate; }
			set
			{
				if ( recordingDate != value )
				{
					recordingDate = value;
					raisePropertyChanged( "DateOfRecording" );
				}
			}
		}
		/// <summary>
		/// Returns the age of the patient if the patient date of
		/// birth is known.
		/// </summary>
		public Nullable<int> Age
		{
			get
			{
                if (dob == null)
				{
					return null;
				}
				else if ( recordingDate == null )
				{
                    // With no recording date, age is measured against the current local time, so
                    // the value changes with the day it is read.
                    return CalcAge(dob.Value, DateTime.Now);
				}
				else
				{
                    return CalcAge(dob.Value, recordingDate.Value);
				}
			}
		}

        /// <summary>
        /// Full years completed, reduced by one before the birthday in the recording year. For
        /// example, born 2000-06-15 and recorded 2010-06-14 gives 9.
        /// </summary>
        private int CalcAge(DateTime birthDate, DateTime recordDate)
        {
            int age = recordDate.Year - birthDate.Year;
            if (recordDate.Month < birthDate.Month || (recordDate.Month == birthDate.Month && recordDate.Day < birthDate.Day))
            {
                age -= 1;
            }
            return age;
        }

		/// <summary>
		/// Returns or sets the Notes associated with this patient
		/// </summary>
		public string Notes
		{
			get
			{
				if ( notes == null )
				{
					return string.Empty;
				}
				return notes;
			}
			set
			{
				if ( notes != value )
				{
					notes = value;
					raisePropertyChanged( "Notes" );
				}
			}
		}
		/// <summary>
		/// Returns or sets the gender of the subject
		/// </summary>
		public GenderType Gender
		{
			get { return gender; }
			set
			{
				if ( gender != value )
				{
					gender = value;
					raisePropertyChanged( "Gender" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the species of the subject
		/// </summary>
		public SpeciesType Species
		{
			get { return species; }
			set
			{
				if ( species != value )
				{
					species = value;
					raisePropertyChanged( "Species" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the height of the subject
		/// </summary>
		public double Height
		{
			get { return height; }
			set
			{
				if ( height != value )
				{
					height = value;
					raisePropertyChanged( "Height" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the weight of the subject
		/// </summary>
		public double Weight
		{
			get { return weight; }
			set
			{
				if ( weight != value )
				{
					weight = value;
					raisePropertyChanged( "Weight" );
				}
			}
		}

		/// <summary>
		/// Returns whether the height of the subject is known
		/// </summary>
		public bool IsHeightValid
		{
			get { return validateDouble( height ); }
		}

		/// <summary>
		/// Returns whether the weight of the subject is known
		/// </summary>
		public bool IsWeightValid
		{
			get { return validateDouble( weight ); }
		}

		/// <summary>
		/// Helper function to validate weight and height information
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private bool validateDouble( double val )
		{
			// Valid only when the number is defined and greater than 0.
			return !double.IsNaN( val ) && val > 0;
		}

		/// <summary>
		/// Raises the property changed event with the name of the
		/// changed property as sender
		/// </summary>
		/// <param name="propertyName"></param>
		private void raisePropertyChanged( string propertyName )
		{
			if ( subjectPropertyChanged != null )
				subjectPropertyChanged( propertyName, EventArgs.Empty );
		}

		/// <summary>
		/// Calculates the BMI of the subject using the height and weight passed in
		/// </summary>
		/// <param name="height"></param>
		/// <param name="weight"></param>
		/// <returns></returns>
		public double CalculateBMI( double height, double weight )
		{
			if ( validateDouble( height ) && validateDouble( weight ) )
			{
				// weight / height² rounded to one decimal place, in whatever units are stored. For
				// example, 70 and 1.75 give 22.9. Returns NaN if either value is unknown.
				double bmi = Math.Round( weight / Math.Pow( height, 2 ), 1 );
				return bmi;
			}
			else
				return double.NaN;
		}

		/// <summary>
		/// Returns or sets the custom properties as an XML string. On an attempt to
		/// set, if the custom properties was set previously, all it's contents will
		/// be destroyed.
		/// </summary>
        /// <remarks>
        /// This member does not have a pair in BraneRix.ComponentModel.ISubjectInfo. Please do not add.
        /// </remarks>
		public string CustomPropertiesAsXML
		{
			get
			{
				try
				{
					StringWriter writer = new StringWriter();
                    XmlWriter xmlWriter = new XmlTextWriter(writer);
                    ((MemoryCustomSubjectFields)this.CustomFields).Save(xmlWriter);
					return writer.ToString();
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
                    // Any previous custom fields are discarded before loading. Errors are
                    // swallowed, which can leave the fields empty.
                    createCustomPatientFields();
                    ((MemoryCustomSubjectFields)this.CustomFields).Load(value);
                }
                catch
                {
                }
			}
		}

        //===============================================================
        //
        // Public / Internal Functions
        //
        //===============================================================

		/// <summary>
		/// Returns the BMI for this patient
		/// </summary>
		public double BMI
		{
			get
			{
				return CalculateBMI( height, weight );
			}
		}

		/// <summary>
		/// Converts this object to an XML representation
		/// </summary>
		/// <returns></returns>
		public string ToXML()
		{
            XmlSerializer ser = new XmlSerializer(typeof(SubjectInfo));
			StringWriter writer = new StringWriter();
			ser.Serialize( writer, this );
			XmlDocument doc = new XmlDocument();
			string outXMlString = writer.GetStringBuilder().ToString();
			doc.LoadXml( outXMlString );
			return doc.DocumentElement.OuterXml;
		}

		/// <summary>
		/// Factory method to create a subject from an XML blob
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static SubjectInfo FromXML( string xml )
		{
            XmlSerializer ser = new XmlSerializer(typeof(SubjectInfo));
			StringReader reader = new StringReader(xml);
			// A deserialized subject may have no GUID, so one is generated to keep every subject
			// identifiable.
			SubjectInfo subj = (SubjectInfo)ser.Deserialize( reader );
			//also create a random subject GUID
			if ( string.IsNullOrEmpty( subj.SubjectGuid ) )
				subj.SubjectGuid = Guid.NewGuid().ToString();

			return subj;
		}

		/// <summary>
		/// Compares to subject information classes
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo( ISubjectInfo other )
		{
			// Equality check only: returns 0 when equal and -1 otherwise, so it gives no ordering.
			// MiddleName compares as always empty.
			if ( this.FirstName == other.FirstName
				&& this.MiddleName == other.MiddleName
				&& this.LastName == other.LastName
				&& this.ID == other.ID
				&& this.Gender == other.Gender )
			{
				return 0;
			}
			return -1;
		}

		/// <summary>
		/// Returns or sets the address of the residence of the subject
		/// </summary>
		public string Address
		{
			get { return address; }
			set
			{
				if ( address != value )
				{
					address = value;
					raisePropertyChanged( "Address" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the city of the residence of the subject
		/// </summary>
		public string City
		{
			get { return city; }
			set
			{
				if ( city != value )
				{
					city = value;
					raisePropertyChanged( "City" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the state of the residence of the subject
		/// </summary>
		public string State
		{
			get { return state; }
			set
			{
				if ( state != value )
				{
					state = value;
					raisePropertyChanged( "State" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the postal code of the state of the residence of the subject
		/// </summary>
		public string PostalCode
		{
			get { return postalCode; }
			set
			{
				if ( postalCode != value )
				{
					postalCode = value;
					raisePropertyChanged( "PostalCode" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the phone number of the residence of the subject
		/// </summary>
		public string Phone
		{
			get { return phone; }
			set
			{
				if ( phone != value )
				{
					phone = value;
					raisePropertyChanged( "Phone" );
				}
			}
		}

		/// <summary>
		/// Returns or sets the email address of the subject
		/// </summary>
		public string Email
		{
			get { return email; }
			set
			{
				if ( email != value )
				{
					email = value;
					raisePropertyChanged( "Email" );
				}
			}
		}
		/// <summary>
		/// This property is reserved for customer use.
		/// </summary>
		public string Reserved
		{
			get { return reserved; }
			set
			{
				if ( reserved != value )
				{
					reserved = value;
					raisePropertyChanged( "Reserved" );
				}
			}
		}
		/// <summary>
		/// Indicates whether to use last name first by default
		/// </summary>
		public bool UseLastNameFirst
		{
			get { return UseLastNameFirstSetting; }
		}

		/// <summary>
		/// Saves the information contained in the instance to the database
		/// </summary>
		/// <param name="data"></param>
		public void SaveProperties( IData data )
		{
			DataProperties props = new DataProperties( "PatientProperties" );
			// if middle is not empty,
			//	append it to the first and erase the middle
			if ( !string.IsNullOrEmpty( this.middleName.Trim() ) )
			{
				this.firstName = firstName + " " + this.middleName;
				this.middleName = string.Empty;
			}

			props.Add( "FirstName", FieldType.String, firstName );
			props.Add( "MiddleName", FieldType.String, middleName );
			props.Add( "LastName", FieldType.String, lastName );
			props.Add( "Notes", FieldType.String, notes );
			props.Add( "SID", FieldType.String, sid );
			props.Add( "SSN", FieldType.String, ssn );
			props.Add( "Height", FieldType.Float, height );
			props.Add( "Weight", FieldType.Float, weight );
			// A missing date of birth is stored as 0 ticks. LoadProperties reads 0 back as null.
			props.Add( "DOB", FieldType.Integer, dob.HasValue ? dob.Value.Ticks : 0 );
			props.Add( "Gender", FieldType.String, gender.ToString() );
			props.Add( "Species", FieldType.String, species.ToString() );
			props.Add( "Address", FieldType.String, address );
			props.Add( "City", FieldType.String, city );
			props.Add( "State", FieldType.String, state );
			props.Add( "PostalCode", FieldType.String, postalCode );
			props.Add( "Phone", FieldType.String, phone );
			props.Add( "Email", FieldType.String, email );
			props.Add( "Reserved", FieldType.String, reserved);
			props.Add( "isReadOnly", FieldType.Boolean, this.isIDReadOnly );
			props.Add( "PatientGUID", FieldType.String, this.subjectGUID.ToString() );
			props.Save( data );

            // save custom fields
            ((MemoryCustomSubjectFields)this.CustomFields).Save(data);
		}

		/// <summary>
		/// Loads the information stored in the data into the instance.
		/// </summary>
		/// <param name="data"></param>
		public void LoadProperties( IData data )
		{
            ((MemoryCustomSubjectFields)this.CustomFields).Load(data);
			DataProperties props = DataProperties.Load( data, "PatientProperties" );
			if ( props.ValueExists( "FirstName", FieldType.String ) )
				firstName = (string)props["FirstName"];
			if ( props.ValueExists( "MiddleName", FieldType.String ) )
			{
				// The middle name folding is repeated on load, so older files with a separate
				// middle name still read as one first name.
				if ( !string.IsNullOrEmpty( ((String)props["MiddleName"]).Trim() ) )
				{
					middleName = string.Empty;
					firstName = firstName + " " + (string)props["MiddleName"];
				}
			}
			if ( props.ValueExists( "LastName", FieldType.String ) )
				lastName = (string)props["LastName"];
			if ( props.ValueExists( "Notes", FieldType.String ) )
				notes = (string)props["Notes"];
			if ( props.ValueExists( "SID", FieldType.String ) )
				sid = (string)props["SID"];
			if ( props.ValueExists( "SSN", FieldType.String ) )
				ssn = (string)props["SSN"];
			if ( props.ValueExists( "Height", FieldType.Float ) )
				height = (double)props["Height"];
			if ( props.ValueExists( "Weight", FieldType.Float ) )
				weight = (double)props["Weight"];
			if ( props.ValueExists( "DOB", FieldType.Integer ) )
            {
                long ticks = (long)props["DOB"];

                if (ticks == 0)
                {
                    this.dob = null;
                }
                else
                {
                    this.dob = new DateTime(ticks, DateTimeKind.Unspecified);
                }
            }
			if ( props.ValueExists( "Gender", FieldType.String ) )
			{
				try
				{
					// An unparsable gender falls back to Unknown, and an absent one keeps its
					// current value.
					gender = (GenderType)Enum.Parse( typeof( GenderType ), (string)props["Gender"] );
				}
				catch
				{
					gender = GenderType.Unknown;
				}
			}
			if ( props.ValueExists( "Species", FieldType.String ) )
			{
				try
				{
					species = (SpeciesType)Enum.Parse( typeof( SpeciesType ), (string)props["Species"] );
				}
				catch
				{
					species = SpeciesType.Unknown;
				}
			}
			if ( props.ValueExists( "Address", FieldType.String ) )
				address = (string)props["Address"];
			if ( props.ValueExists( "City", FieldType.String ) )
				city = (string)props["City"];
			if ( props.ValueExists( "State", FieldType.String ) )
				state = (string)props["State"];
			if ( props.ValueExists( "PostalCode", FieldType.String ) )
				postalCode = (string)props["PostalCode"];
			if ( props.ValueExists( "Phone", FieldType.String ) )
				phone = (string)props["Phone"];
			if ( props.ValueExists( "Email", FieldType.String ) )
				email = (string)props["Email"];
			if ( props.ValueExists( "Reserved", FieldType.String ) )
				reserved = (string)props["Reserved"];
			if ( props.ValueExists( "isReadOnly", FieldType.Boolean ) )
				this.isIDReadOnly = (bool)props["isReadOnly"];
			if ( props.ValueExists( "PatientGUID", FieldType.String ) )
				this.subjectGUID = (string)props["PatientGUID"];
            // An all-zero GUID or a missing one is replaced with a new GUID, so the subject never
            // ends up without an identity.
            if (subjectGUID == Guid.Empty.ToString())
            {
                subjectGUID = string.Empty;
            }
			if ( string.IsNullOrEmpty( subjectGUID ) )
				subjectGUID = Guid.NewGuid().ToString();

            ((MemoryCustomSubjectFields)subjectCustomPatientFields).SetPatientGuid(subjectGUID);
		}

		/// <summary>
		/// Returns the set or generated subject GUID
		/// </summary>
		public string SubjectGuid
		{
			get { return subjectGUID; }
			set
			{
				// Setting the GUID re-keys the custom fields so they stay tied to this subject.
				subjectGUID = value;
                ((MemoryCustomSubjectFields)subjectCustomPatientFields).SetPatientGuid(subjectGUID);
			}
		}

        private string subjectGUID = String.Empty;
        private string reserved = String.Empty;
        private bool isIDReadOnly = false;
        ICustomPatientFields subjectCustomPatientFields;

        public ICustomPatientFields CustomFields
        {
            get
            {
                return subjectCustomPatientFields;
            }
        }

        private void createCustomPatientFields()
        {
		    subjectCustomPatientFields = new MemoryCustomSubjectFields(this.subjectGUID);
        }

        public bool IDIsReadOnly
        {
            get
            {
                return this.isIDReadOnly;
            }
            set
            {
                this.isIDReadOnly = value;
            }
        }
    }
}
