/*
 * Plays from a given time, stops and pauses, exposes a nullable current time and checks whether a
 * timestamp is valid.
 */
using System;

namespace Lorvitor.ApplicationModel {
	public interface ISoundPlayer {
        void Dispose();
        void PlayFromTime(DateTime time);
		void Stop();
        void Pause();
		DateTime? CurrentTime { get; }

        bool IsValidTime(DateTime timeStamp);
	}
}
