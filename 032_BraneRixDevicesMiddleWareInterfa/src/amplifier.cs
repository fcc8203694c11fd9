using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using BraneRix.ComponentModel;

namespace BraneRix.Devices.MiddleWareInterface
{
    /// <summary>
    /// Amplifier
    /// </summary>
    public class Amplifier : IDisposable
    {
        #region private members

        #region private fields

        private int _id;
        private int _ampID;

        private IntPtr _xpodGlobalBuffer;
		private short[] _xpodDataBuffer;

        private double[] _impedanceDataBuffer;

		private AmpVersion _version;

        private MiddleWare.EventCallbackHandler _eventHandler;
        private MiddleWare.SerialPortCallbackHandler _serialHandler;
        private MiddleWare.DataCallbackHandler _dataHandler;
        private MiddleWare.ImpedanceCallbackHandler _impedanceHandler;
        #endregion

        #region private events
        private EventHandler<AmplifierEventArgs> eventHandler;
        private EventHandler<AmplifierDataArgs> dataHandler;
        private EventHandler<AmplifierSerialArgs> serialHandler;
        private EventHandler<AmplifierImpedanceArgs> impedanceHandler;
        #endregion


        #region imports

         #region library loaded functions ---



        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetSelectedAmplifier")]
		private static extern int GetSelectedAmplifier(int id, IntPtr ptr, ref int ampID);

		[DllImport("MiddlewareWrapper.dll", EntryPoint = "Deblock")]
        private static extern int Deblock(int id);

