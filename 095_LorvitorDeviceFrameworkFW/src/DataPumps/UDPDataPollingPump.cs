/*
 * Polls a UDP device on a background thread and forwards each reply to a Dispatcher as a
 * timestamped package. Start launches ReadData, which repeatedly sends the ASCII-encoded poll
 * message through ExecuteUDPPoll, dispatches any non-empty reply and then waits out the rest of
 * the poll interval on an AutoResetEvent. The loop ends when _continueFlag is cleared: either by
 * Stop, which also signals the event so the wait ends early, or by the data timeout or an I/O
 * failure, both of which raise ConnectionLost. Write reuses the same send-and-wait exchange on the
 * caller's thread.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkFW.Models;
using Lorvitor.DeviceFrameworkCore;

namespace Lorvitor.DeviceFrameworkFW.DataPumps
{
    public class UDPDataPollingPump : IDataPump
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(UDPDataPollingPump));
        /// <summary>
        /// Signalled only by Stop to cut the wait between polls short; being auto-reset, one Set
        /// releases one wait and the event rearms itself.
        /// </summary>
        private readonly AutoResetEvent _resetEventIsAlive = new AutoResetEvent(false);
        private readonly TimeSpan _threadJoinTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Volatile because Start and Stop write it on the caller's thread while the loop reads it
        /// on the read thread, which also clears it itself on timeout or socket failure.
        /// </summary>
        private volatile bool _continueFlag;
        private Thread _readThread;
        private TimeSpan _dataTimeout = TimeSpan.FromSeconds(30);
        private readonly TimeSpan _pollInterval;
        private readonly string _pollMessage;
        private readonly IPAddress _ipAddress;
        private readonly int _port;

        public UDPDataPollingPump(int deviceId, UDPSettings udpSettings)
        {
            Log.InfoFormat("Info (UDP Polling) for {0}", deviceId);
            DeviceInstanceId = deviceId;
            _pollInterval = udpSettings.PollInterval;
            _pollMessage = udpSettings.PollMessage;
            // IPAddress.Parse throws FormatException for a malformed address, so a bad setting
            // fails at construction rather than on the first poll.
            _ipAddress = IPAddress.Parse(udpSettings.IPAddress);
            _port = udpSettings.Port;
        }

        public event EventHandler<OnlinePumpConnectionLostEventArgs> ConnectionLost;

        public int DeviceInstanceId { get; private set; }

        public string PollingMessage { get; private set; }

        public Dispatcher Dispatcher
        {
            get; set;
        }

        public TimeSpan DataTimeout
        {
            get
            {
                return _dataTimeout;
            }

            set
            {
                _dataTimeout = value;
            }
        }

        public TimeSpan DataStreamNotStartedTimeout
        {
            get; set;
        }

        public void Dispose()
        {
            // The flag is already false after Stop or after the loop ended on timeout or error, so
            // Dispose does nothing in those cases.
            if (_continueFlag)
            {
                Stop();
            }
        }

        public void Start()
        {
            Log.InfoFormat("Device {0}: Poll pump: Starting", DeviceInstanceId);
            // Set before the alive check, so a thread that cleared the flag itself but is still
            // inside its final wait sees it set again and keeps polling, and no second thread is
            // started.
            _continueFlag = true;

            if (_readThread != null && _readThread.IsAlive)
            {
                return;
            }

            _readThread = new Thread(ReadData);
            _readThread.Start();
        }

        public void ReadData()
        {
            var pollMessage = Encoding.ASCII.GetBytes(_pollMessage);
            // This stopwatch starts stopped, so Elapsed stays zero and the timeout cannot fire
            // until the first reply restarts it.
            var timeSinceLastData = new Stopwatch();
            var pollTimer = new Stopwatch();
            
            try
            {
                while (_continueFlag)
                {
                    pollTimer.Restart();
                    
                    var data = ExecuteUDPPoll(pollMessage);

                    if (data.Length > 0)
                    {
                        SendToDispatcher(data);
                        timeSinceLastData.Restart();
                    }

                    // Example: with the default 30 s, a device that answered once and then sent
                    // nothing for just over 30 s ends the loop here; the final wait still runs
                    // before the while condition is checked.
                    if (timeSinceLastData.Elapsed > DataTimeout)
                    {
                        Log.InfoFormat("Device: Data timeout ({0}), stopping", timeSinceLastData.Elapsed.TotalSeconds);
                        _continueFlag = false;
                        if (ConnectionLost != null)
                        {
                            ConnectionLost(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
                        }
                    }
                    
                    pollTimer.Stop();                    
                    // Waits for the remainder of the interval, at least 100 ms. Example: a 1000 ms
                    // interval and a poll that took 250 ms gives 750 ms; a poll that took 950 ms
                    // gives 50, raised to 100. A Set from Stop ends the wait at once.
                    _resetEventIsAlive.WaitOne(Math.Max(100, (int)(_pollInterval.TotalMilliseconds - pollTimer.ElapsedMilliseconds)));
                }
            }
            catch (Exception ex)
            {
                Log.Error("An exception occurred while trying to Poll on the UDP channel", ex);
                // Only I/O, socket and disposal errors count as a lost connection; everything else
                // propagates out of the thread.
                if (ex is System.IO.IOException || ex is SocketException || ex is ObjectDisposedException)
                {
                    _continueFlag = false;
                    if (ConnectionLost != null)
                    {
                        ConnectionLost(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
                    }
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                Log.Info("Poll thread stopping...");
            }
        }

        /// <summary>
        /// Sends the data as one request and dispatches whatever reply arrives within the poll
        /// window; it runs synchronously on the caller and opens its own socket.
        /// </summary>
        public void Write(byte[] data)
        {
            Log.DebugFormat("Device {0}: Writting data", DeviceInstanceId);
            byte[] udpData = ExecuteUDPPoll(data);
            SendToDispatcher(udpData);
        }

        public void CheckConnection()
        {
        }

        public void Stop()
        {
            Log.InfoFormat("Device {0}: Poll pump: Stopping...", DeviceInstanceId);
            _continueFlag = false;

            // A thread blocked in WaitOne or Sleep is still alive, so it is signalled and joined
            // as well.
            if (_readThread == null || !_readThread.IsAlive)
            {
                return;
            }

            _resetEventIsAlive.Set();

            // Gives the loop up to five seconds to see the cleared flag before the thread is
            // aborted.
            if (!_readThread.Join(_threadJoinTimeout))
            {
                Log.InfoFormat("Device {0}: Finished nicely, going to abort thread", DeviceInstanceId);
                try
                {
                    _readThread.Abort();
                }
                catch (ThreadAbortException)
                {
                    Log.Info("Thread Aborted");
                }
            }

            _readThread = null;
        }

        /// <summary>
        /// Returns one reply datagram, or an empty array when nothing arrives within about 200 ms;
        /// callers treat empty as no data.
        /// </summary>
        private byte[] ExecuteUDPPoll(byte[] udpData)
        {
            // Port 0 binds an ephemeral local port, and the client is disposed after every
            // exchange, so each poll uses a new socket.
            using (UdpClient client = new UdpClient(0))
            {
                byte[] retVal;
                IPEndPoint ep = new IPEndPoint(_ipAddress, _port);
                client.Send(udpData, udpData.Length, ep);
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
                DateTime readStart = DateTime.Now;
                // Checks Available every 20 ms until data is queued or 200 ms have passed, so the
                // call blocks for at most about 200 ms plus one sleep.
                while ((DateTime.Now - readStart).TotalMilliseconds < 200 && client.Available == 0)
                {
                    Thread.Sleep(20);
                }
                if (client.Available > 0)
                {
                    // Receive returns a single datagram and fills remoteEP with its sender.
                    retVal = client.Receive(ref remoteEP);
                    if (retVal.Length > 0)
                    {
                        return retVal;
                    }
                }
                return new byte[0];
            }
        }

        private void SendToDispatcher(byte[] data)
        {
            // Empty replies are dropped, so a Write that gets no response dispatches nothing;
            // Dispatcher must be assigned before any reply arrives.
            if (data.Length > 0)
            {
                var package = new SerializedPackage(DeviceInstanceId, data, DeviceClock.Now);
                Dispatcher.Dispatch(package);
            }

        }
    }
}
