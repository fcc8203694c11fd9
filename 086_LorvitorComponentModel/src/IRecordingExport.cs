/*
 * Contracts for exporting the signals and markers of a period to a path, with start, finish and
 * error events and progress reports, and for a plugin that creates exporters and describes their
 * file filter, extension and sampling rate needs.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IRecordingExport
    {
        event EventHandler<ExportEventArgs> ExportStarted;
        event EventHandler<ExportEventArgs> ExportFinished;
        event EventHandler<ExportEventArgs> ExportError;

        void Export(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress);
        void ExportAsync(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress);
        void Cancel();
    }

    public interface IRecordingExportPlugin : IPlugin
    {
        RecordingExportCaps Caps { get; }

        IRecordingExport CreateExport();

        string Filter { get; }

        string Extension { get; }

        string[] MainTypeFilters { get; }

        bool ForceSameSamplingRates { get; }

        /// <summary>
        /// Takes the same signals and period that Export receives and returns a size as an unsigned
        /// long.
        /// </summary>
        ulong GetExportedSize(ISignal[] signals, Period period);
    }
}
