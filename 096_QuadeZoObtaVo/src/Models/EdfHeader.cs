/*
 * Models an EDF or EDF+ study header: the fixed global part plus one Channel per signal. The
 * default constructor builds an empty version-2 header that grows through AddChannel. The parsing
 * constructor reads the global fields from a header string and creates blank Channel placeholders.
 * Update then fills those placeholders one field at a time, each call carrying one Descriptor type
 * whose entry count must equal NumChannels. ToString writes the same layout back out, whole or one
 * section at a time, and CompareSetup checks whether two headers describe the same recording
 * setup.
 */
using QuadeZo.ObtaVo.Enums;
using QuadeZo.ObtaVo.Interfaces;
using log4net.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace QuadeZo.ObtaVo.Models
{
    /// <summary>
    /// The EDFHeader contains metadata about the session/study/Part 1 header
    /// that is strung together with a collection of Channels describing the
    /// signals captured in the study. 
    /// </summary>
    public partial class EdfHeader : StudyHeader
    {
        private readonly ILogger log;

        /// <summary>
        /// Owned list backing Channels; only AddChannel and the constructors change its membership,
        /// while Update edits the Channel objects it holds.
        /// </summary>
        private readonly List<Channel> channels;

        public EdfHeader()
        {
            // NumChannels is still 0 here, so the list starts empty and AddChannel grows it.
            channels = new List<Channel>(NumChannels);

            Version = 2;
            StartDateTime = DateTime.Now;
            PatientID = string.Empty;
            RecordID = string.Empty;
            // Starts at one HEADER_SIZE, and AddChannel adds one more per channel, so a default
            // header given 3 channels reports 4 × HEADER_SIZE.
            HeaderSize = HEADER_SIZE;
            NumDataRecords = 0;
            // One second per data record unless changed; the parsing constructor falls back to the
            // same value.
            DataRecordDuration = 1.0;
            NumChannels = 0;
        }

        /// <summary>
        /// Reads the version, reserved text, record count, record duration and channel count at
        /// fixed character offsets, so the string must reach at least offset 256 or Substring
        /// throws. Throws NotSupportedException for an unknown version and FormatException for a
        /// channel count below 1.
        /// </summary>
        public EdfHeader(string headerString, ILogger logger = null) : base(headerString)
        {
            log = logger;
            int curIndex = 0;

            // Version 1 needs the whole 8-character field to equal VERSION_1 padded with spaces,
            // while version 2 only needs VERSION_2 to appear somewhere in those 8 characters.
            if (headerString.Substring(curIndex, 8).Equals(VERSION_1.PadRight(8)))
            {
                Version = 1;
            }
            else if (headerString.Substring(curIndex, 8).Contains(VERSION_2))
            {
                Version = 2;
            }
            else
            {
                Version = 0;
                throw new NotSupportedException(INVALID_VERSION);
            }

            // Skips offsets 0–191, which hold version, patient ID, record ID, start date, start
            // time and header size in the 8+80+80+8+8+8 layout that ToString writes; none of them
            // is read here.
            curIndex += 192;

            Reserved1 = headerString.Substring(curIndex, 44);
            curIndex += 44;

            // A field that does not parse leaves 0; surrounding spaces are accepted, so "12      "
            // gives 12.
            int.TryParse(headerString.Substring(curIndex, 8), out int numDataRecords);
            NumDataRecords = numDataRecords;
            curIndex += 8;

            // Parsed with the invariant culture so a "." decimal separator works on any machine;
            // unparsable text falls back to 1.0 second.
            if (double.TryParse(headerString.Substring(curIndex, 8), NumberStyles.Float, CultureInfo.InvariantCulture, out double dataRecordDur))
            {
                DataRecordDuration = dataRecordDur;
            }
            else
            {
                DataRecordDuration = 1.0;
            }
            curIndex += 8;

            int.TryParse(headerString.Substring(curIndex, 4), out int numChannels);
            NumChannels = numChannels;
            // Also reached when the 4-character field does not parse, because the failed parse
            // leaves 0.
            if (NumChannels < 1)
            {
                throw new FormatException(INVALID_CHANNEL_COUNT);
            }

            // Each channel starts as an empty Channel; labels, limits and the other per-channel
            // fields arrive later through Update.
            channels = new List<Channel>(NumChannels);
            for (int i = 0; i < NumChannels; i++)
            {
                channels.Add(new Channel());
            }
        }

        #region Properties

        public string Reserved1 { get; private set; }
        public int NumDataRecords { get; private set; }

        public double DataRecordDuration { get; private set; }
        public int NumChannels { get; private set; }

        /// <summary>
        /// Read-only wrapper: callers cannot add or remove channels through it but can still change
        /// the Channel objects themselves.
        /// </summary>
        public IList<Channel> Channels => channels.AsReadOnly();

        #endregion

        #region Public Methods

        /// <summary>
        /// Lists labels one per line under the heading, e.g. two channels give "[0]: Fp1" and "[1]:
        /// Fp2".
        /// </summary>
        public string AllLabels()
        {
            StringBuilder sb = new StringBuilder("Channel Labels [Index: Label]\r\n");
            for (int i = 0; i < channels.Count; i++)
            {
                sb.Append(string.Format("[{0}]: {1}\r\n", i, channels[i].Label));
            }
            return sb.ToString();
        }

        /// <summary>
        /// This method adds a channel for an EDF study in memory/cache and
        /// will update the channel count and header size properties.
        /// </summary>
        /// <param name="channel">the channel to add</param>
        public void AddChannel(Channel channel)
        {
            // Keeps NumChannels and HeaderSize in step with the list, which ToString writes out
            // and CompareSetup checks.
            channels.Add(channel);
            HeaderSize += HEADER_SIZE;
            NumChannels++;
        }

        /// <summary>
        /// Copies one per-channel field from a descriptor into every channel, choosing the field by
        /// the descriptor's concrete type, so it is called once per field. Returns false and
        /// changes nothing for a null descriptor, an entry count different from NumChannels, or an
        /// unrecognised type.
        /// </summary>
        public bool Update(Descriptor descriptor)
        {
            if (descriptor == null)
            {
                return false;
            }

            // Entries map to channels by position, and this check runs before any channel is
            // touched.
            if (descriptor.Descriptors.Count != NumChannels)
            {
                return false;
            }

            if (descriptor is Labels labels)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    // Removes the trailing padding of the fixed-width field; leading spaces are
                    // kept.
                    channels[i].Label = labels.Descriptors[i].TrimEnd();

                    // True only when the label starts with "Photic", ignoring case: "photic 1" is
                    // photic, "EEG Photic" is not.
                    channels[i].IsPhotic = channels[i].Label.IndexOf("Photic", StringComparison.OrdinalIgnoreCase) == 0;
                }
            }
            else if (descriptor is TransducerTypes types)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    channels[i].TransducerType = types.Descriptors[i];
                }
            }
            else if (descriptor is Dimensions dimensions)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    string dim = dimensions.Descriptors[i];

                    // Matching is exact and case-sensitive after trailing spaces are trimmed;
                    // anything else, including a blank field, becomes UNSPECIFIED.
                    if (dim.TrimEnd().Equals(UV))
                    {
                        channels[i].Dimension = Dimension.MICROVOLTS;
                    }
                    else if (dim.TrimEnd().Equals(mV))
                    {
                        channels[i].Dimension = Dimension.MILLIVOLTS;
                    }
                    else if (dim.TrimEnd().Equals(Pct))
                    {
                        channels[i].Dimension = Dimension.PERCENT;
                    }
                    else
                    {
                        channels[i].Dimension = Dimension.UNSPECIFIED;
                    }
                }
            }
            else if (descriptor is PhyMins phyMins)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    // Parsed with the invariant culture; unparsable text gets a default limit that
                    // depends on Version, and the maximum branch mirrors it with the opposite
                    // sign.
                    if (float.TryParse(phyMins.Descriptors[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float limit))
                    {
                        channels[i].PhysicalMinimum = limit;
                    }
                    else
                    {
                        channels[i].PhysicalMinimum = Version == 1 ? -5000 : -375000;
                    }
                }
            }
            else if (descriptor is PhyMaxs phyMaxs)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    if (float.TryParse(phyMaxs.Descriptors[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float limit))
                    {
                        channels[i].PhysicalMaximum = limit;
                    }
                    else
                    {
                        channels[i].PhysicalMaximum = Version == 1 ? 5000 : 375000;
                    }
                }
            }
            else if (descriptor is DigMins digMins)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    // Digital limits follow the same pattern with integer parsing, and the
                    // fallback again depends on Version.
                    if (int.TryParse(digMins.Descriptors[i], out int limit))
                    {
                        channels[i].DigitalMinimum = limit;
                    }
                    else
                    {
                        channels[i].DigitalMinimum = Version == 1 ? -32768 : -8388608;
                    }
                }
            }
            else if (descriptor is DigMaxs digMaxs)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    if (int.TryParse(digMaxs.Descriptors[i], out int limit))
                    {
                        channels[i].DigitalMaximum = limit;
                    }
                    else
                    {
                        channels[i].DigitalMaximum = Version == 1 ? 32767 : 8388607;
                    }
                }
            }
            else if (descriptor is Prefilters prefilters)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    channels[i].Prefilter = prefilters.Descriptors[i];
                }
            }

            else if (descriptor is SamplesPerDataRecords spdr)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    // A failed parse leaves 0 samples per data record for that channel.
                    int.TryParse(spdr.Descriptors[i], out int sampRate);
                    channels[i].SamplesPerDataRecord = sampRate;
                }
            }

            else if (descriptor is Reserved2s res2)
            {
                for (int i = 0; i < NumChannels; i++)
                {
                    channels[i].Reserved2 = res2.Descriptors[i];
                }
            }
            else
            {
                return false; // unhandled descriptor type encountered
            }


            return true;
        }

        /// <summary>
        /// Composes the Patient Company unique CUIds into a tuple from the information
        /// in the RecordID (not ideal, but...). Returns null if the recordID does not 
        /// contain 2 GUIDs.
        /// </summary>
        public Tuple<Guid, Guid> GetPcStudyIdAndAmpIdFromHeader()
        {
            // Finds GUID-shaped runs of lowercase letters and digits; uppercase GUIDs do not
            // match, and letters past f match the pattern but then fail Guid.TryParse.
            const string pattern = @"[\d|a-z]{8}-[\d|a-z]{4}-[\d|a-z]{4}-[\d|a-z]{4}-[\d|a-z]{12}";
            var mc = Regex.Matches(RecordID, pattern);

            // Exactly two matches are required, the first becoming the study ID and the second the
            // acquirer ID; one, three or more matches give null.
            if (mc.Count == 2 &&
                Guid.TryParse(mc[0].ToString(), out Guid patientCompanyStudyId) &&
                Guid.TryParse(mc[1].ToString(), out Guid acquirerId))
            {
                return new Tuple<Guid, Guid>(patientCompanyStudyId, acquirerId);
            }

            return null;
        }

        /// <summary>
        /// Converts the header data to a string for either writing to a file stream or
        /// for passing to the device. This can print each header section individually
        /// and there are two available formats. Trackit formatting only applies to
        /// prefilters and reserved fields. Labels, transducer types and dimensions
        /// will print the same in both formats
        /// </summary>
        /// <param name="format"> HeaderFormat.Default uses 80 character width strings, Trackit uses 24 char width</param>
        /// <param name="section">enum for which header section to print. Enter All to write the entire thing</param>
        public string ToString(HeaderFormat format, HeaderSection section)
        {
            // Sections are appended in file order. A single section returns only that block, and
            // None returns only the fixed global fields.
            string result = string.Empty;

            if (section == HeaderSection.All || section == HeaderSection.None)
            {
                if (Version == 1)
                {
                    result += VERSION_1.PadRight(8);
                }
                else if (Version == 2)
                {
                    result += VERSION_2;
                }

                // Patient and record IDs take exactly 80 characters each, either padded or cut.
                if (PatientID.Length < 80)
                {
                    result += PatientID.PadRight(80);
                }
                else
                {
                    result += PatientID.Substring(0, 80);
                }
                if (RecordID.Length < 80)
                {
                    result += RecordID.PadRight(80);
                }
                else
                {
                    result += RecordID.Substring(0, 80);
                }

                // An unset DateTime.MinValue writes 16 spaces. Otherwise the date is written as
                // day.month.two-digit-year and the time as hour.minute.second, 8 characters each.
                if (StartDateTime != DateTime.MinValue)
                {
                    result += StartDateTime.ToString("dd.MM.yy").PadRight(8);
                    result += StartDateTime.ToString("HH.mm.ss").PadRight(8);
                }
                else
                {
                    result += string.Empty.PadRight(8);
                    result += string.Empty.PadRight(8);
                }

                // Header size, record count and duration are padded to 8 characters and the
                // channel count to 4, matching the offsets the parsing constructor reads.
                result += HeaderSize.ToString().PadRight(8);

                if (Version == 1)
                {
                    result += string.Empty.PadRight(44);
                }
                else if (Version == 2)
                {
                    // Version 2 marks the 44-character reserved field with EDF_PLUS; version 1
                    // leaves it blank.
                    result += EDF_PLUS.PadRight(44);
                }


                result += NumDataRecords.ToString().PadRight(8);
                result += DataRecordDuration.ToString().PadRight(8);
                result += NumChannels.ToString().PadRight(4);
            }

            // Only the prefilter and Reserved2 widths depend on format: 80 and 32 by default, 24
            // and 16 for Trackit.
            int length = 80;
            int spadLength = 32;
            if (format == HeaderFormat.Trackit)
            {
                length = 24;    // Default format is 80 character, but bipolar Trackit is 24
                spadLength = 16;
            }

            if (section == HeaderSection.All || section == HeaderSection.Label)
            {
                // Each field is written for every channel before the next field starts, so with 3
                // channels the label block is 3 × 16 = 48 characters.
                result = Channels.Aggregate(result, (current, ch) => current + ch.Label.PadRight(16));
            }

            if (section == HeaderSection.All || section == HeaderSection.TransducerType)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.TransducerType.PadRight(80));
            }


            if (section == HeaderSection.All || section == HeaderSection.Dimension)
            {
                foreach (Channel ch in Channels)
                {
                    switch (ch.Dimension)
                    {
                        case Dimension.MICROVOLTS:
                            result += UV.PadRight(8);
                            break;
                        case Dimension.MILLIVOLTS:
                            result += mV.PadRight(8);
                            break;
                        case Dimension.PERCENT:
                            result += Pct.PadRight(8);
                            break;
                        // UNSPECIFIED or any other value writes 8 spaces, which Update reads back
                        // as UNSPECIFIED.
                        default:
                            result += string.Empty.PadRight(8);
                            break;
                    }
                }
            }

            if (section == HeaderSection.All || section == HeaderSection.PhyMin)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.PhysicalMinimum.ToString().PadRight(8));
            }

            if (section == HeaderSection.All || section == HeaderSection.PhyMax)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.PhysicalMaximum.ToString().PadRight(8));
            }

            if (section == HeaderSection.All || section == HeaderSection.DigMin)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.DigitalMinimum.ToString().PadRight(8));
            }
            
            if (section == HeaderSection.All || section == HeaderSection.DigMax)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.DigitalMaximum.ToString().PadRight(8));
            }
            
            if (section == HeaderSection.All || section == HeaderSection.Prefilter)
            {
                // With Trackit and 2 channels this block is 2 × 24 = 48 characters instead of 160.
                result = Channels.Aggregate(result, (current, ch) => current + ch.Prefilter.PadRight(length));
            }

            if (section == HeaderSection.All || section == HeaderSection.SamplesPerSec)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.SamplesPerDataRecord.ToString().PadRight(8));
            }

            if (section == HeaderSection.All || section == HeaderSection.Reserved2)
            {
                result = Channels.Aggregate(result, (current, ch) => current + ch.Reserved2.PadRight(spadLength));
            }

            return result;
        }

        #endregion

        #region Setup comparison and methods

        /// <summary>
        /// Returns true when both headers share version, header size, record duration and channel
        /// count, and when each channel pair shares label, physical limits, dimension, samples per
        /// record and Reserved2. Digital limits, transducer types, prefilters, IDs, start time and
        /// record count are not compared.
        /// </summary>
        public bool CompareSetup(EdfHeader edfHeader)
        {
            if (!Version.Equals(edfHeader.Version))
            {
                return false;
            }

            if (!HeaderSize.Equals(edfHeader.HeaderSize))
            {
                return false;
            }

            if (!DataRecordDuration.Equals(edfHeader.DataRecordDuration))
            {
                return false;
            }

            if (!NumChannels.Equals(edfHeader.NumChannels))
            {
                return false;
            }

            // Checks the list lengths as well as the counters before both headers are indexed by
            // position.
            if (Channels.Count() != edfHeader.Channels?.Count() ||
                edfHeader.Channels.Count != NumChannels)
            {
                return false;
            }

            for (int j = 0; j < NumChannels; j++)
            {
                // Only the other header's label is trimmed, so trailing spaces on this header's
                // label make the match fail.
                if (!string.Equals(Channels[j].Label, edfHeader.Channels[j].Label?.Trim()))
                {
                    return false;
                }

                // Float limits must be exactly equal, so 5000 and 5000.5 differ.
                float limit = Channels[j].PhysicalMaximum;
                if (!limit.Equals(edfHeader.Channels[j].PhysicalMaximum))
                {
                    return false;
                }

                limit = Channels[j].PhysicalMinimum;
                if (!limit.Equals(edfHeader.Channels[j].PhysicalMinimum))
                {
                    return false;
                }

                if (!Channels[j].Dimension.Equals(edfHeader.Channels[j].Dimension))
                {
                    return false;
                }

                if (!Channels[j].SamplesPerDataRecord.Equals(edfHeader.Channels[j].SamplesPerDataRecord))
                {
                    return false;
                }

                // Reserved2 is trimmed on both sides, and two null values count as equal.
                if (!string.Equals(Channels[j].Reserved2?.Trim(), edfHeader.Channels[j].Reserved2?.Trim()))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
    }
}
