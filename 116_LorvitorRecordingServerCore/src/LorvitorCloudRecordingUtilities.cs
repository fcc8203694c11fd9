/*
 * Two helpers for cloud recordings: one builds a signal from a recording file, and the other turns
 * a recording note category into the matching category of the notes contract.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.BraneRix.DataEngine.Interfaces;
using Lorvitor.ComponentModel.BraneRix.DataEngine.Signals;
using Lorvitor.ComponentModel.BraneRix.DataEngine.Utilities;
using Lorvitor.ComponentModel.StorageManagement;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes;
using Lorvitor.Core;
using Lorvitor.Core.DataContainer;
using Lorvitor.Core.Interfaces;
using Lorvitor.Database;
using Lorvitor.Database.SQLite;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Lorvitor.RecordingServerCore.Model.Markers;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Layout;
using Lorvitor.VideoUtilitiesFW;

namespace Lorvitor.RecordingServerCore
{
    static class LorvitorCloudRecordingUtilities
    {
        public static ISignal ParseSignalFromFile(string path)
        {
            // The reader opened here is passed into the returned signal.
            var fileReader = FileReader.GetFileReader(path, false);
            var loaderHeader = LorvitorLoader2.LoadHeader(fileReader);
            // Only headers newer than version 2 that have segments are accepted; for example, a
            // version 2 file, or a version 3 file without segments, yields null.
            if (loaderHeader == null || loaderHeader.Version <= 2 || !loaderHeader.HasSegments)
                return null;

            var template = loaderHeader.GetChannelTemplate(fileReader);
            var signal = new LorvitorSignal3(path, template, loaderHeader.GetSessions(fileReader, template),
                loaderHeader.GetSamplingRatePosition(), fileReader);
            // Sessions are recomputed only when the header asks for it.
            if (loaderHeader.UpdateSegments)
                signal.UpdateSessions();
            return signal;
        }

        public static NoteCategory MapCategory(RecordingNoteCategory category)
        {
            // Maps each of the three categories to the one with the same name; any other value
            // throws ArgumentOutOfRangeException.
            switch (category)
            {
                case RecordingNoteCategory.Patient:
                    return NoteCategory.Patient;
                case RecordingNoteCategory.Technician:
                    return NoteCategory.Technician;
                case RecordingNoteCategory.Interpretation:
                    return NoteCategory.Interpretation;
            }

            throw new ArgumentOutOfRangeException(nameof(category), category, null);
        }
    }
}
