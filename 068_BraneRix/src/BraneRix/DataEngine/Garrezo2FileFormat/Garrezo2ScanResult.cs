/*
 * Turns one group of waveform data files and their SQLite databases into a recording. The
 * constructor registers the group's data and experiment database files with the base scan result,
 * then fills in the recording ID, start time and subject from the group. Loading signals opens a
 * reader for each data file and takes the time zone from the first reader. It then builds channel
 * signals from descriptors, which join the results and experiment databases. Parameter and marker
 * loading pass that same time zone to their loaders, and it is null if signal loading has not run.
 * Media loading attaches WMV files whose subject names include the animal name, and Dispose
 * releases the readers.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using System.Linq;
using System.IO;
using log4net;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    public class Garrezo2ScanResult : ScanResult, IDisposable
    {
        protected override string Type
        {
            get { return "Garrezo2"; }
        }

        public override bool IsFolderBased
        {
            get { return false; }
        }

        readonly ILog _log = LogManager.GetLogger(typeof(Garrezo2ScanResult));

        private Garrezo2FileGroup m_fileGroup;
        /// <summary>
        /// Set only in OnLoadSignals, from the first reader's TimeZoneID, and then shared with the
        /// results and marks loaders.
        /// </summary>
        private TimeZoneInfo m_timeZoneInfo;
        /// <summary>
        /// One lock object handed to every ChannelSignal this instance creates, so all of them
        /// share the same lock.
        /// </summary>
        private readonly object m_sync = new object();
        /// <summary>
        /// Readers are appended on each OnLoadSignals call and stay open until Dispose.
        /// </summary>
        private readonly List<Garrezo.WaveformFile.WaveformFileReader> m_readers = new List<Garrezo.WaveformFile.WaveformFileReader>();

        public Garrezo2ScanResult(Garrezo2FileGroup fileGroup, IRecordingStorage location) :
            base(location)
        {
            // Files are registered before m_fileGroup is assigned, and UpdateRecordingInfo must
            // run after that assignment because it returns early while the field is null.
            AddFiles(fileGroup.DataFiles);
            AddFile(fileGroup.ExperimentDatabasePath);
            AddFile(fileGroup.ExperimentLogDatabasePath);

            m_fileGroup = fileGroup;

            UpdateRecordingInfo();
        }

        protected void UpdateRecordingInfo()
        {
            if (m_fileGroup == null) return;

            // An existing RecID is kept, and only an empty or null one is replaced by the
            // recording name.
            if (string.IsNullOrEmpty(Info.RecID))
            {
                Info.RecID = m_fileGroup.RecordingName;
            }

            // A start equal to either DateTime extreme is treated as unknown and never copied into
            // the recording info.
            if (m_fileGroup.RecordingStart != DateTime.MaxValue &&
                m_fileGroup.RecordingStart != DateTime.MinValue)
            {
                // Only an unset start is filled. The cast throws InvalidCastException if Info is
                // not a RecordingInfo.
                if (!Info.RecordingStart.HasValue)
                {
                    ((RecordingInfo)Info).RecordingStart = m_fileGroup.RecordingStart;
                }
            }

            // Subject info is rebuilt and replaced on every call.
            Info.SubjectInfo = UpdateSubjectInfo();
        }

        protected SubjectInfo UpdateSubjectInfo()
        {
            if (m_fileGroup == null) return null;

            // The animal name serves as both first name and ID, and LoadMedia later matches media
            // subject names against this FirstName.
            var s = new SubjectInfo();
            s.FirstName = m_fileGroup.AnimalName;
            s.ID = m_fileGroup.AnimalName;
            return s;
        }

        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            if (m_fileGroup == null) return;
            
            try
            {
                foreach (var path in m_fileGroup.DataFiles)
                {
                    var reader = new Garrezo.WaveformFile.WaveformFileReader();
                    // A file that fails to open throws, so the catch below skips the remaining
                    // files and all signal creation. Readers added before the failure stay in
                    // m_readers.
                    if (!reader.OpenWaveformFile(path))
                    {
                        throw new ApplicationException("Unable to open waveform file " + path);
                    }

                    if (m_timeZoneInfo == null)
                    {
                        // FindSystemTimeZoneById throws for an unknown ID, and that exception ends
                        // up in the catch below.
                        m_timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(reader.TimeZoneID);
                    }

                    reader.CalculateAvailableSegments();

                    m_readers.Add(reader);
                }

                var descriptors = LoadSignalDescriptors();

                foreach (var reader in m_readers)
                {
                    foreach (var channelId in reader.GetChannelIds())
                    {
                        // An existing signal with the same channel ID is reused, so a channel
                        // present in several data files gathers sessions from each reader.
                        var signal = signals.OfType<ChannelSignal>().FirstOrDefault(s => s.Id == channelId);
                        if (signal == null)
                        {
                            var descriptor = descriptors.FirstOrDefault(d => d.ChannelId == channelId);
                            // Channels with no descriptor get a placeholder: ChannelId -1,
                            // SubjectId set to the channel ID, and Scale 1. For example, channel 7
                            // is named "_NO_MAPPING_7".
                            if (descriptor == null)
                            {
                                descriptor = new ChannelSignalInfo();
                                descriptor.ChannelId = -1;
                                descriptor.SubjectId = channelId;
                                descriptor.Units = string.Empty;
                                descriptor.DeviceName = "_NO_MAPPING_" + channelId;
                                descriptor.Name = "_NO_MAPPING_" + channelId;
                                descriptor.Scale = 1;
                            }
                            // A non-empty Units string is parsed as an SI unit, and both Units and
                            // Scale are replaced by the parsed unit and factor. Empty units leave
                            // Scale unchanged.
                            if (!string.IsNullOrEmpty(descriptor.Units))
                            {
                                var unit = SIUnit.Parse(descriptor.Units);
                                descriptor.Units = unit.Unit;
                                descriptor.Scale = unit.ScaleFactor;
                            }
                            
                            signal = new ChannelSignal(channelId, descriptor, m_sync);
                            signals.Add(signal);
                        }

                        signal.LoadSessions(reader);
                    }
                }
            }
            catch (Exception ex) 
            {
                // Signals added before an exception remain in the collection.
                _log.Error("OnLoadSignals error", ex);
            }
        }

        protected override void OnLoadParameters(ref TemporaryScorings scorings, ref ISignals signals)
        {
            var databasePath = m_fileGroup.ResultsDatabasePath;
            var connection = new SQLiteConnection(string.Format(@"Data Source={0}", databasePath));

            try
            {
                // Channel contexts are read from the database path, while the samples for each
                // context come through the one connection opened here.
                var channelContextInfos = Garrezo2ResultsLoader.LoadChannelContextInfo(databasePath);
                connection.Open();
                foreach (var channelContextInfo in channelContextInfos)
                {
                    var samples = Garrezo2ResultsLoader.LoadSamples(
                        connection, channelContextInfo.ChannelParameterId, m_timeZoneInfo);
                    // A parameter is added only when it has samples and the resulting signal has
                    // at least one session.
                    if (samples.Length > 0)
                    {
                        var parameter = new ResultsSignal(channelContextInfo, samples, m_timeZoneInfo);
                        if (parameter.Sessions.Count > 0)
                        {
                            signals.Add(parameter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("OnLoadParameters error", ex);
            }
            finally
            {
                // Runs on every path, including when Open or the loader throws.
                connection.Close();
            }
        }

        protected override System.Threading.Tasks.Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, System.Threading.CancellationToken cancellationToken)
        {
            var connection = new SQLiteConnection(string.Format(@"Data Source={0}", m_fileGroup.MarksDatabasePath));

            try
            {
                connection.Open();
                // Events are added through scorings.Source and use the time zone found during
                // signal loading.
                Garrezo2MarksLoader.LoadEvents(scorings.Source, signals, connection, m_timeZoneInfo);
            }
            catch (Exception ex)
            {
                _log.Error("OnLoadMarkers error", ex);
            }
            finally
            {
                connection.Close();
            }
            // All the work above is done synchronously, so an already-completed task is returned.
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void OnLoadMedia(ref IMediaChannels mediaChannels)
        {
            var info = Info;
            var dir = info.Storage.Directory;

            // A missing storage directory means no media is loaded and no error is logged.
            if (!Directory.Exists(dir)) return;

            LoadMedia(dir, info, mediaChannels, "*.WMV");
        }

        private void LoadMedia(string dir, IRecordingInfo info, IMediaChannels mediaChannels, string filePattern)
        {
            var mediaFiles = Directory.GetFiles(dir, filePattern);

            // A single video channel is shared by every matching file. It is created on the first
            // match, so no channel is added when nothing matches.
            IMediaChannel channel = null;

            _log.InfoFormat("Read {0} media files from folder", mediaFiles.Length);

            foreach (var mediaFile in mediaFiles)
            {
                try
                {
                    _log.Info("Reading media file " + mediaFile);

                    var mediaPart = Media.MediaInfoLoader.LoadInfo(mediaFile);

                    if (mediaPart == null) continue;

                    if (mediaPart.Properties == null)
                    {
                        _log.Error("Media part does not have properties");
                    }

                    // Only parts whose properties hold a string array of subject names are
                    // considered further.
                    if (mediaPart.Properties != null &&
                        mediaPart.Properties.ValueExists(MediaPart.SubjectNamesProperty, typeof(string[])))
                    {
                        var animalNames = mediaPart.Properties[MediaPart.SubjectNamesProperty] as string[];
                        _log.InfoFormat("Media file has {0} animal names", animalNames.Length);
                        if (animalNames.Length > 0)
                        {
                            _log.InfoFormat("Media file animal name is {0}", info.SubjectInfo.FirstName, animalNames[0]);
                        }
                        // A match needs a non-empty FirstName and an exact, case-sensitive
                        // equality with one of the subject names.
                        if (animalNames != null &&
                            !string.IsNullOrEmpty(info.SubjectInfo.FirstName) &&
                            animalNames.Any(animalName => animalName == info.SubjectInfo.FirstName))
                        {
                            if (channel == null)
                            {
                                channel = new MediaChannel(MediaType.Video, 0);
                                mediaChannels.Add(channel);
                                _log.Info("Media channel added");
                            }
                            _log.InfoFormat("Media file start/stop: {0} / {1}", mediaPart.StartTime, mediaPart.StopTime);

                            channel.Parts.Add(mediaPart);

                            // Matched media files are registered with the scan result just like
                            // the data and database files.
                            AddFile(mediaFile);
                        }
                        else
                        {
                            _log.Info("Media file animal name "+info.SubjectInfo.FirstName);
                        }
                        
                    }
                    else
                        _log.Warn("Media part is missing Animal Name");
                }

                catch (Exception ex)
                {
                    // A failure on one media file is logged, and the loop continues with the next
                    // file.
                    _log.Error("Exception occurred while loading media file", ex);
                }
            }
        }

        /// <summary>
        /// Joins RF_Channels rows from the results database with RF_Subject rows from the
        /// experiment database on subject ID. If either file is missing, an empty array is
        /// returned.
        /// </summary>
        private ChannelSignalInfo[] LoadSignalDescriptors()
        {
            var descriptors = new List<ChannelSignalInfo>();
            if (!File.Exists(m_fileGroup.ResultsDatabasePath) ||
                !File.Exists(m_fileGroup.ExperimentDatabasePath))
                return descriptors.ToArray();
            var resultsDataAdapter = new SQLiteDataAdapter("SELECT * FROM RF_Channels", string.Format(@"Data Source={0}", m_fileGroup.ResultsDatabasePath));
            var resultsDataTable = new DataTable();
            resultsDataAdapter.Fill(resultsDataTable);
            var experimentDataAdapter = new SQLiteDataAdapter("SELECT * FROM RF_Subject", string.Format(@"Data Source={0}", m_fileGroup.ExperimentDatabasePath));
            var experimentDataTable = new DataTable();
            experimentDataAdapter.Fill(experimentDataTable);
            var channelRecords = new List<ChannelRecord>();
            foreach (var experimentRow in experimentDataTable.Rows.OfType<DataRow>())
            {
                // A row whose column casts fail is skipped silently, here and in the results loop
                // below.
                try
                {
                    channelRecords.Add(new ChannelRecord
                    {
                        SubjectId = (long)experimentRow["F_SUBJECT_ID"],
                        DeviceAddress = experimentRow["F_DEVICE_ADDRESS"] as string,
                        DeviceName = experimentRow["F_DEVICE_NAME"] as string,
                        SubjectName = experimentRow["F_SUBJECT_NAME"] as string
                    });
                }
                catch
                {

                }
            }
            foreach (var resultsRow in resultsDataTable.Rows.OfType<DataRow>())
            {
                try
                {
                    var descriptor = new ChannelSignalInfo();
                    descriptor.ChannelId = (long)resultsRow["F_CHANNEL_ID"];
                    descriptor.SubjectId = (long)resultsRow["F_SUBJECT_ID"];
                    descriptor.DeviceId = (long)resultsRow["F_DEVICE_ID"];
                    descriptor.DeviceName = resultsRow["F_DEVICE_NAME"] as string;
                    descriptor.Name = resultsRow["F_CHANNEL_NAME"] as string;
                    // The first subject record with a matching ID supplies the Units text. Without
                    // a match, Units keeps its default.
                    var channelRecord = channelRecords.FirstOrDefault(r => r.SubjectId == descriptor.SubjectId);
                    if (channelRecord != null)
                    {
                        descriptor.Units = GetAddressName(channelRecord);
                    }
                    descriptors.Add(descriptor);
                }
                catch
                {

                }
            }
            return descriptors.ToArray();
        }

        /// <summary>
        /// Splits SubjectName on "Block:" and returns the fifth segment, trimmed. For example,
        /// "aBlock:bBlock:cBlock:dBlock: e " gives the parts a, b, c, d and " e ", so the result is
        /// "e". A name with fewer than five segments yields an empty string, and an empty or null
        /// name yields "No Address".
        /// </summary>
        private string GetAddressName(ChannelRecord channelRecord)
        {
            string addressName = string.Empty;
            if (string.IsNullOrEmpty(channelRecord.SubjectName)) return "No Address";
            var address = channelRecord.SubjectName;
            var parts = address.Split(new string[] { "Block:" }, StringSplitOptions.None);
            if (parts.Length > 4)
            {
                addressName = parts[4].Trim();
            }
            return addressName;
        }

        public override bool IsNativeFormat
        {
            get { return false; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public void Dispose()
        {
            // Each reader is disposed, but the list is not cleared.
            foreach (var reader in m_readers)
            {
                reader.Dispose();
            }
        }

    }
}
