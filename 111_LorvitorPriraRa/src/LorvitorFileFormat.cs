/*
 * Creates, deletes and recognizes folder-based signals, each stored through LorvitorSignal3 as one
 * .bin file per channel. CreateSignals walks a recording template, swaps in known labels for
 * recognized signal types, and calls CreateSignal for each channel. CreateSignal picks a free
 * lower-case file name in the target folder and optionally initializes the new signal.
 * SupportsSignal and SupportsAdditionalChannels let callers check an existing signal by its info
 * name and version.
 */
using System;
using System.IO;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine;

namespace Lorvitor.PriraRa
{
    public class LorvitorFileFormat : IWriteableFileFormat
    {
        #region Properties

        #region public bool IsFolderBased
        public bool IsFolderBased
        {
            get { return true; }
        }
        #endregion

        #endregion

        #region Methods

        #region public IWritableSignal CreateSignal(string path, ChannelTemplate template, bool initialize, bool isOnline)
        public IWritableSignal CreateSignal(string path, ChannelTemplate template, bool initialize, bool isOnline)
        {
            string fileName = FileSystemUtils.GetValidFileName(template.Label, "Recording");
            // Lower-casing makes File.Exists catch clashes that differ only by case.
            // Mono: only the name is lower-cased (its file system keeps the folder's case).
            string basePath = Path.Combine(path, fileName.ToLower());
            string candidatePath = basePath;
            int counter = 0;
            // Appends a counter until the name is free: if ecg.bin and ecg1.bin exist, the signal
            // goes to ecg2.bin.
            while (File.Exists(candidatePath + ".bin"))
            {
                counter++;
                candidatePath = basePath + counter;
            }
            // Any main type starting with Video, in any case, marks the passed template itself as
            // video metadata before the signal is built.
            if (template.Type.MainType.StartsWith("Video", StringComparison.OrdinalIgnoreCase))
            {
                template.SourceType = SourceType.VideoMetaData;
            }
            LorvitorSignal3 file =new LorvitorSignal3(candidatePath + ".bin",template, isOnline);
            if (initialize)
            {
                // Without initialize, the signal object is returned but Initialize is left to the
                // caller.
                file.Initialize();
            }
            return file;
        }
        #endregion

        #region public bool DeleteSignal(ISignal signal)
        public bool DeleteSignal(ISignal signal)
        {
            LorvitorSignal3 lorvitorSignal = signal as LorvitorSignal3;
            // Returns false for a signal of another type or one whose file is already gone, and
            // also when deletion throws, after logging the path.
            if (lorvitorSignal == null || !File.Exists(lorvitorSignal.Path))
            {
                return false;
            }
            try
            {
                File.Delete(lorvitorSignal.Path);
            }
            catch (Exception)
            {
                m_Log.Error("Could not delete signal with this path: " + lorvitorSignal.Path);
                return false;
            }
            return true;
        }
        #endregion

        #region public ISignals CreateSignals(string path, RecordingTemplate template, bool initialize, bool isOnline)
        public ISignals CreateSignals(string path, RecordingTemplate template, bool initialize, bool isOnline)
        {
            BraneRix.DataEngine.Signals signals = new BraneRix.DataEngine.Signals();
            // Duplicate signal types are refused only while the template's channels are added; the
            // flag is set back to true before the collection is returned.
            signals.AllowDuplicateSignalTypes = false;
            if (template != null)
            {
                foreach (ChannelTemplate current in template.Channels)
                {
                    string knownLabel = SignalType.LookupLabel(current.Type.FullType);
                    if (!string.IsNullOrEmpty(knownLabel))
                    {
                        // Overwrites the template's own label, so the file name chosen in
                        // CreateSignal is based on the known label too.
                        current.Label = knownLabel; 
                    }
                    IWritableSignal writableSignal = CreateSignal(path, current, initialize, isOnline);
                    if (writableSignal != null)
                    {
                        signals.Add(writableSignal);
                    }
                }
            }
            signals.AllowDuplicateSignalTypes = true;

            return signals;
        }
        #endregion

        #region public bool SupportsSignal(ISignal signal)
        public bool SupportsSignal(ISignal signal)
        {
            // Matches on the signal info's name alone, compared case-insensitively under the
            // current culture.
            return signal != null && string.Compare(signal.Info.Name, "Lorvitor", StringComparison.CurrentCultureIgnoreCase) == 0;
        }
        #endregion

        #region public bool SupportsAdditionalChannels(ISignal signal)
        public bool SupportsAdditionalChannels(ISignal signal)
        {
            Version version = new Version(1, 0, 0);
            // Only versions strictly above 1.0.0 qualify; a version equal to 1.0.0 does not.
            return signal.Version > version;
        }
        #endregion

        #endregion

        #region Logger
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(LorvitorFileFormat));
        #endregion
    }
}
