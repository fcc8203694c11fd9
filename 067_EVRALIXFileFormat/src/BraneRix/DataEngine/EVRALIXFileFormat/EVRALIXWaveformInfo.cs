/*
 * Holds one waveform subrecord's timing and sampling values, fixed at construction; Duration and
 * EndTime are derived from the sample count and sampling rate.
 */
using System;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    
    /// <summary>
    /// Waveform Subrecord (Waveform Subrecord)
    /// </summary>
    public class EVRALIXWaveformInfo
	{
		uint _recordSize;
		DateTime _time;
		EVRALIXEnums.WaveformState _state;
		ushort _samplingRate;
		uint _burstLength;
		uint _samples;
		byte _compression;
		float _fullScale;

		internal EVRALIXWaveformInfo(uint recordSize, DateTime time, EVRALIXEnums.WaveformState state, ushort samplingRate, 
			uint burstLength, uint samples, byte compression, float fullScale)
		{
			_recordSize = recordSize;
			_time = time;
			_state = state;
			_samplingRate = samplingRate;
			_burstLength = burstLength;
			_samples = samples;
			_compression = compression;
			_fullScale = fullScale;
		}

		public uint RecordSize { get { return _recordSize; } }

		/// <summary>
		/// For example, 2560 samples at 256 Hz give 10 s; a sampling rate of zero makes
		/// TimeSpan.FromSeconds throw.
		/// </summary>
		public TimeSpan Duration { get { return TimeSpan.FromSeconds((double)NumberOfSamples / (double)SamplingRate); } }

		public DateTime Time { get { return _time; } }

		/// <summary>
		/// Time plus Duration, e.g. a 10:00:00 start with 10 s of samples ends at 10:00:10.
		/// </summary>
		public DateTime EndTime { get { return Time + Duration; } }

		public EVRALIXEnums.WaveformState State { get { return _state; } }

		public ushort SamplingRate { get { return _samplingRate; } }

		public uint BurstLength { get { return _burstLength; } }

		public uint NumberOfSamples { get { return _samples; } }

		public byte Compression { get { return _compression; } }

		public float FullScale { get { return _fullScale; } }
	}    
}
