/*
 * Event data carrying one recording, fixed at construction and read-only afterwards.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class RecordingArgs : EventArgs
    {
        private IRecording _recording;

        public RecordingArgs(IRecording recording)
        {
            _recording = recording;
        }

        public IRecording Recording { get { return _recording; } }
    }
}
