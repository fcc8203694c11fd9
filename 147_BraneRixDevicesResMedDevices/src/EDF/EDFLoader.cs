/*
 * Reads the fixed-width ASCII header of an EDF/EDF+ recording from a BinaryReader and turns it
 * into an EDFHeader with one EDFSignalInfo per signal. LoadHeader reads the general fields in file
 * order, then LoadSignalInfos reads the per-signal block, so the reader must sit at the start of
 * the file and each read must consume exactly its field width. ReadString does the byte-level
 * reading and right-trimming for every field, and ParseTime turns the date and time text into a
 * DateTime. Other helpers parse annotation text into Marker objects and decode a birth date and
 * gender from text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BraneRix.ComponentModel;
using System.Text;

namespace BraneRix.Devices.ResMedDevices.EDF
{
    internal class EDFLoader
    {
        #region Markers

        /// <summary>
        /// Onsets and durations in the annotation text are seconds relative to startTime. A marker
        /// whose second element is missing or empty is skipped.
        /// </summary>
        private static List<Marker> ParseMarkerElements(byte[] data, DateTime startTime,
                                                        SignalType location)
        {
            string raw = System.Text.Encoding.UTF8.GetString(data);
            List<Marker> list = new List<Marker>();
            // NUL separates whole annotations, 0x14 separates the parts of one annotation, and
            // 0x15 separates onset from duration inside the first part.
            string[] strings = raw.Split('\x00');
            foreach (string marker in strings)
            {
                string[] elements = marker.Split('\x14');
                DateTime start = DateTime.MinValue;
                DateTime end = startTime;
                if ((elements.Length > 1) && (!String.IsNullOrEmpty(elements[1])))
                {
                    string[] times = elements[0].Split(new char[] { '\x15' },
                                                       StringSplitOptions.RemoveEmptyEntries);

                    if (times.Length > 0 && !String.IsNullOrEmpty(times[0]))
                    {
                        start = startTime.AddSeconds(
                            Utilities.DoubleStringToValue(times[0]));
                        // With no duration the marker gets a 10 ms span so it still passes the end
                        // > start check below. For example, onset 30.5 and duration 2 give a span
                        // from 30.5 s to 32.5 s after startTime.
                        end = start.AddSeconds(0.01);
                        if (times.Length > 1 && !String.IsNullOrEmpty(times[1]))
                        {
                            end = start.AddSeconds(Utilities.DoubleStringToValue(
                                times[1]));
                        }
                    }
                    // A zero or negative duration makes end equal to or earlier than start, so
                    // that marker is dropped.
                    if (end > start)
                    {
                        StringBuilder notes = new StringBuilder();
                        bool found = false;
                        string noteText = string.Empty;
                        MarkerType type = FullTypes.Technician.Note;
                        // A second element longer than 20 characters is treated as free note text:
                        // it and every later element become the note, and the type stays the
                        // technician note type. A shorter second element is parsed as the marker
                        // type, and only the elements after it become the note.
                        if (elements.Length > 1 && elements[1].Length > 20)
                        {
                            for (int i = 1; i < elements.Length; ++i)
                            {
                                notes.AppendLine(elements[i]);
                            }
                            noteText = notes.ToString();
                            found = true;
                        }
                        else if (elements.Length > 1)
                        {
                            for (int i = 2; i < elements.Length; ++i)
                            {
                                notes.AppendLine(elements[i]);
                            }
                            noteText = notes.ToString();
                            type = MarkerType.Parse(elements[1]);
                            found = true;
                        }
                        if (found)
                        {
                            MarkerProperties properties = new MarkerProperties();
                            string popup = noteText.Trim();
                            // The trimmed note is attached under a fixed property key only when it
                            // has text.
                            if (popup != String.Empty)
                            {
                                properties.Add("E5E9A800-06EB-4822-B225-208A8308BD9C",
                                               popup);
                            }
                            Marker m = new Marker(new Period(start, end), type,
                                                  location, properties);
                            list.Add(m);
                        }
                    }
                }
            }
            return list;
        }

        #endregion

        /// <summary>
        /// The general header fields are read in this exact order and these widths:
        /// 8+80+80+8+8+8+44+8+8+4 = 256 bytes. numBytesInHeader is taken from the file and is not
        /// computed here.
        /// </summary>
        public static EDFHeader LoadHeader(BinaryReader reader)
        {
            string version = ReadString(8, reader);
            string patientId = ReadString(80, reader);
            string recordId = ReadString(80, reader);
            string date = ReadString(8, reader);
            string time = ReadString(8, reader);
            DateTime start = ParseTime(date, time);
            // Convert.ToInt32 throws FormatException if the field does not hold an integer.
            int numBytesInHeader = Convert.ToInt32(ReadString(8, reader));
            string reservedString = ReadString(44, reader);
            int numDataRecords = Convert.ToInt32(ReadString(8, reader));
            double durationOfDataRecord =
                Utilities.LocaleIndependentDouble(ReadString(8, reader));
            int numSignals = Convert.ToInt32(ReadString(4, reader));

            EDFSignalInfos signals = LoadSignalInfos(reader, numSignals);
            // A negative record count is replaced by an estimate from the file length, using 2
            // bytes per sample. For example, a 768-byte header, 100 samples per record and a
            // 2768-byte file give 2000 / 200 = 10 records. A 2769-byte file rounds up to 11.
            if (numDataRecords < 0)
            {
                int samplesPerRecord = 0;
                foreach (EDFSignalInfo info in signals)
                {
                    samplesPerRecord += info.NumberOfSamplesInDataRecord;
                }
                long bytesInDataGroup = reader.BaseStream.Length - numBytesInHeader;
                numDataRecords = (int)Math.Ceiling((double)bytesInDataGroup / (samplesPerRecord * 2));
            }
            return new EDFHeader(version, patientId, recordId,
                                 start, reservedString, numBytesInHeader,
                                 numDataRecords, durationOfDataRecord, numSignals,
                                 signals);
        }

        #region Common parsing utilities

        /// <summary>
        /// If the 8-character date or time field is absent, the date defaults to 1 January 1985 and
        /// the time to 01:01:01.
        /// </summary>
        private static DateTime ParseTime(string date, string time)
        {
            int year = 1985;
            int month = 1;
            int day = 1;
            int hour = 1;
            int min = 1;
            int sec = 1;
            if (date.Length == 8)
            {
                string[] dateElements = date.Split('.');
                if (dateElements.Length == 3)
                {
                    // the string is in format dd.mm.yy
                    year = Convert.ToInt32(dateElements[2]);
                    // Two-digit years 85–99 map to 1985–1999 and every other value maps to 20xx,
                    // so 84 becomes 2084 and 00 becomes 2000.
                    if (year >= 85 && year <= 99)
                    {
                        year += 1900;
                    }
                    else
                    {
                        year += 2000;
                    }
                    month = Convert.ToInt32(dateElements[1]);
                    day = Convert.ToInt32(dateElements[0]);
                }
                else
                {
                    // An 8-character field that does not split into three dot-separated parts is
                    // rejected rather than defaulted.
                    throw new ArgumentException("Invalid date format");
                }
            }

            if (time.Length == 8)
            {
                string[] timeElements = time.Split('.');
                if (timeElements.Length == 3)
                {
                    hour = Convert.ToInt32(timeElements[0]);
                    min = Convert.ToInt32(timeElements[1]);
                    sec = Convert.ToInt32(timeElements[2]);
                }
                else
                {
                    throw new ArgumentException("Invalid date format");
                }
            }
            return new DateTime(year, month, day, hour, min, sec);
        }

        /// <summary>
        /// Only trailing spaces (0x20) are trimmed; NUL and other padding bytes are kept. An
        /// all-space field still returns its first byte, a single space, because actualLength stops
        /// at 0. A read that returns no bytes makes GetString's one-byte count exceed the array,
        /// and it throws.
        /// </summary>
        private static string ReadString(int numBytes, BinaryReader reader)
        {
            Encoding encoding = System.Text.Encoding.UTF8;
            byte[] bytes = reader.ReadBytes(numBytes);
            /* right trimming the data */
            int actualLength = 0;
            for (int i = bytes.Length - 1; i >= 0; --i)
            {
                actualLength = i;
                if (bytes[i] != 0x20)
                {
                    break;
                }
            }
            return encoding.GetString(bytes, 0, actualLength + 1);
        }

        #endregion

        #region Private members

        /// <summary>
        /// EDF stores each per-signal field for all signals back to back, so the loops run field by
        /// field, not signal by signal. Each signal accounts for 16+80+8+8+8+8+8+80+8+32 = 256
        /// bytes, and reordering any loop would shift every later field.
        /// </summary>
        private static EDFSignalInfos LoadSignalInfos(BinaryReader reader,
                                                      int numSignals)
        {
            EDFSignalInfos signalInfos = new EDFSignalInfos();

            string[] labels = new string[numSignals];
            string[] transducerTypes = new string[numSignals];
            string[] physicalDimensions = new string[numSignals];
            double[] physicalMinimums = new double[numSignals];
            double[] physicalMaximums = new double[numSignals];
            int[] digitalMinimums = new int[numSignals];
            int[] digitalMaximums = new int[numSignals];
            string[] prefilters = new string[numSignals];
            int[] numSamples = new int[numSignals];
            string[] reservedRegions = new string[numSignals];
            double[] ymins = new double[numSignals];
            double[] yas = new double[numSignals];
            for (int i = 0; i < numSignals; ++i)
            {
                labels[i] = ReadString(16, reader);
            }
            for (int i = 0; i < numSignals; ++i)
            {
                transducerTypes[i] = ReadString(80, reader);
            }
            for (int i = 0; i < numSignals; ++i)
            {
                physicalDimensions[i] = ReadString(8, reader);
            }
            for (int i = 0; i < numSignals; ++i)
            {
                physicalMinimums[i] = Utilities.LocaleIndependentDouble(
                    ReadString(8, reader));
            }
            for (int i = 0; i < numSignals; ++i)
            {
                physicalMaximums[i] = Utilities.LocaleIndependentDouble(
                    ReadString(8, reader));
            }
            for (int i = 0; i < numSignals; ++i)
            {
                // int.Parse throws on a non-integer digital minimum or maximum, and that aborts
                // the whole header load.
                digitalMinimums[i] = int.Parse(ReadString(8, reader));
            }
            for (int i = 0; i < numSignals; ++i)
            {
                digitalMaximums[i] = int.Parse(ReadString(8, reader));
            }
            for (int i = 0; i < numSignals; ++i)
            {
                prefilters[i] = ReadString(80, reader);
            }
            int numTotalSamples = 0;
            for (int i = 0; i < numSignals; ++i)
            {
                string samples = ReadString(8, reader);
                numSamples[i] = 0;
                if (samples != string.Empty)
                {
                    numSamples[i] = int.Parse(samples);
                    numTotalSamples += numSamples[i];
                }
            }
            for (int i = 0; i < numSignals; ++i)
            {
                reservedRegions[i] = ReadString(32, reader);
            }
            // A dimension field of "filtered", compared case-insensitively, means the prefilter
            // text encodes a transform. Its unit replaces the dimension, and its ymin and a are
            // stored. Every other signal gets NaN for both, which EDFSignalInfo.IsTransformed
            // reads as untransformed.
            for (int i = 0; i < numSignals; ++i)
            {
                if (String.Compare(
                        physicalDimensions[i], "filtered", true) == 0)
                {
                    string unit = string.Empty;
                    double ymin = Double.NaN;
                    double a = Double.NaN;
                    // A parse failure is swallowed, so the signal keeps an empty unit and NaN
                    // values instead of stopping the load.
                    try
                    {
                        ParseTransformExpression(prefilters[i], ref unit, ref ymin, ref a);
                    }
                    catch
                    {
                    }
                    physicalDimensions[i] = unit;
                    ymins[i] = ymin;
                    yas[i] = a;
                }
                else
                {
                    ymins[i] = Double.NaN;
                    yas[i] = Double.NaN;
                }
            }
            for (int i = 0; i < numSignals; ++i)
            {
                // Infos are added in header order, so index i matches the signal's position inside
                // each data record.
                EDFSignalInfo info = new EDFSignalInfo(labels[i],
                                                       transducerTypes[i],
                                                       physicalDimensions[i],
                                                       physicalMinimums[i],
                                                       physicalMaximums[i],
                                                       digitalMinimums[i],
                                                       digitalMaximums[i],
                                                       prefilters[i],
                                                       numSamples[i],
                                                       reservedRegions[i],
                                                       ymins[i], yas[i]);
                signalInfos.Add(info);
            }
            return signalInfos;
        }

        /// <summary>
        /// Only a 47-character expression is decoded. Any other length leaves unit, ymin and a
        /// unchanged.
        /// </summary>
        private static void ParseTransformExpression(string expression,
                                                     ref string unit,
                                                     ref double ymin,
                                                     ref double a)
        {
            if (expression.Length != 47)
            {
                return;
            }
            // Both numbers are parsed before any ref argument is assigned. If either parse throws,
            // the caller's unit, ymin and a are all left as they were.
            double parsedYmin = Utilities.LocaleIndependentDouble(
                expression.Substring(25, 8).Trim());
            double parsedA = Utilities.LocaleIndependentDouble(
                expression.Substring(37, 8).Trim());
            // The unit is taken from characters 14–21, ymin from 25–32 and a from 37–44, each
            // trimmed.
            unit = expression.Substring(14, 8).Trim();
            ymin = parsedYmin;
            a = parsedA;
        }

        /// <summary>
        /// Expects day-month-year separated by '-', with a three-letter month. For example,
        /// "05-Mar-1962" gives 5 March 1962. Any text without exactly three parts returns null.
        /// </summary>
        internal static DateTime? GetDateOfBirth(string dob)
        {
            string[] bdparts = dob.Split('-');
            if (bdparts.Length == 3)
            {
                int bday = int.Parse(bdparts[0]);
                int bmonth = GetMonth(bdparts[1]);
                // The year is clamped to 1900–2200, so "1850" becomes 1900.
                int byear =
                    Math.Min(2200, Math.Max(
                        1900, Int32.Parse(bdparts[2])));
                // An unrecognized month gives 0 from GetMonth, and the DateTime constructor throws
                // for it. A non-numeric day or year makes int.Parse throw.
                return new DateTime(byear, bmonth, bday);
            }
            return null;
        }

        private static int GetMonth(string month)
        {
            // Matches English three-letter month abbreviations after lower-casing. Anything else
            // returns 0.
            switch (month.ToLower())
            {
                case "jan":
                    return 1;
                case "feb":
                    return 2;
                case "mar":
                    return 3;
                case "apr":
                    return 4;
                case "may":
                    return 5;
                case "jun":
                    return 6;
                case "jul":
                    return 7;
                case "aug":
                    return 8;
                case "sep":
                    return 9;
                case "oct":
                    return 10;
                case "nov":
                    return 11;
                case "dec":
                    return 12;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// Only "m" or "f", in either case, is recognized. Any other text, including a longer word,
        /// gives Unknown.
        /// </summary>
        internal static GenderType GetGender(string gender)
        {
            if (String.Compare("m", gender, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return GenderType.Male;
            }
            if (String.Compare("f", gender, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return GenderType.Female;
            }
            return GenderType.Unknown;
        }

        #endregion
    }
}
