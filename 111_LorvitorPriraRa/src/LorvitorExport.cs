/*
 * Exports a recording into a folder. The recording info is written first, to RecordingInfo.bin.
 * Each signal is then written through SignalToFile using LorvitorFileFormat, with progress
 * reported after every signal.
 */
using System;
using System.IO;
using System.Threading;
using Lorvitor.ComponentModel;
using BraneRix.Data.Sqlite;
using BraneRix.DataEngine;

namespace Lorvitor.PriraRa
{
    public class LorvitorExport : ExportBase
    {
        #region Construction
        public LorvitorExport()
            : base()
        {
        }

        #endregion

        #region Methods

        #region protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress, CancellationToken token)
        protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress, CancellationToken token)
        {
            #region Export Recording Info to File
            exportRecordingInfo(path, info); 
            #endregion
            // Runs only after the info file has been written and its data object disposed.
            exportSignals(path, signals, period, progress);
        } 
        #endregion

        #region private static void exportRecordingInfo(string path, IRecordingInfo info)
        private static void exportRecordingInfo(string path, IRecordingInfo info)
        {
            using (IData data = DefaultData.Create(Path.Combine(path, "RecordingInfo.bin")))
            {
                // Assigns a new RecID and the current local time to the passed info before saving,
                // so both values are written with it.
                info.RecID = Guid.NewGuid().ToString();
                info.LastReadDate = new DateTime?(DateTime.Now);
                info.Save(data);
                // Subject properties go into the same data file, after the recording info.
                info.SubjectInfo.SaveProperties(data);
            }
        } 
        #endregion

        #region private static void exportSignals(string path, ISignal[] signals, Period period, IProgress<double> progress)
        private static void exportSignals(string path, ISignal[] signals, Period period, IProgress<double> progress)
        {
            SignalToFile writeSignalToFile= new SignalToFile(new LorvitorFileFormat());
            int writtenCount = 0;
            foreach (ISignal current in signals)
            {
                writeSignalToFile.WriteSignalToFile(current, period, path);
                writtenCount++;
                if (progress != null)
                {
                    // Reports the fraction done after each signal: with 4 signals, 0.25, 0.5, 0.75
                    // and 1.0. An empty array reports nothing.
                    progress.Report((double)writtenCount / (double)signals.Length);
                }
            }
        } 
        #endregion
        #endregion
    }
}
