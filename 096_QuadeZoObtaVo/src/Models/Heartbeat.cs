/*
 * Detects a lost device by sending periodic heartbeat requests and counting timer ticks that pass
 * with no reply. A timer sends a request on each tick. A background task started by Start waits on
 * the packet processor's heartbeat queue, and the two share the status and the miss counter. A
 * reply resets the counter; three consecutive unanswered ticks stop the timer and raise
 * DeviceDisconnected.
 */
using QuadeZo.ObtaVo.Enums;
using QuadeZo.ObtaVo.Models.Requests;
using log4net;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace QuadeZo.ObtaVo.Models
{
    public class Heartbeat
    {
        public const int MissedHeartbeatsAllowed = 3;
        public event EventHandler DeviceDisconnected;

        private readonly System.Timers.Timer heartbeatTimer;
        private readonly Action<byte[]> sendToDevice;
        private readonly PacketProcessor packetProcessor;
        private HeartBeatStatus status;
        private int noHeartbeatResponseCount;
        private readonly CancellationToken cancellationToken;
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);


        public Heartbeat(Action<byte[]> sendToDevice,
            PacketProcessor packetProcessor,
            int heartBeatIntervalMs,
            CancellationToken cancellationToken)
        {
            this.sendToDevice = sendToDevice;
            this.packetProcessor = packetProcessor;
            status = HeartBeatStatus.NotStarted;
            heartbeatTimer = new System.Timers.Timer(heartBeatIntervalMs);
            heartbeatTimer.Elapsed += SendHeartbeat;
            this.cancellationToken = cancellationToken;
        }


        /// <summary>
        /// Sends one request at once without marking it as sent, so the first timer tick never
        /// counts as a miss.
        /// </summary>
        public void Start()
        {
            SendHeartbeat();
            heartbeatTimer.Enabled = true;
            Run();
        }

        public void Stop()
        {
            heartbeatTimer.Enabled = false;
        }

        private void SendHeartbeat()
        {
            sendToDevice(new HeartbeatRequest(0).PacketBytes);
        }

        public HeartBeatStatus Status => status;

        private void SendHeartbeat(object o, ElapsedEventArgs ea)
        {
            SendHeartbeat();
            if (status == HeartBeatStatus.HeartBeatSent)
            {
                noHeartbeatResponseCount++;

                // Counting starts at the second tick: with no replies at all, ticks two, three and
                // four raise the count to 3 and disconnect on the fourth.
                if (noHeartbeatResponseCount >= MissedHeartbeatsAllowed)
                {
                    Stop();
                    DeviceDisconnected?.Invoke(this, EventArgs.Empty);
                }
            }

            status = HeartBeatStatus.HeartBeatSent;
        }

        private void Run()
        {
            //Process responses from the device.
            Task.Run(() =>
            {
                // The loop ends only after the timer is disabled and the current Take returns or
                // throws.
                while (heartbeatTimer.Enabled)
                {
                    try
                    {
                        packetProcessor.Heartbeats.Take(cancellationToken);
                        // Any reply taken from the queue counts, whatever its content.
                        status = HeartBeatStatus.HeartBeatReceived;
                        noHeartbeatResponseCount = 0;
                    }
                    catch (OperationCanceledException)
                    {
                        log.Debug("Heartbeat task was cancelled.");
                    }
                    catch (Exception e)
                    {
                        log.Error("Error getting data from BlockingCollection in the Heartbeat thread.", e);
                    }
                }
            }, cancellationToken);
        }
    }
}
