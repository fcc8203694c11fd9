namespace BraneRix.ComponentModel {
	/// <summary>An analysis protocol</summary>
	public class AnalysisProtocolInfo : System.IComparable<AnalysisProtocolInfo> {
		private string _name;

		private string _subjectId;

		private string _recordingId;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="src">Source</param>
		public AnalysisProtocolInfo(AnalysisProtocolInfo src)
			: this(src.Name, src.SubjectID, src.RecordingID) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Protocol name</param>
		/// <param name="subjectId">Subject ID</param>
		/// <param name="recordingId">Recording ID</param>
		public AnalysisProtocolInfo(string name, string subjectId = null, string recordingId = null) {
			// Subject and recording may stay null; Label and CompareTo treat null the same as
			// empty.
			Name = name;
			SubjectID = subjectId;
			RecordingID = recordingId;
		}

		/// <summary>
		/// Convert to string
		/// </summary>
		/// <returns>String value</returns>
		public override string ToString() {
			return Label;
		}

		/// <summary>Protocol Name</summary>
		public string Name {
			get { return _name; }

			set { _name = value; }
		}

		/// <summary>Subject ID</summary>
		public string SubjectID {
			get { return _subjectId; }

			set { _subjectId = value; }
		}

		/// <summary>Recording ID</summary>
		public string RecordingID {
			get { return _recordingId; }

			set { _recordingId = value; }
		}

		/// <summary>Formatted label</summary>
		public string Label {
			get {
				// Example: name "A" with subject "7" and no recording gives "A" plus the subject
				// extension formatted with "7"; a null or empty ID adds nothing.
				string result = Name;

				if (!string.IsNullOrEmpty(SubjectID))
					result += string.Format(ComponentModelStrings.SubjectNameExtension, SubjectID);

				if (!string.IsNullOrEmpty(RecordingID))
					result += string.Format(ComponentModelStrings.RecordingNameExtension, RecordingID);

				return result;
			}
		}

		/// <summary>
		/// Compares to another
		/// </summary>
		/// <param name="other">Object on which to compare</param>
		/// <returns>Result</returns>
		public int CompareTo(AnalysisProtocolInfo other) {
			// Orders by name, then subject, then recording. A null Name here, or a null other,
			// throws NullReferenceException.
			int result = Name.CompareTo(other.Name);

			if (result == 0) {
				// Null is read as empty so that a missing subject sorts before any non-empty
				// subject.
				string subject = (SubjectID == null)? string.Empty : SubjectID;

				string otherSubject = (other.SubjectID == null)? string.Empty : other.SubjectID;

				result = subject.CompareTo(otherSubject);

				if (result == 0) {
					string recording = (RecordingID == null)? string.Empty : RecordingID;

					string otherRecording = (other.RecordingID == null)? string.Empty : other.RecordingID;

					result = recording.CompareTo(otherRecording);
				}
			}

			return result;
		}
	}
}
