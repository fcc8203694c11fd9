/*
 * Combines several scan results that describe the same recording into one IScanResult, and lets
 * callers enumerate its members. Most properties fold over the member list: file lists are
 * concatenated, flags are ORed, and the logger is read from the first member that has one and
 * written to every member. Info merges metadata. It prefers the highest-version native member's
 * info when that info has a read date, and patches in audio, video, folder, RecID, device and type
 * data from the other members. LoadRecording creates new signal, scoring, media and event
 * containers, has each member load into them in list order, then wraps them with the merged Info
 * and file list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine
{
    public class CompositeScanResult : IScanResult, IEnumerable<IScanResult>
    {
        public string StoragePath
        {
            // An empty composite gives an empty path. Otherwise the first member's path stands for
            // the whole group, so the order in which members are added matters here.
            get { return _results.None() ? "" : _results.First().StoragePath; }
        }

        public bool HasALocalDatabase
        {
            get
            {
                // Always true, whatever members the composite holds.
                return true;
            }
        }

        public bool IsLocked { get; set; }

        private readonly List<IScanResult> _results = new List<IScanResult>();
        public string ScoringOwner { get; set; } = "";

        public CompositeScanResult(IEnumerable<IScanResult> results)
        {
            // Materialises the sequence once, because it is enumerated twice: once to add the
            // members and once for the lock check.
            var scanResults = results as IScanResult[] ?? results.ToArray();
            foreach (var result in scanResults)
            {
                AddResult(result);
            }
            // The composite is locked if any initial member is locked. Members added later through
            // AddResult do not update this flag.
            IsLocked = scanResults.Any(l => l.IsLocked);
        }

        public void AddResult(IScanResult result)
        {
            // Appends without any null or duplicate check, so the same result can appear twice.
            _results.Add(result);
        }

        public string ScanType
        {
            get
            {
                // Joins the Info.Type of the non-native members with backslashes, in list order.
                // For example, types A then B give "A\B". Native members are skipped, so an
                // all-native composite gives "".
                string scanType = String.Empty;
                bool first = true;
                foreach (IScanResult result in _results)
                {
                    if (!result.IsNativeFormat)
                    {
                        if (!first) scanType += "\\";
                        scanType += result.Info.Type;
                        first = false;
                    }
                }
                return scanType;
            }
        }

        public ILoadLogger LoadLogger
        {
            get
            {
                // Returns the first non-null logger in member order, or null if no member has one.
                foreach (IScanResult scanResult in _results)
                {
                    if (scanResult.LoadLogger != null) return scanResult.LoadLogger;
                }
                return null;
            }
            set
            {
                foreach (IScanResult scanResult in _results)
                {
                    scanResult.LoadLogger = value;
                }
            }
        }

        public IRecordingInfo Info
        {
            get
            {
                // After the loop, preferredInfo holds the last loaded non-native member.
                // nativeInfoWithLaterVersion holds the loaded native member with the highest
                // Version.
                IScanResult preferredInfo = null;
                IScanResult nativeInfoWithLaterVersion = null;
                var type = string.Empty;
                bool hasAudio = false;
                bool hasVideo = false;
                bool isFolderBased = false;

                foreach (IScanResult result in _results)
                {
                    if (result.IsInfoLoaded)
                    {
                        if (result.IsNativeFormat)
                        {
                            // The comparison is strict, so when two native members have equal
                            // versions the earlier one is kept.
                            if (nativeInfoWithLaterVersion == null || result.Version > nativeInfoWithLaterVersion.Version)
                            {
                                nativeInfoWithLaterVersion = result;
                            }
                        }
                        else
                        {
                            preferredInfo = result;

                            // Consolidate 'HasAudio' field from _results
                            if (result.Info.HasAudio)
                            {
                                hasAudio = true;
                            }

                            // Consolidate 'HasVideo' field from _results
                            if (result.Info.HasVideo)
                            {
                                hasVideo = true;
                            }
                        }
                    }

                    // Consolidate 'IsFolderBased' field from _results
                    if (result.Info.IsFolderBased)
                    {
                        // The folder flag is gathered from every member, loaded or not, so each
                        // member's Info must be non-null at this point.
                        isFolderBased = true;
                    }

                    // Consolidate 'Type' field and _results
                    if (!result.IsNativeFormat)
                    {
                        // This uses each non-native member's ScanType, not its Info.Type. For
                        // example, "X;Y;" is trimmed to "X;Y".
                        type = type + result.ScanType + ";";
                    }
                }
                type = type.Trim(';');

                // Native info is used only once its LastReadDate is set. Otherwise control falls
                // through to the non-native path below.
                if (nativeInfoWithLaterVersion != null && nativeInfoWithLaterVersion.Info.LastReadDate != null)
                {
                    var recordingInfo = nativeInfoWithLaterVersion.Info;     // Info from native result
                    // Replaces the native audio and video flags with those gathered from loaded
                    // non-native members. A native true therefore becomes false when no such
                    // member reports audio or video.
                    recordingInfo.HasAudio = hasAudio;
                    recordingInfo.HasVideo = hasVideo;
                    ((RecordingInfo)recordingInfo).IsFolderBased = isFolderBased;
                    if (preferredInfo != null && !string.IsNullOrEmpty(preferredInfo.Info.RecID))
                    {
                        recordingInfo.RecID = preferredInfo.Info.RecID;
                    }
                    // The device fallback runs when the native info has no serial or lists no
                    // devices.
                    if (string.IsNullOrEmpty(recordingInfo.DeviceInfo.Serial) || !recordingInfo.Devices.Any())
                    {
                        // If native format didn't retrieve device info, try retrieve it here
                        if (preferredInfo?.Info != null && !string.IsNullOrEmpty(preferredInfo.Info.DeviceInfo.Serial))
                        {
                            // Takes a copy of the preferred member's main device. It then adds
                            // only those of that member's devices whose serial does not already
                            // appear, with a non-blank value, among the current devices.
                            recordingInfo.DeviceInfo = new DeviceInfo(preferredInfo.Info.DeviceInfo);
                            // Also add all other devices
                            foreach (DeviceInformation device in preferredInfo.Info.Devices.Where(d1 => !recordingInfo.Devices.Any(d2 => !d2.Serial.IsNullOrWhiteSpace() && d2.Serial == d1.Serial)))
                            {
                                recordingInfo.AddDevice(device);
                            }
                        }
                        else
                        {
                            // If still not found, search through every other formats
                            var otherInfoResult = _results.FirstOrDefault((result) => result.Info != null && !string.IsNullOrEmpty(result.Info.DeviceInfo.Serial));
                            // Falls back to the first member in list order, native ones included,
                            // whose info carries a device serial.
                            if (otherInfoResult != null)
                            {
                                recordingInfo.DeviceInfo = new DeviceInfo(otherInfoResult.Info.DeviceInfo);
                                // Also add all other devices
                                foreach (DeviceInformation device in otherInfoResult.Info.Devices.Where(d1 => !recordingInfo.Devices.Any(d2 => !d2.Serial.IsNullOrWhiteSpace() && d2.Serial == d1.Serial)))
                                {
                                    recordingInfo.AddDevice(device);
                                }
                            }
                        }
                    }
                    // The native type is overwritten with the joined ScanType list built above.
                    recordingInfo.Type = type;
                    return recordingInfo;
                }

                // Reached when no native info was usable and no non-native member was loaded.
                // Returns the first non-null Info regardless of load state, or null.
                if (preferredInfo == null)
                {
                    // Can't find Info in first glance because the scan results
                    // are presented in an unexpectable order.
                    foreach (IScanResult result in _results)
                    {
                        if (result.Info != null)
                        {
                            return result.Info;
                        }
                    }

                    return null;
                }

                // Borrows the RecID of the first member that has one and writes it into the
                // preferred member's Info.
                if (string.IsNullOrEmpty(preferredInfo.Info.RecID))
                {
                    foreach (IScanResult result in _results)
                    {
                        if (!string.IsNullOrEmpty(result.Info.RecID))
                        {
                            preferredInfo.Info.RecID = result.Info.RecID;
                            break;
                        }
                    }
                }
                return preferredInfo.Info;
            }
        }

        public async Task LoadData(ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, CancellationToken cancellationToken)
        {
            // Convenience overload that loads with LoadOptions.All.
            await LoadData(LoadOptions.All, signals, scorings, mediaChannels, deviceEvents, cancellationToken);
        }

        public async Task LoadData(LoadOptions options, ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, CancellationToken cancellationToken)
        {
            foreach (IScanResult result in _results)
            {
                // Gives each member the composite's current logger before loading it. Members load
                // one at a time, awaited in order, into the same shared containers.
                result.LoadLogger = LoadLogger;
                await result.LoadData(options, signals, scorings, mediaChannels, deviceEvents, cancellationToken);
            }
        }

        public async Task<IRecording> LoadRecording(CancellationToken cancellationToken)
        {
            return await LoadRecording(LoadOptions.All, cancellationToken);
        }

        public async Task<IRecording> LoadRecording(LoadOptions options, CancellationToken cancellationToken)
        {
            IDeviceEvents deviceEvents = new WritableDeviceEvents();
            ISignals signals = new Signals();
            // ScoringOwner must be set before this call, because it is passed into the scorings
            // here.
            IScorings scorings = new Scorings(deviceEvents, scoringOwner: ScoringOwner);
            // Members write through the temporary wrapper, and its Source is what the Recording
            // receives.
            TemporaryScorings scoringsTemp = new TemporaryScorings(scorings);
            IMediaChannels mediaChannels = new MediaChannels();

            await LoadData(options, signals, scoringsTemp, mediaChannels, deviceEvents, cancellationToken);

            // Info is read after loading finishes, so it reflects the state that loading left in
            // the members.
            return new Recording(Info, signals, scoringsTemp.Source, mediaChannels, Files);
        }

        public string[] Files
        {
            get
            {
                // Concatenates the members' file arrays in member order, keeping any duplicates.
                return _results.SelectMany(r => r.Files).ToArray();
            }
        }

        public string[] DataFiles
        {
            get
            {
                return _results.SelectMany(r => r.DataFiles).ToArray();
            }
        }

        /// <summary>
        /// The composite itself never reports native format, even when ContainsNativeFormat is
        /// true.
        /// </summary>
        public bool IsNativeFormat { get { return false; } }

        public bool ContainsNativeFormat
        {
            get { return _results.Any(r => r.IsNativeFormat); }
        }

        public Version Version
        {
            // A fixed version, independent of the versions of its members.
            get { return new Version("2.0.0"); }
        }

        public bool IsInfoLoaded
        {
            get { return _results.Any(result => result.IsInfoLoaded); }
        }

        public bool IsFolderBased
        {
            get { return _results.Any(result => result.IsFolderBased); }
        }

        public virtual Task<bool> IsDataReady
        {
            // Always completes with true; subclasses may override this.
            get { return Task.FromResult(true); }
        }

        public virtual Task<bool> IsDataCorrect
        {
            get { return Task.FromResult(true); }
        }

        public RecordingTemplate GetRecordingTemplate()
        {
            foreach (IScanResult result in _results)
            {
                if (!result.IsNativeFormat)
                {
                    // Delegates to the first non-native member. Returns null when every member is
                    // native or the composite is empty.
                    return result.GetRecordingTemplate();
                }
            }

            return null;
        }

        public IEnumerator<IScanResult> GetEnumerator()
        {
            // Enumerates the live list. Calling AddResult during enumeration makes List<T> throw
            // InvalidOperationException.
            return _results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _results.GetEnumerator();
        }
    }
}
