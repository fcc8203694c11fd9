using System;
using System.IO;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;


namespace QuadeZo.QuadeZo.C1.Serial
{
    public class C1SerialDevice
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(C1SerialDevice));

        /// <summary>
        ///         Volatile flag to determine if message loops of incoming and outgoing messages are to keep running.
        /// </summary>
        private volatile bool _continueMessageProcessing;


        private IQuadeZoerialDeviceDecoder _decoder;
        private int _port;
        private Stream _serialStream;

        private Thread _streamReceiverThread;

        /// <summary>
        /// The decoder is handed every chunk read, tagged with this port so it can tell the source
        /// apart.
        /// </summary>
        public C1SerialDevice(int port, IQuadeZoerialDeviceDecoder decoder)
        {
            _decoder = decoder;
            _port = port;
        }


        /// <summary>
        ///         Start and initialize the message processors. Call this before using the other public methods.
        /// </summary>
        public void StartProcessors(Stream serialStream)
        {
            // The stream must be set before the receiver thread starts, since the loop reads it
            // without a null check.
            _serialStream = serialStream;
            _continueMessageProcessing = true;
            _Logger.Debug("Starting InvisiTAG serial stream processors");
            _streamReceiverThread = new Thread(StartStreamReceiver);
            _streamReceiverThread.Start();
        }

        /// <summary>
        ///         This function stops the message processing loops
        /// </summary>
        public void StopProcessors()
        {
            // Clearing the flag alone does not wake a blocked Read; closing or disposing the
            // stream from elsewhere raises the IO or disposed exception that ends the loop,
            // otherwise Join can wait indefinitely.
            _continueMessageProcessing = false;

            if (_streamReceiverThread != null)
            {
                _streamReceiverThread.Join();
            }
        }

        /// <summary>
        ///         Loop for processing incoming messages.
        /// </summary>
        private void StartStreamReceiver()
        {
            var buffer = new byte[8192];
            try
            {
                while (_continueMessageProcessing)
                {
                    // Only the bytes read this time are passed, since the decoder gets no count;
                    // a zero read means the stream has ended.
                    int read = _serialStream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                    {
                        break;
                    }
                    var data = new byte[read];
                    Array.Copy(buffer, data, read);
                    _decoder.ProcessPackage(_port, data, DeviceClock.Now);
                }
            }
            catch (Exception exc)
            {
                // Only IO and disposed exceptions count as a normal shutdown; any other exception
                // is rethrown and kills the receiver thread.
                if (exc is IOException || exc is ObjectDisposedException)
                {
                    _Logger.Info("I/O exception detected, thread is likely being terminated", exc);
                }
                else
                {
                    throw;
                }
            }
            // The stream is closed on both the flag exit and the IO exit, so the receiver thread
            // owns closing it.
            _serialStream.Close();
            _Logger.Info("Stream receiver thread terminating");
        }
    }
}
