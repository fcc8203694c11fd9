/*
 * Parses a 256-character study header by fixed offsets: patient ID (80 characters) at 8, record ID
 * (80) at 88, start date and time (16) at 168 and header size (8) at 184, ending at 192. The
 * leading eight version characters are skipped, so Version stays zero. Equals compares only
 * patient ID, record ID and start time.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;

namespace QuadeZo.ObtaVo.Models
{
    public class StudyHeader
    {
        protected const int VERSION_SIZE = 8;
        protected const int PATIENT_ID_SIZE = 80;
        protected const int RECORD_ID_SIZE = 80;
        protected const int START_DATE_SIZE = 8;
        protected const int START_TIME_SIZE = 8;
        protected const int HEADER_SIZE_SIZE = 8;
        protected const int STUDY_HEADER_SIZE = 192;

        public const int HEADER_SIZE = 256;

        private int _version;
        private string _patientId;
        private string _recordId;
        private DateTime _startDateTime;
        private int _headerSize;

        public StudyHeader()
        {

        }

        protected StudyHeader(string headerString)
        {
            // ignores signals

            if (headerString.Length != HEADER_SIZE)
            {
                throw new ArgumentException("Header size must be " + HEADER_SIZE + ".");
            }

            int index = VERSION_SIZE;
            this.PatientID = headerString.Substring((index), PATIENT_ID_SIZE);
            index += PATIENT_ID_SIZE;

            this.RecordID = headerString.Substring((index), RECORD_ID_SIZE);
            index += RECORD_ID_SIZE;

            var startDateTimeString = headerString.Substring((index), START_DATE_SIZE + START_TIME_SIZE);
            // The 16 characters must match dd.MM.yy directly followed by HH.mm.ss; a failed parse
            // yields DateTime.MinValue instead of an error.
            this.StartDateTime = DateTime.TryParseExact(startDateTimeString, "dd.MM.yyHH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDateTime) ? startDateTime : DateTime.MinValue;
            index += START_DATE_SIZE + START_TIME_SIZE;

            // Default integer parsing accepts surrounding spaces, so a space-padded value parses;
            // any other non-integer text throws ArgumentException.
            if (!Int32.TryParse(headerString.Substring((index), HEADER_SIZE_SIZE), out int headerSize))
            {
                throw new ArgumentException("Header size could not be parsed.");
            };
            this.HeaderSize = headerSize;
        }

        public int Version { get => _version; protected set => _version = value; }
        public string PatientID { get => _patientId; protected set => _patientId = value; }
        public string RecordID { get => _recordId; protected set => _recordId = value; }
        public DateTime StartDateTime { get => _startDateTime; protected set => _startDateTime = value; }
        public int HeaderSize { get => _headerSize; protected set => _headerSize = value; }

        /// <summary>
        /// A null argument, or a null PatientID or RecordID on this instance as the parameterless
        /// constructor leaves them, makes this throw.
        /// </summary>
        public bool Equals(StudyHeader header)
        {
            return this.PatientID.Equals(header.PatientID) && this.RecordID.Equals(header.RecordID) && this.StartDateTime.Equals(header.StartDateTime);
        }

    }
}
