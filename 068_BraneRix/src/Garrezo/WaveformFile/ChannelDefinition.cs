/*
 * Describes a channel by the time between its samples and by its storage info. The storage info
 * starts as a ScaledShortStorageInfo with that class's default raw range until something replaces
 * it.
 */
using System;

namespace Garrezo.WaveformFile
{
    public class ChannelDefinition
    {
        private TimeSpan _interSampleSpan;
        private IDataStorageInfo _dataStorageInfo;

        public ChannelDefinition()
        {
            DataStorageInfo = new ScaledShortStorageInfo();
        }

        public TimeSpan InterSampleSpan 
        {
            get { return _interSampleSpan; }
            set { _interSampleSpan = value; }
        }
        public IDataStorageInfo DataStorageInfo 
        { 
            get { return _dataStorageInfo; } 
            set { _dataStorageInfo = value; }
        }
    }
}
