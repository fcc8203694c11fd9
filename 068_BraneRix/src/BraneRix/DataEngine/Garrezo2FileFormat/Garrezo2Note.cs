/*
 * Holds one row of the notes table and turns it into a technician note marker that is placed at
 * the note time. Its text gathers the user name, the creation text and the note body.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{

    /// <summary>
    /// Represents a note.
    /// </summary>
    public class Garrezo2Note
    {

        #region Properties

        public Int64 NoteId { get; set; }

        public Int64 SubjectChannelId { get; set; }

        public Int64 IsNewNote { get; set; }

        public Int64 IsChangeNote { get; set; }

        public String NoteText { get; set; }

        public String UserName { get; set; }

        public DateTime NoteTime { get; set; }

        public String CreatedTime { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Transforms the note into a <see cref="Marker"/>.
        /// </summary>
        /// <param name="signalType">The type of the signal.</param>
        internal Marker CreateMarker(SignalType signalType)
        {
            // The three parts are joined with the platform newline; a null part formats as empty
            // text, leaving for example "User: " alone on its line.
            string text = String.Format(@"User: {0}" + Environment.NewLine + @"Created: {1}" + Environment.NewLine + @"Note: {2}", UserName, CreatedTime, NoteText);
            // The period lasts one second from NoteTime, for example 10:00:00 to 10:00:01, and the
            // text is stored under the legacy notes key.
            return new Marker(new Period(NoteTime, NoteTime.AddSeconds(1.0)), FullTypes.Technician.Note, signalType, new MarkerProperties(new[] { new MarkerProperty(MarkerProperties.LegacyNotesKey, text) }));
        }
        #endregion Methods
    }
}
