using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;

namespace BraneRix.DataEngine.DeviceSupport.Common
{
    /// <summary>
    /// The downloader the download devices call: reads each recorded file from the device, splits it into the device's framed packets
    /// (header checksum, payload checksum, type, size, payload) and hands them to the device data manager, which writes
    /// them through the recording's writer.
    /// </summary>
    public class RecordingDownloaderVersion3
    {
        private readonly LorvitorDeviceDataManager _dataManager;
        private volatile bool _cancelled;
        private bool _hasError = true;

        public event EventHandler<RecordingDownloadEventArgs> ProgressUpdate;

        public RecordingDownloaderVersion3(IRecordingWriter writer, string deviceId, string deviceSerial, Version deviceVersion)
        {
            _dataManager = new LorvitorDeviceDataManager
            {
                RecordingWriter = writer,
                DeviceId = deviceId,
                DeviceSerial = deviceSerial,
                FirmwareVersion = deviceVersion?.ToString(),
                IsOnline = false
            };
        }

        public bool IsDataDownloadComplete { get; private set; }

        public bool IsDownloadSuccessful => !_hasError;

        public void CancelDownload()
        {
            _cancelled = true;
        }

        /// <summary> Downloads the files in the order of the numbers in their names (Data_1, Data_2, ...). </summary>
        public void DownloadRecordingTo(Dictionary<string, long> files, IRecording recording, Func<string, IDeviceStream> openFile)
        {
            _hasError = false;
            var ordered = files.Keys.OrderBy(DeviceFileUtilities.GetIndexFromFile).ToList();
            var contents = ordered.Select(f => ReadAll(openFile, f)).ToList();
            double total = Math.Max(1, contents.Sum(b => b?.Length ?? 0)), done = 0;
            for (int i = 0; i < ordered.Count && !_hasError; i++)
            {
                if (_cancelled || contents[i] == null)
                {
                    _hasError = true;
                    break;
                }
                foreach (var packet in SplitPackets(contents[i]))
                {
                    _dataManager.AddPacket(packet, DateTime.Now);
                }
                done += contents[i].Length;
                ProgressUpdate?.Invoke(this, new RecordingDownloadEventArgs(done / total, 1, done / total, ordered[i], RecordingDownloadEventArgs.CopyStatus.CopyingData));
            }
            IsDataDownloadComplete = !_hasError;
            // each written signal's session is closed and the signal set offline
            foreach (var signal in recording.Signals.OfType<IWritableSignal>())
            {
                signal.ActiveSession?.Close();
                signal.IsOnlineRecording = false;
            }
        }

        /// <summary> A file's name tells no time of its own: no periods are known from the file list. </summary>
        public static Periods GetDownloadPeriods(string[] files)
        {
            return new Periods();
        }

        private static byte[] ReadAll(Func<string, IDeviceStream> openFile, string file)
        {
            using (var stream = openFile(file))
            {
                if (stream == null)
                {
                    return null;
                }
                var bytes = new byte[stream.Length];
                int read = 0, n;
                while (read < bytes.Length && (n = stream.Read(bytes, read, bytes.Length - read)) > 0)
                {
                    read += n;
                }
                return bytes;
            }
        }

        /// <summary> Packets whose checksums fail are skipped a byte at a time until a valid header is found again. </summary>
        private static IEnumerable<LorvitorPacket> SplitPackets(byte[] data)
        {
            int pos = 0;
            while (pos + LorvitorPacket.PACKET_HEADER_SIZE <= data.Length)
            {
                uint checksum = (uint)(data[pos + 1] | data[pos + 2] << 8);
                uint type = data[pos + 3];
                int size = data[pos + 4] | data[pos + 5] << 8;
                int end = pos + LorvitorPacket.PACKET_HEADER_SIZE + size;
                if (data[pos] != LorvitorRawDataContainer.CalculateHeaderChecksum(checksum, type, (uint)size) || end > data.Length)
                {
                    pos++;
                    continue;
                }
                var payload = new byte[size];
                Array.Copy(data, pos + LorvitorPacket.PACKET_HEADER_SIZE, payload, 0, size);
                if (LorvitorRawDataContainer.CalculateChecksum(payload, type) != checksum)
                {
                    pos++;
                    continue;
                }
                pos = end;
                var packet = LorvitorPacketBuilder.BuildPacket(new LorvitorRawDataContainer(payload, type));
                if (packet != null)
                {
                    yield return packet;
                }
            }
        }
    }
}
