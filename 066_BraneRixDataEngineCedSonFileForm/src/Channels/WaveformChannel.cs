/*
 * Base for channels that hold sampled data. Its constructor uses the shared file handle and
 * channel index to ask the SON library for the channel's last-item time, ADC scale, offset and
 * unit, and divide factor, and caches them as read-only values. Derived classes supply DataKind
 * and ReadSamples, which sessions call with a time window. The SonChannel constructor runs first,
 * so StartTime and the protected handle fields are set before these queries.
 */
using System;

using Lorvitor.ComponentModel;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public abstract class WaveformChannel : SonChannel
    {

        #region Member Variables

        private readonly float           scale;
        private readonly float           offset;
        private readonly string          unit;
        private readonly double          samplingRate;
        private readonly DateTime        stopTime;

        #endregion


        #region Constructors

        protected WaveformChannel(short fileHandle, int idx, DateTime startTime)
            : base(fileHandle, idx, startTime)
        {
            // Stop time is the channel's last tick count converted to seconds: 500000 ticks with a
            // base unit of 1e-6 and 10 microseconds per tick give 500000 × 1e-5 = 5 s after
            // StartTime.
            stopTime = this.StartTime.AddSeconds(SONApi.SONChanMaxTime(this._fileHandle, (ushort)this._channelIndex) * SONApi.SONTimeBase(this._fileHandle, 0) * SONApi.SONGetusPerTime(this._fileHandle));

            byte[] unitBuffer = new byte[6];
            ushort numberOfPoints = 0, numberOfPointsAtTheBegining = 0;
            SONApi.SONGetADCInfo(this._fileHandle, (ushort)this._channelIndex, ref this.scale, ref this.offset, unitBuffer, ref numberOfPoints, ref numberOfPointsAtTheBegining);
            this.unit = SonUtilities.BytesToString(unitBuffer);
            SIUnit volt = SIUnit.Parse(this.unit);
            // The parsed unit's ScaleFactor is folded into scale and offset, and its Unit text
            // replaces the raw text read from the file.
            this.scale *= (float)volt.ScaleFactor;
            this.offset *= (float)volt.ScaleFactor;
            this.unit = volt.Unit;

            // Samples per second are one over the product of seconds per tick and the channel
            // divide: 1e-5 s per tick with a divide of 10 gives 10000. A divide of zero yields
            // positive infinity, not an exception.
            this.samplingRate = (1d / (SONApi.SONTimeBase(this._fileHandle, 0) * SONApi.SONGetusPerTime(this._fileHandle) * SONApi.SONChanDivide(this._fileHandle, (ushort)this._channelIndex)));
        }

        #endregion


        #region Implementation

        public double Scale {
            get { return this.scale; }
        }

        public double Offset {
            get { return this.offset; }
        }

        public string Unit {
            get { return this.unit; }
        }

        public double SamplingRate {
            get { return this.samplingRate; }
        }

        public DateTime StopTime {
            get { return this.stopTime; }
        }

        public abstract double[] ReadSamples(DateTime startTime, DateTime stopTime);

        #endregion

    }
}
