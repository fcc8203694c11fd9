using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// This is an interface for the P.O.D. for the subject info.  It was created in order
	/// to allow Operator, a 32-bit only program (as of initial creation), to share the object
	/// in EDB with the c++ code.
	/// </summary>
	public interface ISubjectInfo
	{
		/// <summary>
		/// A plain EventHandler, so no property name is passed to listeners.
		/// </summary>
		public event EventHandler PropertyChanged;
		//
		// Summary:
		//     The name of the subject being monitored.
		string DisplayName { get; }

		/// <summary>
		/// The first name of the subject being monitored.
		/// </summary>
		string FirstName { get; set; }

		/// <summary>
		/// The middle name of the subject being monitored.
		/// </summary>
		string MiddleName { get; set; }

		/// <summary>
		/// The last name of the subject being monitored.
		/// </summary>
		string LastName { get; set; }

		/// <summary>
		/// Returns the full name of the subject.
		/// </summary>
		string FullName { get; }

		/// <summary>
		/// The patient's ID. If <see cref="IDIsReadOnly"/> is true, a value cannot be assigned and the recording ID is always returned.
		/// </summary>
		string ID { get; set; }

		/// <summary>
		/// The patient's SSN.
		/// </summary>
		string SocialSecurity { get; set; }

		/// <summary>
		/// The patient's date of birth.
		/// </summary>
		DateTime? DateOfBirth { get; set; }

		/// <summary>
		/// Returns the age of the subject at a date, calculated from <see cref="DateOfBirth"/>.
		/// </summary>
		int? GetAgeAt(DateTime? date);

		/// <summary>
		/// Contains the notes about the subject provided by the user.
		/// </summary>
		string Notes { get; set; }

		/// <summary>
		/// The gender of the subject.
		/// </summary>
		GenderType Gender { get; set; }

		/// <summary>
		/// The height of the subject in centimeters.
		/// </summary>
		double Height { get; set; } // In cm

		/// <summary>
		/// The weight of the subject in kilograms.
		/// </summary>
		double Weight { get; set; } // In kg

		/// <summary>
		/// The body-mass-index of the user. Calculated using <see cref="CalculateBMI"/>.
		/// </summary>
		double BMI { get; }

		/// <summary>
		/// The age of the patient during the recording. Will return null if the age at time of recording is not available. 
		/// </summary>
		long? AgeAtTimeOfRecording { get; set; }

		/// <summary>
		/// The address associated with the subject.
		/// </summary>
		string Address { get; set; }

		/// <summary>
		/// The city associated with the subject.
		/// </summary>
		string City { get; set; }

		/// <summary>
		/// The two digit state code of where the subject lives.
		/// </summary>
		string State { get; set; }

		/// <summary>
		/// The Zip code of the subject.
		/// </summary>
		string PostalCode { get; set; }

		/// <summary>
		/// The phone number associated with the subject.
		/// </summary>
		string Phone { get; set; }

		/// <summary>
		/// The email address associated with the subject.
		/// </summary>
		string Email { get; set; }

		/// <summary>
		/// Additional data that was captured from the source that has not been given any field
		/// </summary>
		string Reserved { get; set; }

		/// <summary>
		/// Height and Weight cannot be null. Test these flags to know whether the stored number
		/// counts.
		/// </summary>
		bool IsHeightValid { get; }

		bool IsWeightValid { get; }

		/// <summary>
		/// Settable, so the same object can switch ID between its own value and the recording ID.
		/// </summary>
		bool IDIsReadOnly { get; set; }

		/// <summary>
		/// This guid uniquely identifies this set of subject information. This value
		/// can be used to compare subject info objects (if equal then the information
		/// matches).
		/// <para>
		/// Note that this value will also adapt to any file system requirements as needed. For example,
		/// on a FAT32 file system there is a restriction of 255 characters in the file name, so SubjectGuid
		/// is limited to 200 characters so that there is room for the rest of the filename.
		/// </para>
		/// </summary>
		public string SubjectGuid { get; }

		/// <summary>
		/// lastNameFirst selects the order of the name parts. FullName offers no such choice.
		/// </summary>
		string GetFullName(bool lastNameFirst);

		/// <summary>
		/// Given a space seperated full name, populate the first, last, and middle names accordingly.
		/// </summary>
		void SetFullName(string fullName);

		/// <summary>
		/// Custom fields configured by the user.
		/// </summary>
		ICustomPatientFields CustomFields { get; }

		/// <summary>
		/// Returns a copy of this subject info object.
		/// </summary>
		ISubjectInfo Clone();

		/// <summary>
		/// Gets the BMI for the supplied height and weight
		/// </summary>
		double CalculateBMI(double height, double weight);

		/// <summary>
		/// SaveProperties and LoadProperties use the same IData. Anything written by one should be
		/// read back by the other, or fields are lost on reload.
		/// </summary>
		void SaveProperties(IData data);
		void LoadProperties(IData data);
		/// <summary>
		/// Notes are saved through their own call, apart from SaveProperties.
		/// </summary>
		public void SaveNotes(IData data);
	}
}
