/*
 * Reads an EDF file's fixed-width ASCII header and its annotation records. LoadHeader consumes the
 * 256-byte main header, then LoadEDFSignalInfo reads the per-signal block. The BinaryReader must
 * sit at the start of the file, because every field is read strictly in sequence. LoadMarkers then
 * uses the resulting header with a session reader to turn each data record of a chosen signal into
 * Marker objects. ParseBirthDate and ParseGender turn patient-field text into typed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.EDFFileFormat
{
    /// <summary>
    /// //Wrapper class of Reader object to open and return data from an EDFF formatted file.
    /// </summary>
    public class EDFLoader 
    {
        #region methods

        #region public

        /// <summary>
        /// Walks every data record of one signal, fetching that signal's bytes for each record and
        /// parsing them as annotation text. The offset is counted in samples and grows by the
        /// per-record sample count: with 60 samples per record, records start at 0, 60, 120 and so
        /// on. Every marker is timed from the header's start time, and the results of all records
        /// are concatenated in record order.
        /// </summary>
        public static List<Marker> LoadMarkers(EDFHeader header, EDFSessionReader reader, int signalIndex, string location)
        {
            List<Marker> markers = new List<Marker>();

            int samples = header.Signals[signalIndex].NumberOfSamplesInDataRecord;
            int records = header.NumDataRecords;

            long offset = 0;

            for (int i = 0; i < records; ++i)
            {
                byte[] raw = reader.GetRawData(signalIndex, offset, samples);
                markers.AddRange(LoadMarker(raw, header.StartTime, SignalType.Parse(location)));
                offset += samples;
            }
            return markers;
        }

        /// <summary>
        /// Decodes one record's bytes as UTF-8, splits them into annotation lists, and turns each
        /// into at most one Marker.
        /// </summary>
        private static List<Marker> LoadMarker(byte[] raw, DateTime recordMarked, SignalType location)
        {
            string text = System.Text.Encoding.UTF8.GetString(raw);
            string[] EDFFLines = text.Split(EDFConstants.TalSeperator);
            List<Marker> markers = new List<Marker>();
            foreach (string s in EDFFLines)
            {
                // Padding or consecutive separators leave empty pieces, which carry no annotation.
                if (String.IsNullOrEmpty(s)) continue;
                string[] parts = s.Split(EDFConstants.ElementSeperator);

                DateTime onset = DateTime.MinValue;
                DateTime offset = recordMarked;
                // A piece needs a time part and at least one more element, or it yields nothing.
                if (parts.Length > 1 && !String.IsNullOrEmpty(parts[0]))
                {
                    // The time part holds an onset and, optionally, a duration. With onset "12.5"
                    // and duration "3", the marker spans start+12.5 s to start+15.5 s.
                    string[] times = parts[0].Split(new[] { EDFConstants.DurationSeperator }, StringSplitOptions.RemoveEmptyEntries);
                    if (times.Length > 0 && !String.IsNullOrEmpty(times[0]))
                    {
                        onset = recordMarked.AddSeconds(DoubleUtils.DoubleStringToValue(times[0]));
                        // Without a duration, a marker still gets a 10 ms span so that it passes
                        // the offset > onset check below.
                        offset = onset.AddSeconds(.01);

                        if (times.Length > 1 && !String.IsNullOrEmpty(times[1]))
                        {
                            offset = onset.AddSeconds(DoubleUtils.DoubleStringToValue(times[1]));
                        }
                    }
                    // A zero or negative duration leaves offset at or before onset, and that piece
                    // is dropped.
                    if (offset > onset)
                    {
                        StringBuilder sb = new StringBuilder();

                        bool ret = false;
                        string note = String.Empty;
                        MarkerType markerType = FullTypes.Technician.Note;
                        // A first text element longer than 20 characters is treated as free text:
                        // it and all later elements become the note, with the default
                        // technician-note type.
                        if ((parts.Length > 1) && (parts[1].Length > 20))
                        {
                            for (int i = 1; i < parts.Length; i++)
                            {
                                sb.AppendLine(parts[i]);
                            }
                            note = sb.ToString();
                            ret = true;
                        }
                        else if (parts.Length > 1)
                        {
                            // Otherwise the first text element names the marker type, and only the
                            // elements after it form the note.
                            for (int i = 2; i < parts.Length; i++)
                            {
                                sb.AppendLine(parts[i]);
                            }
                            note = sb.ToString();
                            markerType = MarkerType.Parse(parts[1]);
                            ret = true;
                        }

                        // A marker is added only when a type was set and its string form is not
                        // empty.
                        if (ret && !String.IsNullOrEmpty(markerType.ToString()))
                        {
                            MarkerProperties mp = new MarkerProperties();
                            // AppendLine puts a newline after every element, so Trim removes the
                            // trailing one along with any padding.
                            mp.Add(MarkerProperty.CreateNotes(note.Trim()));
                            Marker m = new Marker(new Period(onset, offset), markerType, location, mp);
                            markers.Add(m);
                        }
                    }
                }
            }
            return markers;
        }

        /// <summary>
        /// Reads the main header fields in their on-disk order and widths, which add up to 256
        /// bytes, then reads the signal block. Numeric fields go through Convert or the
        /// locale-independent parser, so malformed text throws.
        /// </summary>
        public static EDFHeader LoadHeader(BinaryReader reader)
        {
            string sVER = LoadString(8, reader);
            string sPID = LoadString(80, reader);
            string sRID = LoadString(80, reader);
            string sSTA = LoadString(8, reader);
            string sSTI = LoadString(8, reader);
            DateTime dRAN = LoadDate(sSTA, sSTI);
            int iHDL = Convert.ToInt32(LoadString(8, reader));
            string sREF = LoadString(44, reader);
            int iNDR = Convert.ToInt32(LoadString(8, reader));
            double dDDR = DoubleUtils.LocaleIndependentDouble(LoadString(8, reader));
            int iNOS = Convert.ToInt32(LoadString(4, reader));
            EDFSignalInfos dXSI = LoadEDFSignalInfo(reader, iNOS);

            // Some sources don't fill in the Number of Datarecord entry, thus we need to find it manually...
            if (iNDR < 0)
            {
                int samplesTotal = 0;
                foreach (EDFSignalInfo signal in dXSI)
                {
                    samplesTotal += signal.NumberOfSamplesInDataRecord;
                }
                // A negative record count is estimated from the file size, taking 2 bytes per
                // sample. Header 256, file 10256 and 2500 samples per record give 10000 / 5000 = 2
                // records. Ceiling counts a partial trailing record as a whole one.
                iNDR = (int)Math.Ceiling((double)(reader.BaseStream.Length - iHDL) / (samplesTotal * 2));
            }

            return new EDFHeader(sVER, sPID, sRID, dRAN, sREF, iHDL, iNDR, dDDR, iNOS, dXSI);
        }

        /// <summary>
        /// Builds the start timestamp from "dd.mm.yy" and "hh.mm.ss" text. A field that is not
        /// exactly 8 characters long keeps its default values. A field of the right length that
        /// does not split into three dot-separated parts throws.
        /// </summary>
        private static DateTime LoadDate(string da, string ti)
        {
            // Goddamn bullshit: by the standard: "If the starttime of the recording is not known, fill in in the field "startdate" with 01.01.85 and in the field "starttime" 0.00.00".
            // So we can't determine "no valid datetime", all we can do is fallback to...  ugh.
            int year = 1985; 
            int month = 1;
            int day = 1;
            if (da.Length == 8)
            {
                string[] parts = da.Split('.');
                if (parts.Length == 3)
                {
                    year = Convert.ToInt32(parts[2]);
                    // Two-digit years 85–99 map to 1985–1999, and any other value is added to
                    // 2000, so "07" becomes 2007.
                    if (year >= 85 && year <= 99)
                    {
                        year += 1900;
                    }
                    else
                    {
                        year += 2000;
                    }
                    month = Convert.ToInt32(parts[1]);
                    day = Convert.ToInt32(parts[0]);
                }
                else
                {
                    throw new ArgumentException(BraneRixConstants.Lbl06012_InvalidEDFFDate);
                }
            }

            int hour = 1;
            int minute = 1;
            int second = 1;

            if (ti.Length == 8)
            {
                string[] parts = ti.Split('.');
                if (parts.Length == 3)
                {
                    hour = Convert.ToInt32(parts[0]);
                    minute = Convert.ToInt32(parts[1]);
                    second = Convert.ToInt32(parts[2]);
                }
                else
                {
                    throw new ArgumentException(BraneRixConstants.Lbl06012_InvalidEDFFDate);
                }
            }

            // Out-of-range components, such as month 13, make the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Reads exactly the field width and drops trailing spaces. A field of all spaces gives an
        /// empty string. Near the end of the stream, ReadBytes can return fewer bytes than asked
        /// for.
        /// </summary>
        private static string LoadString(int length, BinaryReader reader)
        {
            Encoding e = System.Text.Encoding.UTF8;
            byte[] raw = reader.ReadBytes(length);

            int end = -1;
            for (int i = raw.Length - 1; i >= 0; i--)
            {
                if (raw[i] != ' ')
                {
                    end = i;
                    break;
                }
            }

            return e.GetString(raw, 0, end + 1);
        }

        /// <summary>
        /// The signal block stores each field for all signals before the next field, so each field
        /// is read in its own loop, in this fixed order of widths. Reordering the loops would
        /// misalign every later field.
        /// </summary>
        private static EDFSignalInfos LoadEDFSignalInfo(BinaryReader reader, int nos)
        {
            EDFSignalInfos dXSI = new EDFSignalInfos();
            string[] l = new string[nos];
            string[] p = new string[nos];
            string[] t = new string[nos];
            double[] k = new double[nos];
            double[] c = new double[nos];
            int[] b = new int[nos];
            int[] e = new int[nos];
            string[] a = new string[nos];
            int[] f = new int[nos];
            string[] d = new string[nos];

            double[] offsets = new double[nos];
            double[] durations = new double[nos];

            int i = 0;
            int nosTal = 0;

            for (i = 0; i < nos; ++i)
            {
                l[i] = LoadString(16, reader);
            }

            for (i = 0; i < nos; ++i)
            {
                p[i] = LoadString(80, reader);
            }

            for (i = 0; i < nos; ++i)
            {
                t[i] = LoadString(8, reader);
            }

            for (i = 0; i < nos; ++i)
            {
                k[i] = DoubleUtils.LocaleIndependentDouble(LoadString(8, reader));
            }

            for (i = 0; i < nos; ++i)
            {
                c[i] = DoubleUtils.LocaleIndependentDouble(LoadString(8, reader));
            }

            for (i = 0; i < nos; ++i)
            {
                // Int32.Parse throws on blank or non-integer digital limits.
                b[i] = Int32.Parse(LoadString(8, reader));
            }

            for (i = 0; i < nos; ++i)
            {
                e[i] = Int32.Parse(LoadString(8, reader));
            }

            for (i = 0; i < nos; ++i)
            {
                a[i] = LoadString(80, reader);
            }

            for (i = 0; i < nos; ++i)
            {
                string import = LoadString(8, reader);
                f[i] = 0;
                // A blank samples-per-record field is kept as 0 rather than parsed.
                if (import != string.Empty)
                {
                    f[i] = (int)DoubleUtils.LocaleIndependentDouble(import);
                    nosTal += f[i];
                }
            }

            for (i = 0; i < nos; ++i)
            {
                d[i] = LoadString(32, reader);
            }

            for (i = 0; i < nos; ++i)
            {
                // For signals whose third field matches the annotation label, that field is
                // replaced with the type taken from the 80-character text field, and the offset
                // and duration come from the same text. All other signals get NaN for both.
                if (String.Compare(t[i], BraneRixConstants.Lbl06040_AnnotationLabel, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string annotationType = string.Empty;
                    double offset = double.NaN;
                    double duration = double.NaN;
                    try
                    {
                        Parse(a[i], out annotationType, out offset, out duration);
                    }
                    catch
                    { }
                    t[i] = annotationType;
                    offsets[i] = offset;
                    durations[i] = duration;
                }
                else
                {
                    offsets[i] = double.NaN;
                    durations[i] = double.NaN;
                }
            }

            for (i = 0; i < nos; ++i)
            {
                EDFSignalInfo InfoV = new EDFSignalInfo(l[i], p[i], t[i], k[i], c[i], b[i], e[i], a[i], f[i], d[i], offsets[i], durations[i]);
                dXSI.Add(InfoV);
            }

            return dXSI;
        }

        /// <summary>
        /// Accepts only a 47-character string. The type is read from characters 14–21, the offset
        /// from 25–32 and the duration from 37–44, each trimmed. Any other length gives an empty
        /// type and NaN values.
        /// </summary>
        private static void Parse(string instructions, out string annotationType, out double offset, out double duration)
        {
            if (instructions.Length != 47)
            {
                annotationType = String.Empty;
                offset = double.NaN;
                duration = double.NaN;
                return;
            }

            double offnum = DoubleUtils.LocaleIndependentDouble(instructions.Substring(25, 8).Trim());
            double durnum = DoubleUtils.LocaleIndependentDouble(instructions.Substring(37, 8).Trim());

            annotationType = instructions.Substring(14, 8).Trim();
            offset = offnum;
            duration = durnum;
        }

        //!Constructs date by its string components.
        /*!
        Parameters:
        \li StringReference to be parsed.
        */
        internal static DateTime? ParseBirthDate(String birthDate)
        {
            //: :    [0]This patient's [Birthdate as dd-MMM-YYYY.]
            string[] parts = birthDate.Split('-');
            if (parts.Length == 3)
            {
                // Expects "day-month-year" with a month name. Int32.Parse throws on a non-numeric
                // day or year.
                int d = Int32.Parse(parts[0]);
                int m = LoadMonth(parts[1]);
                // The year is clamped into 1900–2200: "1850" becomes 1900 and "2500" becomes 2200.
                int y = Math.Min(2200, Math.Max(1900, Int32.Parse(parts[2])));
                return new DateTime(y, m, d);
            }
            return null;
        }

        private static int LoadMonth(string s)
        {
            // Matching is on the lower-cased input, so the labels are compared in lower case. An
            // unrecognised name returns 0, which the DateTime constructor in ParseBirthDate
            // rejects.
            switch (s.ToLower())
            {
                case BraneRixConstants.Lbl06033_January:
                    return 1;
                case BraneRixConstants.Lbl06034_February:
                    return 2;
                case BraneRixConstants.Lbl06035_March:
                    return 3;
                case BraneRixConstants.Lbl06036_April:
                    return 4;
                case BraneRixConstants.Lbl06037_May:
                    return 5;
                case BraneRixConstants.Lbl06038_June:
                    return 6;
                case BraneRixConstants.Lbl06039_July:
                    return 7;
                case BraneRixConstants.Lbl06040_August:
                    return 8;
                case BraneRixConstants.Lbl06041_September:
                    return 9;
                case BraneRixConstants.Lbl06042_October:
                    return 10;
                case BraneRixConstants.Lbl06043_November:
                    return 11;
                case BraneRixConstants.Lbl06044_December:
                    return 12;
            }
            return 0;
        }

        //!Constructs a Gender object from the string representation of gender found in the EDF file.
        /*!
        Parameters:
        \li StringReference to be parsed.
        */
        internal static GenderType ParseGender(string sex)
        {
            // The comparison uses the current culture and ignores case. Anything that matches
            // neither label, null included, returns Unknown.
            if (String.Compare(BraneRixConstants.Lbl06045_Male, sex, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return GenderType.Male;
            }
            if (String.Compare(BraneRixConstants.Lbl06046_Female, sex, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return GenderType.Female;
            }
            return GenderType.Unknown;
        }

        #endregion

        #endregion
    }

}
