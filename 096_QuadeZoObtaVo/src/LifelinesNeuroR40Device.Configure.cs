using Lorvitor.ComponentModel;
using QuadeZo.ObtaVo.Models;

namespace QuadeZo.ObtaVo
{
    // The configuration step Initialize runs in the background (written from its callers and the fields it sets).
    public partial class LifelinesNeuroR40Device
    {
        /// <summary>
        /// Writes the header to the amplifier and reads it back; when the replies match, the channels go to the
        /// recording, the heartbeat and the data loop start and the amplifier is asked to stream.
        /// </summary>
        private void ConfigureDevice(EdfHeader header)
        {
            configManager.ConfigureAndValidate();
            if (configManager.Status != ConfigurationStatus.Valid)
            {
                SetStatus(OnlineStatus.Error, i.bo(-998816610));
                return;
            }

            edfHeader = header;
            WriteChannelInfo(header);
            initialized = true;
            StartHeartbeat();
            StartDataTask();
            StartStreaming();
            SetStatus(OnlineStatus.Ready, null);
        }
    }
}
