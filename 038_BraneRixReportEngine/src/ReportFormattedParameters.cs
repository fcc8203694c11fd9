/*
 * Registers a "SubjectNotes" recording parameter whose value is the subject's notes, flattened to
 * one line of plain text when the notes start with an RTF header.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using System.Windows.Forms;

namespace BraneRix.ReportEngine
{
	public class ReportFormattedParameters
	{
		public static void Register(IParameters parameters)
		{
			IParameters target = parameters;
			RecordingParameter p = new RecordingParameter((IRecording recording) =>
			{
				string notes = recording.Info.SubjectInfo.Notes;
				if (!string.IsNullOrEmpty(notes))
				{
					if (notes.StartsWith("{\\rtf"))
					{
						// A RichTextBox parses the RTF into plain text, and each line break
						// becomes a comma, so lines "a" and "b" yield "a,b". Plain-text notes are
						// returned unchanged.
						using (RichTextBox box = new RichTextBox
						{
							Rtf = notes
						})
						{
							notes = box.Text.Replace("\r\n", ",").Replace("\n", ",");
						}
					}
				}
				return notes;
			})
			{
				Definition = "SubjectNotes",
				Label = Strings.PatientNotes,
				Description = Strings.PatientNotes,
				Category = Strings.PatientInformationLabel
			};
			target.Add(p);
		}
	}
}
