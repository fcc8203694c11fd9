using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides the interface to a subject information object
    /// </summary>
    public interface ISubjectInfo
    {
        /// <summary>
        /// Triggered when a property of this class has changed value.
        /// </summary>
        event EventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the middle name.
        /// </summary>
        string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        string LastName { get; set; }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Gets or sets the identity of this patient.
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Gets or sets the social security number.
        /// </summary>
        string SocialSecurity { get; set; }

        /// <summary>
        /// Gets or sets the patient's date of birth.
        /// </summary>
        DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the date of recording.
        /// </summary>
        DateTime? DateOfRecording { get; set; }

        /// <summary>
        /// Gets the patient's age in years (calculated from current date and the date of birth).
        /// </summary>
        int? Age { get; }

        /// <summary>
        /// Gets or sets any notes about the patient (only notes).
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        GenderType Gender { get; set; }

        /// <summary>
        /// Gets or sets the species.
        /// </summary>
        SpeciesType Species { get; set; }

        /// <summary>
        /// Gets or sets the height in centimeters (if known, otherwise set to Double.NaN).
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// Gets or sets the weight in kilos (if known, otherwise set to Double.NaN).
        /// </summary>
        double Weight { get; set; }
        
        /// <summary>
        /// Gets the body mass index.
        /// </summary>
        double BMI { get; }

        /// <summary>
        /// Gets or sets the subject's address.
        /// </summary>
        string Address { get; set; }

        /// <summary>
        /// Gets or sets the subject's city.
        /// </summary>
        string City { get; set; }

        /// <summary>
        /// Gets or sets the subject's state.
        /// </summary>
        string State { get; set; }

        /// <summary>
        /// Gets or sets the subject's postal code.
        /// </summary>
        string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the subject's phone.
        /// </summary>
        string Phone { get; set; }

        /// <summary>
        /// Gets or sets the subject's email address.
        /// </summary>
        string Email { get; set; }

        /// <summary>
        /// Gets or sets reserved space.
        /// </summary>
        string Reserved { get; set; }

        /// <summary>Function to indicate the height is properly set.</summary>
        /// <returns>Whether the height is properly set.</returns>
        bool IsHeightValid { get; }

        /// <summary>Function to indicate the weight is properly set.</summary>
        /// <returns>Whether the weight is properly set.</returns>
        bool IsWeightValid { get; }

        /// <summary>
        /// Gets or sets whether the ID-field of the subject can be changed.
        /// </summary>
        bool IDIsReadOnly { get; set; }

        /// <summary>
        /// Returns the subjects GUID
        /// </summary>
        string SubjectGuid { get; }

        /// <summary>
        /// Gets the full name of the subject.
        /// </summary>
        /// <param name="lastNameFirst">true to the return the name as lastname then firstname, otherwise firstname then lastname</param>
        /// <returns></returns>
        string GetFullName(bool lastNameFirst);

        /// <summary>
        /// Sets the full name of the subject.
        /// </summary>
        /// <param name="fullName">The full name of the subject</param>
        void SetFullName(string fullName);


        /// <summary>
        /// Gets the custom fields of the patient file.
        /// </summary>
        ICustomPatientFields CustomFields { get; }


        /// <summary>
        /// Clones all settings in the subject info objecxt to a new instance.
        /// </summary>
        /// <returns></returns>
        ISubjectInfo Clone();

        /// <summary>
        /// Tells which order GetFullName and FullName use by default: last name first, or first
        /// name first.
        /// </summary>
        bool UseLastNameFirst { get; }


        /// <summary>Calculates the patient's BMI (Body Mass Index)</summary>
        /// <remarks>
        /// This value is used when generating reports. BMI is calculated like this:
        /// <para>BMI = kilos / ((centimeters / 100)*(centimeters / 100))</para>
        /// </remarks>
        /// <param name="height"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        double CalculateBMI(double height, double weight);


        /// <summary>
        /// Saves properties to the given data object
        /// </summary>
        void SaveProperties(IData data);


        /// <summary>
        /// Loads properties from the given data object
        /// </summary>
        void LoadProperties(IData data);
    }
}
