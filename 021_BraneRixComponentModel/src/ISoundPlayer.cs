/*
 * Playback control for sound tied to recording time: Start takes a DateTime, and IsValidTime
 * checks a time stamp.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface ISoundPlayer
    {
        void Dispose();
        void Start(DateTime currentTime);
        void Stop();
        void Pause();
        void Resume();
        void Reset();
        bool IsValidTime(DateTime timeStamp);
        bool IsPlaying { get; }
        DateTime CurrentTime { get; set; }
    }
}
