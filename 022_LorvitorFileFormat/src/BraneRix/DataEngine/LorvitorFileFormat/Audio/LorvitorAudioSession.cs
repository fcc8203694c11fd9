using System;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat.Audio
{
    public class LorvitorAudioSession : Session, IDisposable
    {
        private LorvitorAudioSessionReader _reader;
        private FileFormat.LorvitorAudioLoader.LorvitorAudioHeader _header;

        /// <summary>
        /// creates an instance of this class
        /// </summary>
        /// <param name="header"></param>
        /// <param name="reader"></param>
        internal LorvitorAudioSession(FileFormat.LorvitorAudioLoader.LorvitorAudioHeader header, LorvitorAudioSessionReader reader)
            : base(header.TimeStamp, header.SamplingRate)
        {
            _reader = reader;
            _header = header;
        }


        #region IDisposable Members

        void IDisposable.Dispose()
        {
            if (_reader != null)
                _reader.Dispose();
        }

        #endregion

        public override long NumberOfSamples
        {
            get { return _reader.Length - _header.DataPosition; }
        }

        /// <summary>
        /// Reads samples from session
        /// </summary>
        /// <param name="index">index of start sample in session</param>
        /// <param name="length">length of buffer to return</param>
        /// <param name="options">ADC value conversion flags</param>
        /// <returns>signal values or an empty array if no data is available</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            index = Math.Max(0, Math.Min(index, NumberOfSamples));
            byte[] temp = null;
            temp = _reader.GetRawData(index, length);

            if (temp.Length > 0)
                return LorvitorAudioSessionReader.ConvertAudioSamples(temp);
            
            return new double[0];
        }
        public override DateTime StopTime { get { return StartTime.AddSeconds(NumberOfSamples/SamplingRate); } }
    }
}