		[DllImport("MiddlewareWrapper.dll", EntryPoint = "StartDataAcquisition")]
        private static extern int StartDataAcquisition(int id, uint dataPointPerBlock);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "StopDataAcquisition")]
        private static extern int StopDataAcquisition(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetPacketSize")]
        private static extern int GetPacketSize(int id, ref uint PacketSize);


        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetTimeBase")]
        private static extern int GetTimeBase(int id, ref uint pulSample, IntPtr pft);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetEEGAmpHPF")]
        private static extern int SetEEGAmpHPF(int id, uint HPF, byte bImmediate);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetEEGAmpHPF")]
        private static extern int GetEEGAmpHPF(int id, ref uint HPF);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "ConfigYolkChannels")]
        private static extern int ConfigYolkChannels(int id, IntPtr pSetup, Int32 nSize);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "DataAcquisitionLED")]
        private static extern int DataAcquisitionLED(int id, byte bOnOff);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetCurrentAmplifierStatus")]
        private static extern int GetCurrentAmplifierStatus(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetSleepXPodData")]
        private static extern int GetSleepXPodData(int id, IntPtr xPodData, uint nIndex);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetBlockCount")]
        private static extern int GetBlockCount(int id, ref int lBlockCount);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetSamplingRate")]
        private static extern int SetSamplingRate(int id, uint samplingRate);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetSamplingRate2")]
        private static extern int SetSamplingRate2(int id, uint samplingRate, uint dataPointsPerPackage);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetSamplingRate")]
        private static extern int GetSamplingRate(int id, ref uint samplingRate);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "StartEnumSampleRates")]
        private static extern int StartEnumSampleRates(int id, ref int numSupportedRates);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "NextEnumSampleRate")]
        private static extern int NextEnumSampleRate(int id, ref uint sampleRate);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetSequenceCount")]
        private static extern int SetSequenceCount(int id, uint seqCount);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetSequenceCount")]
        private static extern int GetSequenceCount(int id, ref uint seqCount);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "Alive")]
        private static extern int Alive(int id, ref byte alive);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "IsAcquiringData")]
        private static extern int IsAcquiringData(int id, ref byte bAcquiring);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "IsCollectingData")]
        private static extern int IsCollectingData(int id, ref byte bCollecting);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetAmpSettings")]
        private static extern int SetAmpSettings(int id);


        /// <summary>
        /// Discard any previos delegates supplied by client
        /// if this function called with null pointer, No further notifications will be processed by the client
        /// if this function is not called, Notifications is just silently ignored
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetProcessDataFunc")]
        private static extern int SetProcessDataFunc(int id, MiddleWare.DataCallbackHandler funcPtr);



        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetProcessImpFunc")]
        private static extern int SetProcessImpFunc(int id, MiddleWare.ImpedanceCallbackHandler funcPtr);


        /// <summary>
        /// Sets the pointer to the function to be called when the amplifier does a process event
        /// Discard any previos delegates supplied by client
        /// if this function called with null pointer,No further notifications will be processed by the client
        /// if this function is not called, Notifications is just silently ignored
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetProcessEventFunc")]
        private static extern int SetProcessEventFunc(int id, MiddleWare.EventCallbackHandler funcPtr);


        /// <summary>
        /// Sets the pointer to the function to be called when there is any data waiting to be read from any serial ports
        /// Discard any previos delegates supplied by client
        /// if this function called with null pointer,No further notifications will be processed by the client
        /// if this function is not called, Notifications is just silently ignored
        /// Since it is stupid that each port receives new data it insists on a new callback it is better 
        /// to leave this port at zero until you actually want serial functionality
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetSerialPortFunc")]
        private static extern int SetSerialPortFunc(int id, MiddleWare.SerialPortCallbackHandler funcPtr);


        /// <summary>
        /// Sets the catch up function
        /// Discard any previos delegates supplied by client
        /// if this function called with null pointer,No further notifications will be processed by the client
        /// if this function is not called, Notifications is just silently ignored
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetCatchUpFunc")]
        private static extern int SetCatchUpFunc(int id, MiddleWare.CatchUpCallbackHandler funcPtr);


        /// <summary>
        /// Sets the SPI data function
        /// Discard any previos delegates supplied by client
        /// if this function called with null pointer,No further notifications will be processed by the client
        /// if this function is not called, Notifications is just silently ignored
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetSPIDataFunc")]
        private static extern int SetSPIDataFunc(int id, MiddleWare.SPIDataCallbackHandler funcPtr);


        /// <summary>
        /// Sets the repeating serial function
        /// Discard any previos delegates supplied by client
        /// if this function called with null pointer,No further notifications will be processed by the client
        /// if this function is not called, Notifications is just silently ignored
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetRepeatingSerialFunc")]
        private static extern int SetRepeatingSerialFunc(int id, MiddleWare.RepeatingSerialCallbackHandler funcPtr);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "ResetDevice")]
        private static extern int ResetDevice(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "ResetVideoChip")]
        private static extern int ResetVideoChip(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "ResetBlueTooth")]
        private static extern int ResetBlueTooth(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "ResetElratro")]
        private static extern int ResetElratro(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "ResetAllDevices")]
        private static extern int ResetAllDevices(int id);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetChannelNumber")]
        private static extern int GetChannelNumber(int id, ref uint nChannelNum);





        /// <summary>
        /// Sets EEG channel to differential amplifier
        /// Equivalent to SetDifferentialMode()
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetEEGChanDifferentialMode")]
        private static extern int SetEEGChanDifferentialMode(int id, uint nChan, byte bDif, byte bImmediates);


        /// <summary>
        /// Sets DC mode
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetEEGChanDCMode")]
        private static extern int SetEEGChanDCMode(int id, byte bDC);


        /// <summary>
        /// Retrieves EEG channels settings
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetEEGChannelSettings")]
        private static extern int GetEEGChannelSettings(int id, uint nChannelID, ref byte bDif, ref byte bDC);


        /// <summary>
        /// Sets amplifier to do a calibration
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "Calibrate")]
        private static extern int Calibrate(int id, byte bStart);

        /// <summary>
        /// Sets calibration parameters
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetCalibrationParameters")]
        private static extern int SetCalibrationParameters(int id, int nWave, double dFreq, uint nAmpl);

        /// <summary>
        /// Gets calibration parameters
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetCalibrationParameters")]
        private static extern int GetCalibrationParameters(int id, ref int nWave, ref double dFreq, ref uint nAmpl);


        /// <summary>
        /// Sets calibration frequency
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetCalibrationFreq")]
        private static extern int SetCalibrationFreq(int id, uint nWave, double dFreq);

        /// <summary>
        /// starts enumeration of available impedance range thresholds
        ///must be called b4 any subsequent call to NextEnumImpRangeThreshold
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "StartEnumImpRangeThreshold")]
        private static extern int StartEnumImpRangeThreshold(int id);

        /// <summary>
        /// enumerates the next available impedance threshold
        /// if dThreshold == -1.0 (i.e. maximum double),
        /// it indicates that there is not any more thresholds to enumerate
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "NextEnumImpRangeThreshold")]
        private static extern int NextEnumImpRangeThreshold(int id, ref double dThreshold);


        /// <summary>
        /// Sets amplifier to do impedance test
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "Impedance")]
        private static extern int Impedance(int id, byte bStart, IntPtr pElectrode, uint nSize);


        /// <summary>
        /// Sets impedance threshold in k ohm
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetImpedanceThreshold")]
        private static extern int SetImpedanceThreshold(int id, double dThreshold);


        /// <summary>
        /// Gets impedance threshold in k ohm
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetImpedanceThreshold")]
        private static extern int GetImpedanceThreshold(int id, ref double dThreshold);




        /// <summary>
        /// Sets the received timetick and milliseconds
        /// and store it for latter usage from START marker
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetPhoticParameters")]
        private static extern int SetPhoticParameters(int id, Int32 dwRate, float fDurationMsec);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetPhoticParametersA")]
        private static extern int SetPhoticParametersA(int id, Int32 dwRate, float fDurationMsec, Int32 dwTickCount);

        /// <summary>
        /// Activates photic stimulation
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "Photic")]
        private static extern int Photic(int id, bool bOn);

        /// <summary>
        /// Gets and sets serial port baud rate
        /// after reset, ports will need baud rates( SetBaudRate()) that
        /// are different from defaults (19,200) for each port. 
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SetBaudRate")]
        private static extern int SetBaudRate(int id, uint nPort, uint nBaudRate);

        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetBaudRate")]
        private static extern int GetBaudRate(int id, uint nPort, ref uint nBaudRate);


        /// <summary>
        /// Writes serial I/O channels
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SerialWrite")]
        private static extern int SerialWrite(int id, uint nPort, IntPtr pBuffer, uint nCounts, ref uint nWritten);


        /// <summary>
        /// Reads serial I/O channels
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SerialRead")]
        private static extern int SerialRead(int id, uint nPort, IntPtr pBuffer, uint nBufferLength, ref uint nCount);


        /// <summary>
        /// Retrieves number of data available for the port
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "GetSerialDataCount")]
        private static extern int GetSerialDataCount(int id, uint nPort, ref uint nCount);

        /// <summary>
        /// discard all data that associated with the port from memory
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "FlushSerialData")]
        private static extern int FlushSerialData(int id, uint nPort);

        /// <summary>
        /// discard all data from memory
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "FlushAllSerialData")]
        private static extern int FlushAllSerialData(int id);


        /// <summary>
        /// This function can be used to send any command to amplifier
        /// The format of the command should be according SerialWrite
        ///
        /// This function assumes that the pointer to the
        /// struct contains all the info about the commands
        /// size.
        /// The minimum size is 3
        /// where the first and last one bytes are check sum
        /// and the size of the request
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "RawSerialWrite")]
        private static extern int RawSerialWrite(int id, IntPtr vData);

        /// <summary>
        /// Sends a serial command repeatedly
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "StartRepeatSerialCommand")]
        private static extern int StartRepeatSerialCommand(int id, uint nPort, IntPtr pBuffer, uint nCommandSize, uint nResponseSize, uint nDelayInMsec);

        /// <summary>
        /// Stops repeating the last serial command
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "StopRepeatSerialCommand")]
        private static extern int StopRepeatSerialCommand(int id);

        /// <summary>
        /// This functions sends a serial command to the amp and the calling thread becomes blocked until
        /// the amp responds or the command times out.
        /// If the amp responds, the response is the value returned from the function.
        /// If the command times out, the function returns NULL.
        /// 
        /// The memory the function returns must be deleted by the caller
        /// </summary>
        [DllImport("MiddlewareWrapper.dll", EntryPoint = "SendBlockedSerialCommand")]
        private static extern int SendBlockedSerialCommand(int id, uint nPort, IntPtr pBuffer, uint nCommandSize, uint nResponseSize, uint nTimeoutInMsec, IntPtr pResponseBuffer, uint nRequestSeqNum);



        #endregion

        #endregion

        #endregion


        /// <summary>
        /// Intialzie the amp object and settup all the glue events
        /// </summary>
        public Amplifier(int id, int ampID)
        {
            this._id = id;
            this._ampID = ampID;

            // The native call fills this unmanaged block and 110 shorts (220 bytes) are copied out
            // of it into _xpodDataBuffer; the extra bytes leave headroom, so the allocation must
            // stay at least 220 bytes.
            this._xpodGlobalBuffer = Marshal.AllocHGlobal(230);
            this._xpodDataBuffer = new short[110];

            // Impedance results are copied into this fixed buffer of 60 values, and larger reports
            // are cut to 60.
            this._impedanceDataBuffer = new double[60];

            // Each callback delegate is kept in a field for the object's lifetime so the garbage
            // collector cannot reclaim it while native code still holds the function pointer;
            // passing a temporary delegate would leave the driver calling freed memory.
            _eventHandler = new MiddleWare.EventCallbackHandler(this.OnEvent);
            // Only the event callback is registered at construction; data, serial and impedance
            // callbacks are attached in StartAcquisition and detached in StopDataAcquisition.
            SetProcessEventFunc(this._id, this._eventHandler);

            _dataHandler = new MiddleWare.DataCallbackHandler(this.OnData);
            _serialHandler = new MiddleWare.SerialPortCallbackHandler(this.OnSerialData);
            _impedanceHandler = new MiddleWare.ImpedanceCallbackHandler(this.OnImpedanceEvent);
        }


        /// <summary>
        /// Event that will occur when the amp does anything to indicate that some events have occurred
        /// Will be called from dll
        /// </summary>
        public event EventHandler<AmplifierEventArgs> Event
        {
            add { eventHandler += value; }
            remove { eventHandler -= value; }
        }



        /// <summary>
        /// Event that occurs when there is a new block of data from the amp
        /// will be called from the dll
        /// </summary>
        public event EventHandler<AmplifierDataArgs> Data
        {
            add { dataHandler += value; }
            remove { dataHandler -= value; }
        }


        /// <summary>
        /// Event that occurs when there is new serial port data
        /// Will be called by the dll
        /// </summary>
        public event EventHandler<AmplifierSerialArgs> Serial
        {
            add { serialHandler += value; }
            remove { serialHandler -= value; }
        }


        /// <summary>
        /// Event that occurs when the amp is done with impedance measurement
        /// </summary>
        public event EventHandler<AmplifierImpedanceArgs> ImpedanceUpdate
        {
            add { impedanceHandler += value; }
            remove { impedanceHandler -= value; }
        }





        /// <summary>
        /// Removes all events before teminating
        /// </summary>
        public void Dispose()
        {

            // Discards all call backs
            SetProcessEventFunc(this._id, null);
            // Every native callback is cleared before the unmanaged buffer is freed, so no late
            // callback can reach a disposed object or its freed memory.
            SetProcessDataFunc(this._id, null);
            SetSerialPortFunc(this._id, null);
            SetProcessImpFunc(this._id, null);

            // The pointer is cleared after freeing, so a second call frees nothing.
            Marshal.FreeHGlobal(this._xpodGlobalBuffer);
            this._xpodGlobalBuffer = IntPtr.Zero;

        }









        /// <summary>
        /// Gets the device info
        /// </summary>
        public DeviceInfo Info
        {
            get
            {
                // DeviceInfo.DI is marshalled through unmanaged memory; DestroyStructure in the
                // finally block releases any memory owned by its marshalled fields before the
                // block itself is freed.
                IntPtr tmpdi = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DeviceInfo.DI)));
                try
                {
                    // The middleware's device status is refreshed first so the selected
                    // amplifier's info is current.
                    MiddleWare.Instance.UpdateDeviceStatus();
                    // The native call may update _ampID through the ref parameter.
                    MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetSelectedAmplifier(this._id, tmpdi, ref this._ampID), "Failed to retreive info for device");
                    DeviceInfo deviceinfo = new DeviceInfo((DeviceInfo.DI)Marshal.PtrToStructure(tmpdi, typeof(DeviceInfo.DI)));
                    return deviceinfo;
                }
                finally
                {
                    Marshal.DestroyStructure(tmpdi, typeof(DeviceInfo.DI));
                    Marshal.FreeHGlobal(tmpdi);
                }
            }
        }

        /// <summary>
        /// Gets device version
        /// </summary>
        public AmpVersion Version
        {
            get
            {
                // The version is built on first use and then cached for the object's lifetime.
                if (this._version == null)
                    this._version = new AmpVersion(this._id);

                return this._version;
            }
        }


        #region property helpers



        /// <summary>
        /// Gets if the device is alive
        /// </summary>
        public bool IsAlive
        {
            get
            {
                byte temp = 0;
                MiddleWareUtilities.ProcessMiddlewareErrorCodes(Alive(this._id, ref temp), "Failed to get if device is alive");
                // Any nonzero byte from the driver counts as true.
                return (temp == 0) ? false : true;
            }
        }


        /// <summary>
        /// Gets if the device is currently with-holding data
        /// </summary>
        public bool IsAcquiring
        {
            get
            {
                byte temp = 0;
                MiddleWareUtilities.ProcessMiddlewareErrorCodes(IsAcquiringData(this._id, ref temp), " Failed to gt if device is acquiring data");
                return (temp == 0) ? false : true;
            }
        }


        /// <summary>
        /// Gets if the device is collecting any data available
        /// </summary>
        public bool IsCollecting
        {
            get
            {
                byte temp = 0;
                MiddleWareUtilities.ProcessMiddlewareErrorCodes(IsCollectingData(this._id, ref temp), " Failed to gt if device is collecting data");
                return (temp == 0) ? false : true;
            }
        }


        #endregion



        /// <summary>
        /// Yields the thread to provide sufficient time for the buffer data on the amp
        /// </summary>
        public void Disconnect()
        {
            // This only sleeps for 200 ms on the calling thread; it does not stop acquisition or
            // clear callbacks.
            System.Threading.Thread.Sleep(200);
        }


        /// <summary>
        /// Starts amp data acquisition
        /// Attaches all glue function for other events
        /// </summary>
        public void StartAcquisition(int blocksPerUpdate)
        {
            // Pending serial bytes are discarded before callbacks attach so the first serial
            // notification only carries data from this session.
            FlushAllSerialData(this._id);
            // Callbacks are attached before acquisition starts so the first data block is not
            // lost.
            SetProcessDataFunc(this._id, this._dataHandler);
            SetSerialPortFunc(this._id, this._serialHandler);
            SetProcessImpFunc(this._id, this._impedanceHandler);

            // blocksPerUpdate is cast straight to uint, so a negative value becomes a very large
            // count.
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(StartDataAcquisition(this._id, (uint)blocksPerUpdate), "Failed to start data acquisition");

        }


        /// <summary>
        /// Stops data acquisition 
        /// Removes the glue event functions for other events
        /// </summary>
        public void StopDataAcquisition()
        {
            // Acquisition is stopped first and callbacks are cleared after it; if stopping fails,
            // the exception skips the clearing and the callbacks stay attached.
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(StopDataAcquisition(this._id), "FAiled to stop data acquisition");
            SetProcessDataFunc(this._id, null);
            SetSerialPortFunc(this._id, null);
            SetProcessImpFunc(this._id, null);
        }


        /// <summary>
        /// Get the sampling rate
        /// </summary>
        public uint GetSamplingRate()
        {
            uint samplingRate = 0;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetSamplingRate(this._id, ref samplingRate), "Failed to get the sampling rate");
            return samplingRate;
        }


        /// <summary> 
        /// Sets the sampling rate
        /// </summary>
        public void SetSamplingRate(uint samplingRate)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetSamplingRate(this._id, samplingRate), "Failed to set the sampling rate");
        }


        /// <summary>
        /// Sets sampling rate and package size
        /// </summary>
        public void SetSamplingRate(uint samplingRate, uint samplesPerPackage)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetSamplingRate2(this._id, samplingRate, samplesPerPackage), "FAiled to set sampling rate and samples per package");
        }


        /// <summary>
        /// Gets all the available sampling rates
        /// </summary>
        public uint[] GetAvailableSamplingRates()
        {
            List<uint> sampleRates = new List<uint>();
            int numSupportedRates = 0;

            MiddleWareUtilities.ProcessMiddlewareErrorCodes(StartEnumSampleRates(this._id, ref numSupportedRates), "Failed to start sampling rate enumeration");
            // Exactly numSupportedRates entries are requested; if the count is zero or negative,
            // the result is an empty array.
            for (int i = 0; i < numSupportedRates; i++)
            {
                uint tempSampleRate = 0;

                MiddleWareUtilities.ProcessMiddlewareErrorCodes(NextEnumSampleRate(this._id, ref tempSampleRate), "FAiled to get next sampling rate");

                // Zero rates from the driver are skipped, so the array can be shorter than the
                // reported count.
                if (tempSampleRate != 0)
                    sampleRates.Add(tempSampleRate);

            }

            return sampleRates.ToArray();
        }





        /// <summary>
        /// Sets number of sequencce check per block, 0 auto detect by middle ware
        /// </summary>
        public void SetSequenceCount(uint seqCount)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetSequenceCount(this._id, seqCount), "Failed to set sequence count");
        }




        /// <summary>
        /// Gets sequence count
        /// </summary>
        public uint GetSequenceCount()
        {
            uint temp = 0;

            MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetSequenceCount(this._id, ref temp), "Failed to get sequence count");

            return temp;

        }




        /// <summary>
        /// Set diffrential mode for the channle specified
        /// </summary>
        public void SetDifferentialMode(int channelNumber, bool diffrential, bool immediates)
        {
            // Only channels 23 to 31 are accepted; any other number returns silently without an
            // error.
            if (channelNumber < 23 || channelNumber > 31)
                return;

            byte db = (diffrential == true ? (byte)1 : (byte)0);
            byte ib = (immediates == true ? (byte)1 : (byte)0);

            // Channel numbers are 1-based here and 0-based for the driver, so channel 23 is sent
            // as 22.
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetEEGChanDifferentialMode(this._id, (uint)(channelNumber - 1), db, ib), "Failed to set eeg diffrential mode");
        }



        /// <summary>
        /// Sets the eeg high pass filter
        /// </summary>
        public void SetEEGHighPassFilter(bool highPassFilter, bool immediate)
        {
            // The filter flag goes to the driver as a uint of 0 or 1.
            uint hpf = (uint)(highPassFilter == true ? 1 : 0);
            byte imd = (immediate == true ? (byte)1 : (byte)0);

            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetEEGAmpHPF(this._id, hpf, imd), "Failed to set eeg hpf");
        }




        /// <summary>
        /// Gets serial port baud rate
        /// </summary>
        public uint GetSerialBaudRate(uint port)
        {
            uint temp = 0;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetBaudRate(this._id, port, ref temp), "Failed to get baud rate for serial port: " + port.ToString());
            return temp;
        }


        /// <summary>
        /// Sets serial port port baud rate
        /// </summary>
        public void SetSerialBaudRate(uint port, uint baudRate)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetBaudRate(this._id, port, baudRate), "Failed to set baud rate for serial port: " + port.ToString());
        }


        /// <summary>
        /// resets the amp settings to defaults
        /// </summary>
        public void SetAmplifierSettings()
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetAmpSettings(this._id), "Failed to set amp settings");
        }


        /// <summary>
        /// Writes serial port
        /// </summary>
        public void WriteSerial(uint port, byte[] buffer)
        {
            // The managed bytes are copied into unmanaged memory for the native write; if the
            // write fails, the exception skips FreeHGlobal.
            IntPtr tmpBuffer = Marshal.AllocHGlobal(buffer.Length);
            Marshal.Copy(buffer, 0, tmpBuffer, buffer.Length);

            uint written = 0;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SerialWrite(this._id, port, tmpBuffer, (uint)buffer.Length, ref written), "Failed to write to serial port: " + port.ToString());

            Marshal.FreeHGlobal(tmpBuffer);
        }



        /// <summary>
        /// Gets channle number
        /// </summary>
        public uint ChannelCount
        {
            get
            {
                uint temp = 0;
                MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetChannelNumber(this._id, ref temp), "Failed to retrieve channel number");
                return temp;
            }
        }




        /// <summary>
        /// Gets channle positive and negative references
        /// </summary>
        public ChannelInfo GetChannelInfo(uint channelNumber)
        {
            byte db = 0;
            byte ib = 0;

            MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetEEGChannelSettings(this._id, channelNumber, ref db, ref ib), "Filed to retrieve channel setting");

            // ChannelInfo takes the DC flag first and the differential flag second, which is the
            // reverse of the order the driver returns them in.
            ChannelInfo ci = new ChannelInfo(ib, db);

            return ci;
        }



        /// <summary>
        /// Sets channel info
        /// </summary>
        public void SetChannelInfo(uint channelNumber, ChannelInfo ci)
        {
            // The values are read but no native call is made, so nothing reaches the device.
            bool d = ci.Diffrential;
            bool dc = ci.DCFiltered;
        }



        /// <summary>
        /// Starts a dedusing impedence test, respons will be daliggned via ImpedanceUpdate
        /// </summary>
        public void StartImpedanceTest(bool[] channels)
        {
            // The driver always gets a 59-byte electrode array, one byte per electrode holding 1
            // to test and 0 to skip.
            IntPtr chnls = Marshal.AllocHGlobal(59);

            int i;
            byte tmp;

            // Entries after index 58 are ignored. If fewer than 59 flags are given, the remaining
            // bytes are set to 0.
            int channelCount = Math.Min(channels.Length, 59);

            for (i = 0; i < 59; i++)
            {
                tmp = (i < channelCount && channels[i]) ? (byte)0x01 : (byte)0x00;
                Marshal.WriteByte(chnls, i, tmp);
            }

            byte start = 0x01;

            // If the call fails, the exception skips FreeHGlobal below.
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(Impedance(this._id, start, chnls, 59), "Failed to start impedance test");

            Marshal.FreeHGlobal(chnls);
        }



        /// <summary>
        /// Stops impedance test
        /// </summary>
        public void StopImpedanceTest()
        {
            byte start = 0x00;
            // Stopping passes a null electrode array with size 0.
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(Impedance(this._id, start, IntPtr.Zero, 0), "Failed to stop impedance test");
        }








        /// <summary>
        /// Will call the corresponding events thta notfies subscribers
        /// </summary>
        private void OnEvent(int eventType, int data, IntPtr ptr)
        {
            // These handlers run on whatever thread the driver calls back on, so subscribers must
            // handle the threading themselves.
            if (eventHandler != null)
                eventHandler(this, new AmplifierEventArgs(eventType, data, ptr));
        }


        /// <summary>
        /// Called from dll
        /// </summary>
        private void OnData(int blockID, IntPtr dataBuffer, uint byteSize, IntPtr ptr)
        {
            if (dataHandler != null)
                dataHandler(this, new AmplifierDataArgs(blockID, dataBuffer, byteSize, ptr));
        }


        /// <summary>
        /// Called from dll
        /// </summary>
        private void OnImpedanceEvent(IntPtr impedanceBuffer, uint sizedata, IntPtr ptr)
        {
            Console.WriteLine("Impedance: " + sizedata.ToString());
            // A null buffer is logged and ignored, and no event is raised.
            if (impedanceBuffer == IntPtr.Zero)
            {
                Console.WriteLine("Pointer NULL");
                return;
            }

            if (impedanceHandler != null)
            {
                // Reports are capped at the buffer length, for example a size of 64 gives 60
                // copied values.
                int count = (int)Math.Min(sizedata, (uint)this._impedanceDataBuffer.Length);
                Marshal.Copy(impedanceBuffer, this._impedanceDataBuffer, 0, count);
                // The same array is reused on every event, so listeners must copy the values they
                // want to keep before the next report arrives.
                impedanceHandler(this, new AmplifierImpedanceArgs(this._impedanceDataBuffer, count));
            }
        }


        /// <summary>
        /// Called from dll
        /// </summary>
        private void OnSerialData(uint port, uint size, IntPtr ptr)
        {
            // The driver reports how many bytes are waiting; the read is given exactly that much
            // room.
            IntPtr dataBuffer = Marshal.AllocHGlobal((int)size);

            uint counts = 0;
            SerialRead(this._id, port, dataBuffer, size, ref counts);
            // counts is capped at the buffer size so the copy cannot read past the allocation.
            if (counts > size)
                counts = size;

            byte[] buffer = new byte[(long)counts];
            Marshal.Copy(dataBuffer, buffer, 0, (int)counts);
            Marshal.FreeHGlobal(dataBuffer);

            if (serialHandler != null)
                serialHandler(this, new AmplifierSerialArgs((int)port, buffer, (int)size));
        }


        /// <summary>
        /// Gets xpod data
        /// </summary>
        public bool ProcessXPodData(int index)
        {
            // The native result is returned as a success flag, but the 110 values are copied every
            // time, even when the call fails.
            int result = GetSleepXPodData(this._id, this._xpodGlobalBuffer, (uint)index);
            Marshal.Copy(this._xpodGlobalBuffer, this._xpodDataBuffer, 0, 110);
            return (result == 0);
        }




        /// <summary>
        /// The buffered xpod data
        /// </summary>
        public short[] XPodDataBuffer
        {
            // The same array is returned every time and is overwritten by each ProcessXPodData
            // call.
            get { return _xpodDataBuffer; }
        }






        /// <summary>
        /// Turns on and off amp LED
        /// </summary>
        public void AmplifierLED(bool state)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(DataAcquisitionLED(this._id, state ? (byte)1 : (byte)0), "Failed to set acquisition LED");
        }



        /// <summary>
        /// Gets packet size
        /// </summary>
        public int PacketSize
        {
            get
            {
                uint size = 0;
                MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetPacketSize(this._id, ref size), "Failed to get packet size");
                // The uint size is cast to int, so values above int.MaxValue come out negative.
                return (int)size;
            }
        }



        /// <summary>
        /// Resests device
        /// </summary>
        public void Reset()
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(ResetDevice(this._id), "Failed to reset the device");
        }


        /// <summary>
        /// Resets elratro
        /// </summary>
        public void ResetElratro()
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(ResetElratro(this._id), "Failed to reset Elratro");
        }



        /// <summary>
        /// Sets amp calibration property
        /// </summary>
        public void SetCalibration(int waveType, double frequency, uint amplitude)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetCalibrationParameters(this._id, waveType, frequency, amplitude), "Failed to set calibration");
        }



        /// <summary>
        /// Gets calibration parameters
        /// </summary>
        public void GetCalibration(out int waveType, out double frequency, out uint amplitude)
        {
            int wave = 0;
            // These starting values are passed by ref and stay as they are if the driver leaves
            // them unchanged.
            double freq = 50.0;
            uint amp = 100;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(GetCalibrationParameters(this._id, ref wave, ref freq, ref amp), "Failed to get calibration parameters");

            waveType = wave;
            frequency = freq;
            amplitude = amp;
        }



        /// <summary>
        /// Starts calibration
        /// </summary>
        public void StartCalibration()
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(Calibrate(this._id, (byte)0x01), "Failed to start calibration");
        }



        /// <summary>
        /// Stops calibration
        /// </summary>
        public void StopCalibration()
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(Calibrate(this._id, (byte)0x00), "Failed to stop calibration");
        }



        /// <summary>
        /// Sets impedance threshold
        /// </summary>
        public void SetImpedanceThreshold(double threshold)
        {
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetImpedanceThreshold(this._id, threshold), "Failed to set impedance threshold");
        }
    }
}
