namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// This specifies the category of notes that a note descriptor belongs to.
	/// </summary>
	public enum RecordingNoteCategory
	{
		/// <summary>
		/// Unknown is 0 and has no EnumDescription, so unlike the other categories it has no
		/// display text key.
		/// </summary>
		Unknown,

		/// <summary>
		/// Notes about the patient belong this this category.
		/// </summary>
		[EnumDescription("PATIENT_NOTE_CATEGORY", typeof(NsrStrings))]
		Patient,

		/// <summary>
		/// Notes about the technician belong to this category.
		/// </summary>
		[EnumDescription("TECHNICIAN_NOTE_CATEGORY", typeof(NsrStrings))]
		Technician,

		/// <summary>
		/// Notes about the interpretation belong to this category.
		/// </summary>
		[EnumDescription("INTERINTERPRETATION_NOTE_CATEGORY", typeof(NsrStrings))]
		Interpretation

	}
}
