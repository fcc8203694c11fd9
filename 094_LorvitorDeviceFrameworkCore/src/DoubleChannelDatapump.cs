/*
 * Presents two DataPumps for one device as a single IDataPump: one runs on the data-producing
 * stream, the other on the command channel. Start, Stop and Dispose go to both, writes go to the
 * command pump, and connection checks and DataTimeout apply to the data pump only. A connection
 * loss on the data pump is re-raised from this wrapper with its own device ID, which the
 * dispatcher turns into a reconnect.
 */
#region Usings

using System;
using System.IO;
using Lorvitor.ComponentModel;

#endregion

namespace Lorvitor.DeviceFrameworkCore
{
    public class DoubleChannelDatapump : IDataPump, IDisposable
    {
        private readonly DataPump commandPump;
        private readonly DataPump dataPump;
        private TimeSpan dataStreamNotStartedTimeout;
        private int deviceInstanceId;
        private Dispatcher dispatcher;

        public DoubleChannelDatapump(string deviceName, int deviceId, Stream dataStream, Stream commandStream)
        {
            dataPump = new DataPump(deviceName, deviceId, dataStream, StreamSource.DataProducing);
            dataPump.ConnectionLost += OnDataPumpConnectionLost;

            commandPump = new DataPump(deviceName, deviceId, commandStream, StreamSource.CommandChannel);
            // The command pump gets a fixed 5-minute timeout that the DataTimeout property never
            // changes.
            commandPump.DataTimeout = TimeSpan.FromMinutes(5);
            SetDeviceInstanceId(deviceId);
        }

        #region IDataPump Members

        /// <summary>
        /// Only the data pump's loss is subscribed, so a failure on the command channel does not
        /// raise this event.
        /// </summary>
        public event EventHandler<OnlinePumpConnectionLostEventArgs> ConnectionLost;

        public TimeSpan DataTimeout
        {
            get { return dataPump.DataTimeout; }
            set { dataPump.DataTimeout = value; }
        }

        /// <summary>
        /// Stored here only; neither inner pump receives it.
        /// </summary>
        public TimeSpan DataStreamNotStartedTimeout
        {
            get { return dataStreamNotStartedTimeout; }
            set { dataStreamNotStartedTimeout = value; }
        }

        /// <summary>
        /// Setting the dispatcher passes it on to both inner pumps.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return dispatcher; }
            set
            {
                dispatcher = value;
                dataPump.Dispatcher = dispatcher;
                commandPump.Dispatcher = dispatcher;
            }
        }

        public int DeviceInstanceId
        {
            get { return deviceInstanceId; }
        }


        public void Start()
        {
            if (dataPump != null)
            {
                dataPump.Start();
            }

            if (commandPump != null)
            {
                commandPump.Start();
            }
        }

        public void Stop()
        {
            if (dataPump != null)
            {
                dataPump.Stop();
            }

            if (commandPump != null)
            {
                commandPump.Stop();
            }
        }

        public void Write(byte[] data)
        {
            if (commandPump != null)
            {
                commandPump.Write(data);
            }
            else if (dataPump != null)
            {
                dataPump.Write(data);
            }
        }

        public void Dispose()
        {
            if (dataPump != null)
            {
                dataPump.Dispose();
            }

            if (commandPump != null)
            {
                commandPump.Dispose();
            }
        }

        public void CheckConnection()
        {
            if (dataPump != null)
            {
                dataPump.CheckConnection();
            }
        }

        #endregion

        private void SetDeviceInstanceId(int id)
        {
            deviceInstanceId = id;
        }

        private void OnDataPumpConnectionLost(object sender, OnlinePumpConnectionLostEventArgs e)
        {
            ConnectionLost?.Invoke(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
        }
    }
}
