/*
 * Models a floating-point waveform channel of an opened SON file and reports its kind as RealWave.
 * The waveform base class reads the scale, offset, unit, sampling rate and stop time from the file
 * when the channel is constructed.
 */
using System;

using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public sealed class RealWaveChannel : WaveformChannel
    {

        #region Constructors

        public RealWaveChannel(short fileHandle, int index, DateTime startTime)
            : base(fileHandle, index, startTime)
        {
        }

        #endregion


        #region Channel Implementation

        public override Constants.DataKind DataKind {
            get { return Constants.DataKind.RealWave; }
        }

        #endregion


        #region Waveform Channel Implementation

        public override double[] ReadSamples(DateTime startTime, DateTime stopTime)
        {
            return new double[0];
        }

        #endregion
    }
}
