/*
 * Static helpers for recordings, signals and files. It lists directory files by regex, keeps a
 * five-minute directory cache, converts Unix times, and opens read-only binary readers. It copies
 * signal and marker aliases and signal time offsets between a recording and flat entries. It picks
 * signals from a workspace by named group and then by a list of types, and also ranks markers,
 * checks time-zone dependency, reads impedance and turns device events into recording periods. The
 * only shared state is the static directory cache, guarded by a lock on the map itself.
 * ApplyAliasing and ApplyOffsets write back onto a recording what AliasesFromRecording and
 * OffsetsFromRecording read out of one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO.IsolatedStorage;
using System.Linq;

using BraneRix.Statistics;
using IPath = System.IO.Path;


namespace BraneRix.ComponentModel
{
    #region Helper Classes

    /// <summary>
    /// All members are static, so every caller shares the single directory cache below.
    /// </summary>
    public class SignalUtility
    {
        #region File Tools


        /// <summary>
        /// Keyed by lower-cased directory path and shared by all threads; the map itself serves as
        /// the lock object for every read and write of it.
        /// </summary>
        private static Dictionary<string, FileCacheEntry> _fileCacheMap = new Dictionary<string, FileCacheEntry>();
        /// <summary>
        /// One directory listing, stamped with the local time it was taken so GetCachedFiles can
        /// judge its age.
        /// </summary>
        private class FileCacheEntry
        {
            public string[] Files { get; set; }
            public DateTime TimeStamp { get; set; }
        }

        /// <summary>
        /// Empties the cache under the same lock GetCachedFiles uses, so the next lookup for any
        /// path lists the directory again.
        /// </summary>
        public static void ResetFileCache()
        {
            lock (_fileCacheMap)
            {
                _fileCacheMap.Clear();
            }
        }

        /// <summary>
        /// Works in two passes. Every marker key of every scoring gets an Event alias from the
        /// category named "Composite". Every signal gets a Signal alias from the category named
        /// after that signal. Nothing happens when either argument is null.
        /// </summary>
        public static void ApplyAliasing(IAliasingManager manager, IRecording recording)
        {
            if (manager != null && recording != null)
            {
                // Without a "Composite" category the marker pass is skipped entirely, but the
                // signal pass below still runs.
                IAliasingCategory aliasCategory = manager.Find("Composite");

                if (aliasCategory != null)
                {
                    // All scorings are visited here, while AliasesFromRecording reads back only
                    // MarkerList scorings.
                    foreach (ScoringKey sk in recording.Scorings.Keys)
                    {
                        IMarkerQuery query = recording.Scorings.Queries.Open(sk);
                        foreach (MarkerKey mk in query.MarkerKeys)
                        {
                            // The result of Find is assigned unconditionally, replacing any alias
                            // the marker key already had.
                            Alias markerAlias = aliasCategory.Find(mk.Type.ToString(), AliasTypes.Event);
                            mk.MarkerAlias = markerAlias;
                        }
                    }
                }

                // Apply Signal Aliasing
                foreach (ISignal signal in recording.Signals)
                {
                    // The same variable is reused, now holding the category whose name equals the
                    // signal's name.
                    aliasCategory = manager.Find(signal.Name);

                    // A signal with no category of its own keeps whatever alias it had before.
                    if (aliasCategory != null)
                    {
                        signal.Alias = aliasCategory.Find(signal.Type.ToString(), AliasTypes.Signal);
                    }
                }
            }
        }

        #region General Unix time conversion

        /// <summary>
        /// searchPattern is a regular expression matched case-insensitively against the bare file
        /// name, not a wildcard, and it is not anchored: "edf" matches both "night.EDF" and
        /// "edfdata.txt". Only the top level of path is listed. Any exception, such as a missing
        /// directory or an invalid pattern, yields an empty array.
        /// </summary>
        public static string[] FindFiles(string path, string searchPattern)
        {
            try
            {
                string[] files = System.IO.Directory.GetFiles(path);

                List<string> list = new List<string>();

                foreach (string file in files)
                {
                    string p = System.IO.Path.GetFileName(file);
                    Match m = System.Text.RegularExpressions.Regex.Match(p, searchPattern, RegexOptions.IgnoreCase);

                    if (m.Success)
                    {
                        list.Add(file);
                    }
                }

                string[] resultList = new string[list.Count];
                list.CopyTo(resultList, 0);
                return resultList;
            }
            catch
            {
            }

            return new string[] { };
        }

        /// <summary>
        /// Returns the listing for path, reusing one taken less than five minutes ago. Callers
        /// receive the very array held in the cache, so changing its elements changes what later
        /// callers see.
        /// </summary>
        private static string[] GetCachedFiles(string path)
        {
            FileCacheEntry cachedFiles = new FileCacheEntry();

            // The lower-cased path is both the cache key and the path handed to Directory.GetFiles
            // below.
            path = path.ToLower();

            lock (_fileCacheMap)
            {
                if (_fileCacheMap.ContainsKey(path))
                {
                    // Age is measured against local time: a listing cached at 10:00:00 is reused
                    // at 10:04:59, and at 10:05:00 the directory is read again.
                    TimeSpan span = DateTime.Now - _fileCacheMap[path].TimeStamp;
                    if (span.TotalMinutes < 5)
                    {
                        return _fileCacheMap[path].Files;
                    }
                    else
                    {
                        // The stale entry must go before the Add below, which throws on a key that
                        // is already present.
                        _fileCacheMap.Remove(path);
                    }
                }

                // The directory is read while the lock is held, so other threads wait for it; an
                // exception here leaves the map unchanged and propagates to the caller.
                cachedFiles.Files = Directory.GetFiles(path);
                cachedFiles.TimeStamp = DateTime.Now;
                _fileCacheMap.Add(path, cachedFiles);
            }

            return cachedFiles.Files;
        }

        /// <summary>
        /// Turns Unix seconds into a calendar time. It scales seconds to 100 ns units and adds
        /// 116444736000000000, the span between the FILETIME epoch of 1601-01-01 and 1970-01-01.
        /// Time 0 gives 1970-01-01 00:00 and 86400 gives 1970-01-02 00:00. The result keeps the UTC
        /// clock value but is marked Unspecified.
        /// </summary>
        public static DateTime Time_T2DateTime(UInt32 time_t)
        {
            Int64 a = (Int64)(10000000L * (Int64)time_t + 116444736000000000L);
            return new DateTime(DateTime.FromFileTimeUtc(a).Ticks, DateTimeKind.Unspecified);
        }

        #endregion

        #endregion

        /// <summary>
        /// Public entry point for a reader opened with the random-access hint.
        /// </summary>
        public static BinaryReader GetFileReader(string file)
        {
            return GetRawFileReader(file);
        }

        /// <summary>
        /// Opens the file read-only, letting other readers share it, with a 4096-byte buffer. Any
        /// failure, such as a missing or locked file, returns null, so callers must test the
        /// result. Disposing the returned BinaryReader also closes the stream it wraps.
        /// </summary>
        private static BinaryReader GetRawFileReader(string file)
        {
            try
            {
                Stream fileStream =
                    new ThreadSafeFileStream(
                    file,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.Read,
                    4096,
                    System.IO.FileOptions.RandomAccess);
                return new BinaryReader(fileStream);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Same as GetRawFileReader except for the sequential-scan hint. Assigning to FileStream
        /// requires ThreadSafeFileStream to derive from it.
        /// </summary>
        public static BinaryReader GetThreadSafeFileReader(string fileName)
        {
            try
            {
                FileStream fs = new ThreadSafeFileStream(
                   fileName,
                   FileMode.Open,
                   FileAccess.Read,
                   FileShare.Read,
                   4096,
                   FileOptions.SequentialScan);
                return new BinaryReader(fs);
            }
            catch
            {
            }

            return null;
        }


        /// <summary>
        /// Creates an array of aliases from a recording
        /// </summary>
        /// <param name="recording">Recording to create aliases for</param>
        /// <returns>Array of usable aliases or an empty array if no signals are present</returns>
        public static Alias[] AliasesFromRecording(IRecording recording)
        {
            List<Alias> aliases = new List<Alias>();

            if (recording == null || recording.Signals == null)
            {
                // A null recording or signal list yields an empty array, never null.
                return aliases.ToArray();
            }

            foreach (ISignal signal in recording.Signals)
            {
                // Signals with no alias are skipped, and an alias shared by several signals is
                // added once for each of them.
                if (signal.Alias != null)
                {
                    aliases.Add(signal.Alias);
                }
            }

            // Only MarkerList scorings contribute marker aliases.
            foreach (ScoringKey key in recording.Scorings.Keys)
            {
                if (key.Type == ScoringType.MarkerList)
                {
                    IMarkerQuery query = recording.Scorings.Queries.Open(key);

                    foreach (MarkerKey mk in query.MarkerKeys)
                    {
                        if (mk.MarkerAlias != null)
                        {
                            aliases.Add(mk.MarkerAlias);
                        }
                    }
                }
            }

            return aliases.ToArray();
        }

        /// <summary>
        /// Produces one entry per signal whose time offset is non-zero. The label and type string
        /// identify the signal later in ApplyOffsets. The offset is stored in 100 ns ticks, so 1.5
        /// s becomes 15000000.
        /// </summary>
        public static OffsetEntry[] OffsetsFromRecording(IRecording recording)
        {
            List<OffsetEntry> offsets = new List<OffsetEntry>();

            if (recording == null || recording.Signals == null)
            {
                return offsets.ToArray();
            }

            foreach (ISignal signal in recording.Signals)
            {
                if (signal.TimeOffset != TimeSpan.Zero)
                {
                    OffsetEntry entry = new OffsetEntry();
                    entry.SignalLabel = signal.Label;
                    entry.SignalType = signal.Type.ToString();
                    entry.Offset = signal.TimeOffset.Ticks;

                    offsets.Add(entry);
                }
            }

            return offsets.ToArray();
        }

        /// <summary>
        /// Reverses OffsetsFromRecording using recording.Info.Offsets. For each entry, the first
        /// signal whose type matches and whose label is equal ignoring case (current culture) gets
        /// the offset. Signals named in no entry keep their current offset.
        /// </summary>
        public static void ApplyOffsets(IRecording recording)
        {
            if (recording != null)
            {
                foreach (OffsetEntry entry in recording.Info.Offsets)
                {
                    SignalType type = SignalType.Parse(entry.SignalType);

                    foreach (ISignal signal in recording.Signals)
                    {
                        if (signal.Type.IsMatch(type) && String.Compare(signal.Label, entry.SignalLabel, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            signal.TimeOffset = new TimeSpan(entry.Offset);
                            // The break limits each entry to one signal, even when several share
                            // the same label and type.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zero counts as a real channel ("0"); any negative number, such as -1, shows the
        /// localized not-available text.
        /// </summary>
        public static string FormatChannelNumber(int number)
        {
            if (number >= 0)
            {
                return number.ToString();
            }

            return BraneRix.ComponentModel.Resources.Strings.NotAvailable;
        }

        /// <summary>
        /// Picks the marker type covering the most time inside searchPeriod. A single marker is
        /// returned without any overlap check. With several markers, overlap seconds are summed per
        /// type name: A with 20 s and 10 s totals 30 and beats B with 25. It returns null for an
        /// empty array or when no marker overlaps.
        /// </summary>
        public static MarkerType GetMostCommonMarker(Marker[] results, Period searchPeriod)
        {
            if (results.Length == 1)
            {
                return results.First().Key.Type;
            }

            if (results.Length > 1)
            {
                SortedList<string, double> summedTime = new SortedList<string, double>();

                foreach (Marker marker in results)
                {
                    // A marker counts only when marker.Period & searchPeriod has a positive
                    // duration; that duration in seconds is what gets added to its type's total.
                    Period overlap = marker.Period & searchPeriod;
                    if (overlap.Duration.TotalSeconds > 0)
                    {
                        string s = marker.Key.Type.ToString();
                        if (summedTime.ContainsKey(s))
                        {
                            summedTime[s] += overlap.Duration.TotalSeconds;
                        }
                        else
                        {
                            summedTime.Add(s, overlap.Duration.TotalSeconds);
                        }
                    }
                }

                double max = 0.0;
                string maxMarker = String.Empty;
                // The comparison is strict, so on a tie the type that comes first in the
                // SortedList's key order wins.
                foreach (KeyValuePair<string, double> pair in summedTime)
                {
                    if (pair.Value > max)
                    {
                        max = pair.Value;
                        maxMarker = pair.Key;
                    }
                }

                // maxMarker stays empty only when no type summed to more than zero.
                if (String.IsNullOrEmpty(maxMarker))
                {
                    return null;
                }

                // The winner is rebuilt by parsing its string form rather than taken from one of
                // the markers.
                return MarkerType.Parse(maxMarker);
            }

            return null;
        }

        /// <summary>
        /// Returns true at the first time-zone-dependent item it finds. Signals are checked first,
        /// then scoring keys, then the parts of each media channel. Null entries and items that do
        /// not implement ITimeZoneDependancy are passed over.
        /// </summary>
        public static bool IsTimeZoneDependant(IRecording recording)
        {
            foreach (ISignal signal in recording.Signals)
            {
                if (signal != null && signal is ITimeZoneDependancy)
                {
                    ITimeZoneDependancy signalTzDependancy = signal as ITimeZoneDependancy;
                    if (signalTzDependancy.TimeZoneDependant)
                        return true;
                }
            }

            foreach (ScoringKey key in recording.Scorings.Keys)
            {
                if (key.IsTimezoneDependant)
                {
                    return true;
                }
            }

            foreach (IMediaChannel channel in recording.MediaChannels)
            {
                foreach (IMediaPart part in channel.Parts)
                {
                    if (part != null && part is ITimeZoneDependancy)
                    {
                        ITimeZoneDependancy partTzDependancy = part as ITimeZoneDependancy;
                        if (partTzDependancy.TimeZoneDependant)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Matches when every bit set in type is also set in some channel's type. A type with no
        /// bits set therefore matches any channel, while a recording with no channels returns
        /// false.
        /// </summary>
        public static bool HasMediaChannel(IRecording recording, MediaType type)
        {
            if (recording == null || recording.MediaChannels.Count == 0)
            {
                return false;
            }

            foreach (IMediaChannel channel in recording.MediaChannels)
            {
                if ((channel.Type & type) == type)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns NaN when there is no recording, no signal or no impedance data. A source signal
        /// recurses over its sources and returns the largest value, so sources at 5 and 12 give 12.
        /// Math.Max returns NaN when either argument is NaN, so a single source without impedance
        /// makes the whole result NaN. A source signal with no sources returns Double.MinValue.
        /// </summary>
        public static double GetImpedance(IRecording recording, ISignal signal, DateTime timeStamp)
        {
            if (recording == null || signal == null)
            {
                return Double.NaN;
            }

            if (signal is ISourceSignal)
            {
                ISourceSignal src = signal as ISourceSignal;
                double imp = Double.MinValue;

                foreach (ISignal sigRef in src.Sources)
                {
                    imp = Math.Max(imp, GetImpedance(recording, sigRef, timeStamp));
                }

                return imp;
            }

            // The impedance channel is looked up by prefixing "Imp." to the main type and keeping
            // the sub type, so main type "EEG" becomes "Imp.EEG".
            ISignal impSignal = recording.Signals[SignalType.Parse("Imp." + signal.Type.MainType, signal.Type.SubType)];

            if (impSignal != null)
            {
                // Two seconds are requested from timeStamp, but only the first sample is used.
                double[] samples = impSignal.ReadSamples(timeStamp, TimeSpan.FromSeconds(2.0));

                if (samples.Length > 0)
                {
                    return samples[0];
                }
            }

            return Double.NaN;
        }

        /// <summary>
        /// Builds a fresh array of fixed referenced EEG, EOG and EMG derivations on each call, so a
        /// caller may change it without affecting others.
        /// </summary>
        public static SignalType[] GetStandardReferenceDerivations()
        {
            SignalType[] types = new SignalType[]
            {
                SignalTypes.EEG_C3_A2,
                SignalTypes.EEG_C3_M2,
                SignalTypes.EEG_C4_A1,
                SignalTypes.EEG_C4_M1,
                SignalTypes.EEG_F3_M2,
                SignalTypes.EEG_F4_A1,
                SignalTypes.EEG_F4_A2,
                SignalTypes.EEG_F4_M1,
                SignalTypes.EEG_Fp1_A2,
                SignalTypes.EEG_Fp1_M2,
                SignalTypes.EEG_Fp2_A1,
                SignalTypes.EEG_Fp2_M1,
                SignalTypes.EEG_O1_A2,
                SignalTypes.EEG_O1_M2,
                SignalTypes.EEG_O2_A1,
                SignalTypes.EEG_O2_M1,
                SignalTypes.EEG_P3_A2,
                SignalTypes.EEG_P3_M2,
                SignalTypes.EEG_P4_A1,
                SignalTypes.EEG_P4_M1,
                SignalTypes.EEG_Cz_A1A2,
                SignalTypes.EEG_Cz_M1M2,
                SignalTypes.EEG_Fz_A1A2,
                SignalTypes.EEG_Fz_M1M2,
                SignalTypes.EEG_Oz_A1A2,
                SignalTypes.EEG_Oz_M1M2,
                SignalTypes.EEG_Pz_A1A2,
                SignalTypes.EEG_Pz_M1M2,
                SignalTypes.EEG_F7_A2,
                SignalTypes.EEG_T3_A2,
                SignalTypes.EEG_T5_A2,
                SignalTypes.EEG_F7_M2,
                SignalTypes.EEG_T3_M2,
                SignalTypes.EEG_T5_M2,
                SignalTypes.EEG_F8_A1,
                SignalTypes.EEG_T4_A1,
                SignalTypes.EEG_T6_A1,
                SignalTypes.EEG_F8_M1,
                SignalTypes.EEG_T4_M1,
                SignalTypes.EEG_T6_M1,
                SignalTypes.EOG_E1_A2,
                SignalTypes.EOG_E1_M2,
                SignalTypes.EOG_E2_A1,
                SignalTypes.EOG_E2_M1,
                SignalTypes.EOG_LOC_A2,
                SignalTypes.EOG_LOC_M2,
                SignalTypes.EOG_ROC_A1,
                SignalTypes.EOG_ROC_M1,
                SignalTypes.EOG_Left_A2,
                SignalTypes.EOG_Left_M2,
                SignalTypes.EOG_Right_A1,
                SignalTypes.EOG_Right_M1,
                SignalTypes.EMG_1_2,
                SignalTypes.EMG_1_F,
                SignalTypes.EMG_2_F,
            };

            return types;
        }

        #region Signal Types

        /// <summary>
        /// This and the following type-list helpers each build a new array per call. They feed the
        /// fallback step of GetSignalFromGroupOrList or are handed straight to the Signals indexer.
        /// </summary>
        public static SignalType[] GetSpO2SignalTypes()
        {
            return new SignalType[] 
            {
                SignalType.Parse("SpO2.Averaged", "Probe"),
                SignalType.Parse("SpO2.Average-Probe"),
                SignalType.Parse("SpO2"),
                SignalType.Parse("SaO2")
            };
        }

        private static SignalType[] GetPulseSignalTypes()
        {
            return new SignalType[] 
            {
                SignalType.Parse("Pulse.Averaged", "Probe"),
                SignalType.Parse("Pulse.Average-Probe"),
                SignalType.Parse("Pulse")
            };
        }

        private static SignalType[] GetAirflowSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Resp.Flow", "Cannula.Nasal"),
                SignalType.Parse("Resp.Flow", "Cannula.NasalOral"),
                SignalType.Parse("Resp.Flow", "RIP"),
                SignalType.Parse("Resp.Flow", "Inductive"),
                SignalType.Parse("Flow"),
            };
        }
        public static SignalType[] GetCannulaFlowSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Resp.Flow", "Cannula.Nasal"),
                SignalType.Parse("Resp.Flow", "Cannula.NasalOral"),
                SignalType.Parse("Flow"),
            };
        }
        public static SignalType[] GetRIPFlowSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Resp.Flow", "RIP"),
                SignalType.Parse("Resp.Flow", "Inductive"),
            };
        }
        public static SignalType[] GetRIPSumSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.RIPSumCal,
                SignalTypes.RIPSum,
                SignalType.Parse("Resp.Sum", "Inductive"),
            };
        }
        public static SignalType[] GetRIPSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Resp.Movement", "Inductive.Abdomen"),
                SignalType.Parse("Resp.Movement", "Inductive.Thorax"),
                SignalType.Parse("Abdomen"),
                SignalType.Parse("Thorax")
            };
        }
        private static SignalType[] GetRIPPhaseSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Resp.Phase", "RIP"),
                SignalType.Parse("Resp.Phase", "Inductive"),
            };
        }

        private static SignalType[] GetCO2SignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.EtCO2,
                SignalTypes.TcCO2,
            };
        }

        public static SignalType[] GetPositionSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Pos.Angle", "Gravity"),
                SignalType.Parse("Activity", "Gravity"),
                SignalType.Parse("Activity"),
                SignalType.Parse("Position"),
            };
        }
        #endregion
        /// <summary>
        /// Looks for the "CannulaFlow" group first. The fallback list also includes RIP and
        /// inductive flow types and plain "Flow".
        /// </summary>
        public static ISignal GetAirflowSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("CannulaFlow", GetAirflowSignalTypes(), workspace);
        }

        public static ISignal GetSaturationSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Saturation", GetSpO2SignalTypes(), workspace);
        }

        public static ISignal GetRIPPhaseSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Phase", GetRIPPhaseSignalTypes(), workspace);
        }

        public static ISignal GetRIPSumSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Sum", GetRIPSumSignalTypes(), workspace);
        }

        public static ISignal GetCO2Signal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("CO2", GetCO2SignalTypes(), workspace);
        }

        /// <summary>
        /// Bypasses the group lookup and the null checks of GetSignalFromGroupOrList, reading the
        /// cannula types directly from the recording.
        /// </summary>
        public static ISignal GetCannulaFlowSignal(IWorkspace _workspace)
        {
            return _workspace.Recording.Signals[SignalUtility.GetCannulaFlowSignalTypes()];
        }

        /// <summary>
        /// No fallback list is passed, so this and the two leg helpers below return null whenever
        /// the named group is absent or matches no signal.
        /// </summary>
        public static ISignal GetLeftLegSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("LimbMovementLeft", null, workspace);
        }

        public static ISignal GetRightLegSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("LimbMovementRight", null, workspace);
        }

        public static ISignal GetAnyLegSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("LimbMovement", null, workspace);
        }

        /// <summary>
        /// Resolves a signal in two steps. First it tries the application's signal-type group named
        /// groupName. Only if that finds nothing does it try the explicit type list. It returns
        /// null when the workspace or its recording is missing, or when neither step matches.
        /// </summary>
        private static ISignal GetSignalFromGroupOrList(string groupName, SignalType[] signalTypes, IWorkspace workspace)
        {
            if (workspace == null || workspace.Recording == null)
            {
                return null;
            }

            ISignalGroup spO2 = workspace.Application.SignalTypes.Groups.Find(groupName);
            ISignal sig = null;

            if (spO2 != null)
            {
                sig = workspace.Recording.Signals[spO2];
            }

            // A null signalTypes disables the fallback, leaving the group as the only source.
            if (sig == null && signalTypes != null)
            {
                sig = workspace.Recording.Signals[signalTypes];
            }

            return sig;
        }

        #region CPAP

        public static SignalType[] GetCPAPSignalTypes()
        {
            return new SignalType[]
            {
                SignalType.Parse("Resp.Pressure", "Mask"),
                SignalType.Parse("Resp.Pressure", "FlowGenerator"),
            };
        }


        #endregion CPAP

        #region Respiratory
        public static ISignal GetAbdomenSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Abdomen", GetAbdomenSignalTypes(), workspace);
        }

        public static SignalType[] GetAbdomenSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.AbdomenCal,
                SignalTypes.AbdomenBeltAC,
            };
        }

        public static ISignal GetThoraxSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Thorax", GetThoraxSignalTypes(), workspace);
        }

        public static SignalType[] GetThoraxSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.ThoraxBeltAC,
            };
        }

        #endregion

        #region Heart Rate

        public static ISignal GetHeartRateSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("HeartRate", GetHeartRateSignalTypes(), workspace);
        }

        public static SignalType[] GetHeartRateSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.HeartRate,
                SignalTypes.HeartRate2,
            };
        }

        #endregion

        #region Pulse/Oximetry

        public static ISignal GetPulseSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Pulse", GetPulseSignalTypes(), workspace);
        }

        #endregion

        #region CPAP Pressure
        public static ISignal GetCPAPPressureSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("CPAPPressure", GetCPAPPressureSignalTypes(), workspace);
        }

        private static SignalType[] GetCPAPPressureSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.MaskPressure,
                SignalTypes.FlowGeneratorPressure,
            };
        }
        #endregion

        #region PTT
        public static ISignal GetPTTSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("PTT", GetPTTSignalTypes(), workspace);
        }

        private static SignalType[] GetPTTSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.PTT,
            };
        }

        #endregion

        #region EtCO2
        public static ISignal GetEtCO2Signal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("EtCO2", GetEtCO2SignalTypes(), workspace);
        }

        private static SignalType[] GetEtCO2SignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.EtCO2,
            };
        }

        #endregion

        #region RespRate
        public static ISignal GetRespRateSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("RespRate", GetRespRateSignalTypes(), workspace);
        }

        private static SignalType[] GetRespRateSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.RespRate,
            };
        }

        #endregion

        #region AudioVolumeDB
        public static ISignal GetAudioDBSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("AudioVolumeDB", GetAudioVolumeSignalTypes(), workspace);
        }

        private static SignalType[] GetAudioVolumeSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.AudioVolumeDB,
            };
        }

        #endregion

        #region Flattening

        public static ISignal GetFlatteningSignal(IWorkspace workspace)
        {
            return GetSignalFromGroupOrList("Flattening", GetFlatteningSignalTypes(), workspace);
        }

        private static SignalType[] GetFlatteningSignalTypes()
        {
            return new SignalType[]
            {
                SignalTypes.Flattening,
            };
        }

        #endregion

        /// <summary>
        /// Pairs RecordingStarted and RecordingStopped events, in array order, into periods. From
        /// equal to MinValue means no start is pending, and To equal to MinValue marks an open
        /// period. Start 22:00, stop 23:00, start 23:30 gives [22:00–23:00] plus [23:30–date of
        /// last event]. A second start while one is open is ignored, and so is a stop with no open
        /// start, because To is still MaxValue then.
        /// </summary>
        public static Periods GetDeviceEventsPeriods(DeviceEvent[] events)
        {
            Periods periods = new Periods();
            Period d = new Period(DateTime.MinValue, DateTime.MaxValue);

            foreach (DeviceEvent ev in events)
            {
                if (ev.Type == DeviceEventType.RecordingStarted && d.From == DateTime.MinValue)
                {
                    d = new Period(ev.Date, DateTime.MinValue);
                }
                if (ev.Type == DeviceEventType.RecordingStopped && d.To == DateTime.MinValue)
                {
                    // Only a start dated MinValue leaves From at MinValue here: that clears every
                    // period collected so far and stops the scan.
                    if (d.From == DateTime.MinValue)
                    {
                        periods = new Periods();
                        break;
                    }
                    d = new Period(d.From, ev.Date);
                    periods.Add(d);
                    d = new Period(DateTime.MinValue, DateTime.MaxValue);
                }
            }
            // A period still open after the scan is closed at the date of the last event, whatever
            // its type. An empty array never reaches this index, because From is still MinValue
            // then.
            if (d.From != DateTime.MinValue && d.To == DateTime.MinValue)
            {
                d = new Period(d.From, events[events.Length - 1].Date);
                periods.Add(d);
            }
            return periods;
        }

        #region Template helpers

        /// <summary>
        /// Builds a new channel template for video activity on each call: 10 Hz, 24-bit integer
        /// samples, scale 0.001, no unit, channel number 1000.
        /// </summary>
        public static ChannelTemplate GetVideoActivityTemplate()
        {
            ChannelTemplate template = new ChannelTemplate();
            template.SamplingRate = 10.0;
            template.Label = BraneRix.CommonStrings.Strings.VideoActivity;
            template.Type = SignalTypes.VideoActivity;
            template.Unit = String.Empty;
            template.Format = DataFormat.Int24;
            template.Offset = 0.0;
            template.Scale = 0.001;
            template.ChannelNumber = 1000;

            return template;
        }
        #endregion

        /// <summary>
        /// Main types that take a reference electrode, stored lower-case.
        /// </summary>
        public static string[] GetReferencableMainTypes()
        {
            List<string> types = new List<string>();
            types.Add("EEG".ToLower());
            types.Add("EOG".ToLower());
            types.Add("EMG".ToLower());
            types.Add("EMG.Submental".ToLower());
            return types.ToArray();
        }

        /// <summary>
        /// Returns true when the main type is not one of the referencable types, such as a
        /// respiratory type. For EEG, EOG or EMG it returns true only when both sub type and
        /// reference are set: EEG with sub type C3 and reference A2 is bipolar, EEG with a sub type
        /// but no reference is not. Main types are compared ignoring case in the current culture.
        /// </summary>
        public static bool IsBipolar(SignalType signalType)
        {
            string[] types = SignalUtility.GetReferencableMainTypes();
            int c = types.Count(x => String.Compare(x, signalType.MainType, StringComparison.CurrentCultureIgnoreCase) == 0);
            return (c <= 0 || (!String.IsNullOrEmpty(signalType.Reference) && !String.IsNullOrEmpty(signalType.SubType)));
        }

        #region Schema
        /// <summary>
        /// Group and type names kept as constants; being private, they are visible only inside
        /// SignalUtility.
        /// </summary>
        private static class Schema
        {
            internal const string SpO2GroupName = "SpO2";
            internal const string PulseGroupName = "Pulse";
            internal const string SpO2AverageProbeType = "SpO2.Average-Probe";
            internal const string SpO2Type = "SpO2";
            internal const string SaO2Type = "SaO2";
            internal const string PulseAverageProbeType = "Pulse.Average-Probe";
            internal const string PulseType = "Pulse";
            internal const string FlowType = "Flow";
            internal const string AbdomenType = "Abdomen";
            internal const string ThoraxType = "Thorax";
            internal const string ActivityType = "Activity";
            internal const string PositionType = "Position";
        }
        #endregion
    }
    #endregion
}
