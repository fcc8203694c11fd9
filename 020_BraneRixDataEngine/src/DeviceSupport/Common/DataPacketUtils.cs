/*
 * Turns a binary-large-object packet that carries a JSON biocalibration entry into a one-second
 * technician marker and writes it to the recording. The blob is decoded as UTF-8 JSON, and only
 * entries of type 1 become markers, placed at the packet's microsecond time after the device epoch
 * constant.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using log4net;
using Newtonsoft.Json;
using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport.Common
{
    public class DataPacketUtils
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(DataPacketUtils));

        public static void ProcessBinaryLargeObject(IRecordingWriter recordingWriter, LorvitorPacket packet)
        {
            var objectPacket = packet as LorvitorPacketBinaryLargeObject;
            // Packets of any other type fail the cast and are skipped without logging.
            if (objectPacket != null)
            {
                try
                {
                    var biocalEntry = JsonConvert.DeserializeObject<BioCalEntry>(UTF8Encoding.UTF8.GetString(objectPacket.Blob));

                    if (biocalEntry != null)
                    {
                        // A null result, such as a blob holding JSON null, writes nothing, and so
                        // does any type other than 1.
                        if (biocalEntry.Type == 1)
                        {
                            // Time is in microseconds: a Time of 2,500,000 adds 2.5 s, so the
                            // marker starts at 1970-01-01 00:00:02.5.
                            var marker = new Marker(new Lorvitor.ComponentModel.Period(LorvitorDeviceConstants.Device_TimeOffset.AddSeconds(objectPacket.Time * 0.000001d), TimeSpan.FromSeconds(1.0)), Lorvitor.ComponentModel.FullTypes.Technician.BioCal);
                            marker.Properties.Add("notes", biocalEntry.Data.Step);
                            marker.Properties.Add("autosize", "");
                            marker.Properties.Add("biocal", "");
                            marker.Properties.Add("stepid", biocalEntry.Data.ID);
                            recordingWriter.WriteEvent(marker);
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    _logger.Info("Biocal event save thread aborted");
                }
                catch (Exception e)
                {
                    // Other failures, such as malformed JSON or a missing Data object, are logged
                    // and swallowed, so the caller carries on with later packets.
                    _logger.Error("Error saving biocal event", e);
                }
            }
        }
    }
}
