/*
 * Models one GDT field line: a three-digit total length, a four-digit field id, the data, then
 * CRLF. ToString produces that line; Parse checks and splits it from a string; Read pulls the next
 * line from a file stream in a given encoding. The static *FromEntry helpers turn an entry's data
 * into string, int, double or date, with fixed fallback values for a missing or unparsable entry.
 * Identifiers holds the field id numbers used by the surrounding code.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

namespace BraneRix.GDTInterface
{
    public class GDTEntry
    {
        private int _id;
        private string _data = string.Empty;

        public GDTEntry() { }
        public GDTEntry(int id, string data)
        {
            _id = id;
            _data = data;
        }

        /// <summary>
        /// Keeps at most maxLength characters of data: "ABCDEFGHIJ" with maxLength 8 is stored as
        /// "ABCDEFGH".
        /// </summary>
        public GDTEntry(int id, string data, int maxLength)
        {
            _id = id;
            _data = data.Substring(0, Math.Min(maxLength, data.Length));
        }

        /// <summary>
        /// Each access builds a new entry with id -1 and null data, unlike the parameterless
        /// constructor, which leaves data empty.
        /// </summary>
        public static GDTEntry Emtpy
        {
            get { return new GDTEntry(-1, null); }
        }

        #region Properties
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion

        /// <summary>
        /// The length covers 3 length digits, 4 id digits and 2 for CRLF, hence 9 plus the data: id
        /// 3101 with "Muster" gives size 15 and the line "0153101Muster\r\n".
        /// </summary>
        public override string ToString()
        {
            int size = 9 + _data.Length;
            StringBuilder sb = new StringBuilder();
            sb.Append(size.ToString("D3"));
            sb.Append(_id.ToString("D4"));
            sb.Append(_data).Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// includeCRLF says whether the trailing CRLF is part of the input; the length prefix
        /// always counts it, so without it the input must be 2 shorter. For "0153101Muster" (13
        /// characters): prefix 15, 15 - 2 = 13 matches, id 3101, and Data is the 6 characters
        /// "Muster". Any mismatch returns null.
        /// </summary>
        public static GDTEntry Parse(string data, bool includeCRLF)
        {
            int minLength = includeCRLF ? 9 : 7;
            if (!string.IsNullOrEmpty(data) && data.Length >= minLength)
            {
                GDTEntry entry = new GDTEntry();
                int pos = 0;
                if (!int.TryParse(data.Substring(0, 3), out pos)) return null;
                if (data.Length != pos - (includeCRLF ? 0 : 2)) return null;
                if (!int.TryParse(data.Substring(3, 4), out pos)) return null;
                entry.ID = pos;
                entry.Data = data.Substring(7, data.Length - minLength);
                // The CRLF check runs last, so an entry with a wrong terminator is dropped even
                // though its fields were already filled.
                if (includeCRLF && data.Substring(data.Length - 2, 2) != "\r\n") return null;
                return entry;
            }
            return null;
        }

        internal static string StringFromEntry(GDTEntry entry)
        {
            if (entry == null) return string.Empty;
            return entry.Data;
        }

        /// <summary>
        /// -1 stands for both a missing entry and unparsable data, so a real value of -1 cannot be
        /// told apart; the double helper below uses -1.0 the same way.
        /// </summary>
        internal static int IntFromEntry(GDTEntry entry)
        {
            if (entry == null) return  -1;
            int intValue;
            if (int.TryParse(entry.Data, out intValue))
                return intValue;
            return -1;
        }

        internal static double DoubleFromEntry(GDTEntry entry)
        {
            if (entry == null) return -1.0;
            double doubleValue;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(entry.Data, out doubleValue))
                return doubleValue;
            return -1.0;
        }

        /// <summary>
        /// The data must be exactly 8 characters in day-month-year order, such as "24121980";
        /// anything else yields null.
        /// </summary>
        internal static DateTime? DateFromEntry(GDTEntry entry)
        {
            if (entry == null || entry.Data.Length != 8) return null;

            DateTime dateValue;
            if (DateTime.TryParseExact(entry.Data, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateValue))
                return dateValue;
            return null;
        }

        /// <summary>
        /// Returns null at end of stream, on a short read and on any exception, such as non-digit
        /// length characters. Here the length prefix is counted in bytes, while ToString counts
        /// characters. For "0153101Muster\r\n": number 15, size 8 bytes read, and the first 6 are
        /// decoded as data.
        /// </summary>
        internal static GDTEntry Read(FileStream stream, Encoding encoding)
        {
            try
            {
                if (stream.Length == stream.Position) return null;

                byte[] data = new byte[100];
                if (stream.Read(data, 0, 3) != 3) return null;
                int number = int.Parse(Encoding.ASCII.GetString(data, 0, 3));
                // The shared buffer holds 100 bytes, so longer lines are refused rather than
                // overrunning it.
                if (number > 100) return null;
                if (stream.Read(data, 0, 4) != 4) return null;
                int id = int.Parse(Encoding.ASCII.GetString(data, 0, 4));
                int size = number - 7;
                if (size < 0) return null;
                if (stream.Read(data, 0, size) != size) return null;
                // size - 2 drops the CRLF; Math.Max keeps the count at zero when a line is shorter
                // than 9 bytes.
                return new GDTEntry(id, encoding.GetString(data, 0, Math.Max(0,size - 2)));
            }
            catch { }
            return null;

        }

        /// <summary>
        /// Numeric field ids for GDT lines; ReadingDate/TestReadingDate share 8432 and
        /// ReadingTime/TestReadingTime share 8439.
        /// </summary>
        internal static class Identifiers
        {
            // Satzart
            internal const int SentenceID = 8000;
            // Satzlänge des gesamten Datensatzes
            internal const int SentenceLength = 8100;
            // ID des Empfängers
            internal const int Receiver_GDT_ID = 8315;
            // ID des Senders
            internal const int Sender_GDT_ID = 8316;
            // Version GD
            internal const int Version_GDT = 9218;
            // Patienten-Nummer
            internal const int PatientNumber = 3000;
            // Prefix Patient
            internal const int PatientPrefix = 3100;
            // Name des Patienten
            internal const int PatientName = 3101;
            // Vorname des Patienten
            internal const int PatientFirstName = 3102;
            // Geburtsdatum des Patienten
            internal const int PatientDoB = 3103;
            // Titel des Patienten
            internal const int PatientTitle = 3104;
            // Versicherten-Nr des Patienten
            internal const int PatientSocialSecurity = 3105;
            // Postleitzahl, Wohnort des Patienten
            internal const int PatientPostalCodeAndCity = 3106;
            // Adresse des Patienten
            internal const int PatientAddress = 3107;
            // Kostenträger des Patienten
            internal const int InsuranceStatus = 3108;
            // Geschlecht des Patienten
            internal const int PatientSex = 3110;
            // Größe des Patienten
            internal const int PatientHeight = 3622;
            // Gewicht des Patienten
            internal const int PatientWeight = 3623;
            // Kommentar zur Untersuchung
            internal const int Comments = 6227;
            // Methode der Untersuchung
            internal const int MethodID = 8402;
            // Datum der Untersuchung
            internal const int StudyDate = 6200;
            // Uhrzeit der Untersuchung
            internal const int StudyTime = 6201;
            // Datum des Befundes
            internal const int ReadingDate = 8432;
            // Zeit des Befundes
            internal const int ReadingTime = 8439;
            // Codepage des Datensatzes
            internal const int CodePage = 9206;
            // Kommentar in Befund/Bericht
            internal const int TestNotes = 8470;
            // Kommentar im Bericht
            internal const int TechnicianComments = 8480;
            // Name des Untersuchers
            internal const int TechnicianName = 8990;
            // Beschreibung des Ergebnisses
            internal const int Results = 6220;

            /// <summary>
            /// Field ids for a referenced file: attribute, format, description and path.
            /// </summary>
            internal const int FileAttribute = 6302;
            internal const int FileFormat = 6303;
            internal const int FileDescription = 6304;
            internal const int FilePath = 6305;

            /// <summary>
            /// Field ids describing a single test result, its unit, reading date and time, and its
            /// threshold range.
            /// </summary>
            internal const int TestID = 8410;
            internal const int TestName = 8411;
            internal const int TestUnit = 8421;
            internal const int TestReadingDate = 8432;
            internal const int TestReadingTime = 8439;
            internal const int TestLowerThreshold = 8461;
            internal const int TestUpperThreshold = 8462;
            internal const int TestResultValue = 8420;

            // Herstellerinformation
            internal const int SoftwareResponsible = 102;
            // Programmname
            internal const int SoftwareName = 103;
            // Programmversion
            internal const int SoftwareVersion = 132;
            // Tabellenzeile ID 1003
            internal const int TableLine = 6228;

            // ID into the GDT files to indicate our type of GDT.
            internal const string GDT_T3_ID = "LORVITOR_T3";
        }

    }
}
