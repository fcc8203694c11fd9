/*
 * Controls a networked C1 access point over HTTP and turns its reported remote devices into TCP
 * streams and data pumps for recording. Every device call builds a fresh C1NetworkCommunication
 * from ControlUri, the serial and the stored hashed password. Most calls copy a newly issued
 * password back into deviceInformation when NewPasswordSet is true. GetStatus caches the latest
 * status, which later supplies the device IP for TCP streams, the firmware version and the
 * recorder serial. The volatile isStopping flag lets Stop stop pump creation in GetDataPump, and
 * several start-type calls clear it again.
 */
using log4net;
using Lorvitor.CommonStrings;
using Newtonsoft.Json;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkCore;
using QuadeZo.QuadeZo.A1;
using QuadeZo.QuadeZo.A1.Enums;
using QuadeZo.QuadeZo.C1.Adc;
using QuadeZo.QuadeZo.Common;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using BraneRix.DataEngine.DeviceSupport;
using System.Security.Authentication;
using Lorvitor.PortableDevices;
using Newtonsoft.Json.Converters;


namespace QuadeZo.QuadeZo.C1
{
    /// <summary>
    /// Serves as both an access point and a parent device; the child list starts with one ADC
    /// device and can grow through AttachDevice.
    /// </summary>
    public class LorvitorC1AccessPoint : DeviceBase, IParentDevice, IAccessPoint, IDevice, IDisposable
    {
        #region fields

        private static readonly ILog Log = LogManager.GetLogger(typeof (LorvitorC1AccessPoint));
        /// <summary>
        /// Holds the last non-null status from GetStatus, even one with an error return code, and
        /// stays null until the first status call succeeds. CreateTcpStream reads the device IP
        /// from it.
        /// </summary>
        private C1Status lastStatus;

        /// <summary>
        /// Устройства C1 обычно доступны по пути:
        /// http://&lt;хост&gt;/lorvitor/device
        /// </summary>
        private Uri controlUri;

        /// <summary>
        /// Volatile because PrepareRecording builds pumps on parallel worker threads while Stop may
        /// set this flag from another thread.
        /// </summary>
        private volatile bool isStopping;

        /// <summary>
        /// Stream-type tags sent to the C1. GetDataPump matches Bluetooth channel settings against
        /// them to tell the command channel from the data channel.
        /// </summary>
        public const string LorvitorStreamtypeData = "LORVITOR-V2-DATA";
        public const string LorvitorStreamtypeCmd = "LORVITOR-V2-CMD";
        #endregion

        /// <summary>
        /// Readonly reference, but the list itself is exposed through ChildDevices and changed
        /// through AttachDevice.
        /// </summary>
        private readonly List<IDevice> childDevices;
        /// <summary>
        /// Raised once for each online child device when PrepareRecording runs, carrying its BDA,
        /// ID and Serial property values.
        /// </summary>
        public event DeviceBdaFoundHandler DeviceBdaFound;
        private readonly DeviceInformation deviceInformation;

        /// <summary>
        /// Set only from a status that reports a firmware version. Until then both NewFirmware
        /// properties return false.
        /// </summary>
        private Version firmwareVersion;
        /// <summary>
        /// настройки подключения
        /// </summary>
        private IStreamProvider streamProvider;

        #region .ctor

        /// <summary>
        /// deviceInformation is kept, not copied. Later calls overwrite its HashedPassword when the
        /// C1 issues a new one, so the caller sees the updated password.
        /// </summary>
        public LorvitorC1AccessPoint(DeviceInformation deviceInformation)
        {
            childDevices = new List<IDevice>();
            this.deviceInformation = deviceInformation;
            SerialNumber = deviceInformation.Serial;
            childDevices.Add(new C1AdcDevice(SerialNumber));
        }

        #endregion

        /// <summary>
        /// Устанавливает Имя устройства и комнаты
        /// </summary>
        /// <param name="roomName">Комната, к которой привязано устройство C1</param>
        public void SetRoomName(string roomName)
        {
            // Children are updated first, so a failing C1 call still leaves the child devices
            // renamed.
            ChildDevices.OfType<IParentDevice>().ToList().ForEach(child => child.SetRoomName(roomName));

            Log.Debug("SetC1RoomName: Устанавливаем комнату");
            // The room name is sent to the C1 as its friendly name. Unlike most calls here, a new
            // password is not read back.
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            c1.SetFriendlyName(roomName);
        }

        #region Public Properties

        /// <summary>
        /// Can be set before use to supply a different stream source. If it is still null,
        /// CreateTcpStream fills it with a NetworkStreamProvider on first use.
        /// </summary>
        public IStreamProvider StreamProvider
        {
            get
            {
                return this.streamProvider;
            }
            set
            {
                this.streamProvider = value;
            }
        }

        /// <summary>
        /// Writes go to the volatile field, so a value set here is seen right away by pump creation
        /// on other threads.
        /// </summary>
        public bool IsStopping
        {
            get
            {
                return this.isStopping;
            }
            set
            {
                this.isStopping = value;
            }
        }

        public bool ProvidesDataPumps
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reads and writes a static member of C1NetworkCommunication, so setting it changes the
        /// handler for every access point instance, not just this one.
        /// </summary>
        public System.Net.Http.HttpMessageHandler MessageHandler
        {
            get
            {
                return C1NetworkCommunication.MessageHandler;
            }
            set
            {
                C1NetworkCommunication.MessageHandler = value;
            }
        }

        public Uri ControlUri
        {
            get
            {
                return this.controlUri;
            }
            set
            {
                this.controlUri = value;
            }
        }

        public override void LoadProperties(PropertyBag properties)
        {
            base.LoadProperties(properties);
            if (properties.ValueExists("ControlURI"))
            {
                // The stored ControlURI value is used only as the host part of the URL. A value
                // that does not form a valid URI makes the Uri constructor throw here.
                ControlUri = new Uri(string.Format("http://{0}/lorvitor/device", properties["ControlURI"]));
            }
        }

        #endregion

        #region C1 network communication methods

        /// <summary>
        /// Makes one round trip to the device and updates three cached values from the reply:
        /// lastStatus, firmwareVersion and possibly the hashed password. Many other members call
        /// it, so each of them also refreshes these caches.
        /// </summary>
        public C1Status GetStatus()
        {
            var c1 = new C1NetworkCommunication(this.ControlUri, this.deviceInformation.Serial, this.deviceInformation.HashedPassword);
            var status = c1.GetC1Status();
            if (status == null)
            {
                // Exception during status update
                return null;
            }
            if (status.ReturnCode == ReturnCode.OK)
            {
                // A new password is saved only when the reply is OK.
                if (c1.NewPasswordSet)
                {
                    this.deviceInformation.HashedPassword = c1.Password;
                }
            }
            if (status.FirmwareVersion != null)
            {
                firmwareVersion = status.FirmwareVersion;
            }
            // Cached even when ReturnCode is not OK, so lastStatus can describe a failed call.
            this.lastStatus = status;
            return status;
        }

        /// <summary>
        /// Returns null when the license call fails. HasValidLicense treats that null as
        /// NotLicensed.
        /// </summary>
        public C1License GetLicense()
        {
            var c1 = new C1NetworkCommunication(this.ControlUri, this.deviceInformation.Serial, this.deviceInformation.HashedPassword);
            var license =  c1.GetC1License();
            if (license != null && c1.NewPasswordSet)
            {
                this.deviceInformation.HashedPassword = c1.Password;
            }
            return license;
        }

        public C1RecordingStatus GetRecordingStatus()
        {
            var c1 = new C1NetworkCommunication(this.ControlUri, this.deviceInformation.Serial, this.deviceInformation.HashedPassword);
            var recordingstatus =  c1.GetC1RecordingStatus();
            if (recordingstatus != null && c1.NewPasswordSet)
            {
                this.deviceInformation.HashedPassword = c1.Password;
            }
            return recordingstatus;
        }

        /// <summary>
        /// Maps a remote device to a local TCP port and opens a stream to it. The keys of
        /// RemoteDevices are C1 TCP ports and each value's Port is the serial or Bluetooth port.
        /// connectionType is used only for logging. Returns null on a failed status, when no port
        /// matches, or when the TCP connection fails.
        /// </summary>
        public Stream GetDeviceStream(int remotePort, string connectionType, string deviceName, bool isUsb = false)
        {
            Log.DebugFormat("GetDeviceStream: [Type: {0}] [Device: {1}]", connectionType, deviceName);
            // Kontrollera och uppdatera C1status först
            var c1Status = GetStatus();
            // The status must be OK before any stream is opened. This call also refreshes
            // lastStatus, and CreateTcpStream needs its DeviceIp.
            if (c1Status == null || c1Status.ReturnCode != ReturnCode.OK)
            {
                Log.Error(string.Format("GetDeviceStream: C1 returnerar fel i Statuscall. Return Code[{0}].", c1Status?.ReturnCode));
                return null;
            }

            this.UpdateDeviceStatusInformation();

            var tcpPort = -1;
            // For USB, remotePort is ignored and the last online entry wins. For example, with
            // online keys 5001 and 5002, port 5002 is used.
            if (isUsb)
            {
                foreach (KeyValuePair<int, RemoteDevice> pair in c1Status.RemoteDevices.Where(r => r.Value.ConnectionState == ConnectionState.Online))
                {
                    tcpPort = pair.Key;
                }
            }
            else
            {
                // Here only online entries whose Port equals remotePort count, and the last match
                // wins. A key of 0 or below counts the same as no match, because only positive
                // ports open a stream.
                foreach (KeyValuePair<int, RemoteDevice> kvp in c1Status.RemoteDevices.Where(r => r.Value.ConnectionState == ConnectionState.Online))
                {
                    if (kvp.Value.Port == remotePort)
                    {
                        tcpPort = kvp.Key;
                    }
                    
                }
            }
            // Skapa upp en TCP-koppling om inte TCP-porten är -1
            if (tcpPort > 0)
            {
                Log.DebugFormat("GetDeviceStream: Local Port Nr[{0}] Device[{1}]", tcpPort, deviceName);
                return this.CreateTcpStream(tcpPort);
            }
             return null;

        }

        /// <summary>
        /// Copies the cached firmware version into DeviceInfo as a four-part string.
        /// Version.ToString(4) throws when the version has fewer than four parts, and a null
        /// version also throws. Both cases are logged and DeviceInfo is left unchanged.
        /// </summary>
        private void UpdateDeviceStatusInformation()
        {
            if (this.lastStatus != null)
            {
                try
                {
                    this.DeviceInfo.FirmwareVersion = this.lastStatus.FirmwareVersion.ToString(4);
                }
                catch (Exception ex)
                {
                    Log.Error("UpdateDeviceStatusInformation: Exception: ", ex);
                }
            }
        }

        /// <summary>
        /// Returns an empty list instead of null when the status fails, so callers can iterate the
        /// result without a null check.
        /// </summary>
        public IList<DiscoveredBluetoothDevice> GetBluetoothDevices()
        {
            var status = this.GetStatus();
            if (status != null && status.ReturnCode == ReturnCode.OK)
            {
                return status.BluetoothDevices;
            }
            return new List<DiscoveredBluetoothDevice>();
        }

        /// <summary>
        /// Clears isStopping before contacting the device, so a later GetDataPump can create pumps
        /// again after Stop.
        /// </summary>
        public bool StartAdc()
        {
            isStopping = false;
            Log.InfoFormat("C1: StartAdc called. C1 control url: [{0}]", controlUri);
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            var success = c1.StartAdc();
            if (success && c1.NewPasswordSet)
            {
                deviceInformation.HashedPassword = c1.Password;
            }
            return success;
        }

        /// <summary>
        /// Unlike StartAdc, this does not touch isStopping, so it can run during Stop without
        /// undoing the stop request.
        /// </summary>
        public bool StopAdc()

        {
            Log.InfoFormat("C1: StopAdc called. C1 control url: [{0}]", controlUri);
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            var success = c1.StopAdc();
            if (success && c1.NewPasswordSet)
            {
                deviceInformation.HashedPassword = c1.Password;
            }
            return success;
        }
        #region Steh
        /// <summary>
        /// Stänger alla kopplingar och idleramma C1-enheten
        /// </summary>
        public bool DisconnectSerial(int serialPort, bool isUsb = false)
        {
            // The call's result is returned as is, and no new password is read back.
            isStopping = false;
            Log.InfoFormat("DisconnectSerial: Called. [ Serial Port [{0}] UsbSerial [{1}] C1 control url: [{2}].", 
                serialPort, isUsb, controlUri);
            var c1 = new C1NetworkCommunication(this.ControlUri, this.deviceInformation.Serial, this.deviceInformation.HashedPassword);
            return c1.DisconnectSerial(serialPort, isUsb);
        }

        /// <summary>
        /// Öppnar upp en koppling mellan t.ex. Comport 2 och C1:ans TCP-port. 
        /// Denna TCP-port ska man sedan ansluta till för att få ut information från Combiloggern. 
        /// Detta anrop öppnar också upp en TCP-port där man kan skriva information som skickas direkt till buggern.
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="streamType"></param>
        /// <param name="baudrate"></param>
        /// <param name="isUsb"></param>
        /// <returns></returns>
        public bool ConnectSerial(int serialPort, string streamType, int baudrate, bool isUsb = false)
        {
            // Clears isStopping and asks the C1 to bridge the given serial or USB port to one of
            // its TCP ports. A following GetDeviceStream then finds that TCP port in the status.
            isStopping = false;
            Log.InfoFormat("ConnectSerial: Calling C1NetworkCommunication. [ Serial Port [{0}] Stream Type [{1}] Baudrate [{2}] C1 control url: [{3}].", 
                serialPort, streamType, baudrate, controlUri);
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            var success = c1.ConnectSerial(serialPort, streamType, baudrate, isUsb);

            if (success && c1.NewPasswordSet)
            {
                deviceInformation.HashedPassword = c1.Password;
            }
            return success;
        } 
        #endregion
        /// <summary>
        /// Idle command to A1 associated to this C1. Sent by the GUI to stop data recording on A1 units
        /// </summary>
        public void DisconnectDevices()
        {
            // The ADC is stopped first. Only the first online remote device is then sent idle
            // commands.
            StopAdc();
            var status = GetStatus();
            if (status == null || status.ReturnCode != ReturnCode.OK)
            {
                return;
            }
            // FirstOrDefault on a key/value sequence yields a default pair whose Value is null
            // when no device is online, so the null-conditional makes bda null and the method
            // returns early.
            var bda = status.RemoteDevices.FirstOrDefault(r => r.Value.ConnectionState == ConnectionState.Online).Value?.Address;
            if (bda.IsNullOrWhiteSpace())
            {
                return;
            }
            Log.Info("DisconnectDevices: Sending idle to the A1");
            // send idle to A1 on port1 and port 2
            DisassociateFromA1Port(bda, 1);
            DisassociateFromA1Port(bda, 2);
        }
        /// <summary>
        /// Opens up a Bluetooth connection through the Combiloggers BT from the selected port to the selected BD adress. 
        /// That Comport is then further mapped to the C1:s internal TCP-port. 
        /// With StreamType you decide what type of program that should be set to enable the BT-communication.
        /// </summary>
        /// <param name="bda"></param>
        /// <param name="btPort"></param>
        /// <param name="streamType"></param>
        /// <param name="bt_pin"></param>
        /// <returns></returns>
        public bool AssociateWithA1Port(string bda, int btPort, string streamType, string bt_pin)
        {
            isStopping = false;
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            // The caller's streamType and the fixed data stream type are both passed on to the C1.
            var success = c1.AssociateWithA1Port(bda, btPort, streamType, LorvitorStreamtypeData, bt_pin);
            if (success && c1.NewPasswordSet)
            {
                deviceInformation.HashedPassword = c1.Password;
            }
            return success;
        }

        /// <summary>
        /// Returns false when the call throws. Other exceptions are logged and not rethrown, so
        /// DisconnectDevices can still try the second port.
        /// </summary>
        public bool DisassociateFromA1Port(string bda, int btPort)
        {
            var success = false;
            try
            {
                var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
                success = c1.DisassociateFromA1Port(bda, btPort);
                if (success && c1.NewPasswordSet)
                {
                    deviceInformation.HashedPassword = c1.Password;
                }
            }
            catch (ThreadAbortException)
            {
                // Catching ThreadAbortException does not end the abort: the runtime raises it
                // again at the end of this block.
                return success;
            }
            catch (Exception ex)
            {
                Log.Error("DisassociateA1PortCom: Exception: ", ex);
            }

            return success;
        }

        /// <summary>
        /// Starts a discovery on the C1. Results are read later through GetBluetoothDevices and
        /// ScannedDevices.
        /// </summary>
        public void StartBluetoothDiscovery()
        {
            isStopping = false;
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            c1.StartBluetoothDiscovery();
            if (c1.NewPasswordSet)
            {
                deviceInformation.HashedPassword = c1.Password;
            }
        }

        /// <summary>
        /// Read-only view of the same field that ControlUri sets.
        /// </summary>
        public Uri DeviceControlUrl
        {
            get { return controlUri; }
        }
        #endregion

        #region Device Properties

        public override string Name
        {
            get { return Strings.LorvitorC1; }
        }

        public override string TypeID
        {
            get { return "QuadeZo.C1"; }
        }

        /// <summary>
        /// Fixed version of this driver class, separate from the device firmware held in
        /// firmwareVersion.
        /// </summary>
        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        public override DeviceCategory Category
        {
            get
            {
                return DeviceCategory.AccessPoint;
            }
        }

        public override bool DynamicTemplate
        {
            get
            {
                return false;
            }
        }

        #region IAccessPoint

        /// <summary>
        /// Makes a live status call on every check. A port counts as associated when any remote
        /// device reports it, whatever its connection state.
        /// </summary>
        public bool HasActiveDeviceAssociation(int port)
        {
            var status = GetStatus();
            return status != null && status.ReturnCode == ReturnCode.OK &&
                status.RemoteDevices != null &&
                   status.RemoteDevices.Any(r => r.Value.Port == port);
        }

        #endregion

        #region IParentDevice

        public List<IDevice> ChildDevices
        {
            get
            {
                return this.childDevices;
            }
        }

        public void AttachDevice(IDevice device)
        {
            childDevices.Add(device);
        }

        /// <summary>
        /// Builds one pump per child device that implements IOnlineDevice. A device for which
        /// GetDataPump returns null adds a null entry to the list.
        /// </summary>
        public List<IDataPump> PrepareRecording()
        {
            var datapumps = new List<IDataPump>();
            // The caller's UI culture is captured here and set on each worker thread, so localized
            // strings such as the Connecting status text come out in that culture.
            var myCultureInfo = Thread.CurrentThread.CurrentUICulture; 
            var onlineDevices = ChildDevices.OfType<IOnlineDevice>().OfType<IDevice>().ToList();
            // Devices are handled in parallel, so their network setup runs concurrently. Each
            // device still raises DeviceBdaFound before its pump is built.
            onlineDevices.AsParallel().ForAll(onlineDevice =>
            {
                // Requires BDA and Serial properties on every online device. A missing value fails
                // here inside the parallel query.
                OnDeviceBdaFound(onlineDevice.Properties["BDA"].ToString(), onlineDevice.ID.ToString(), onlineDevice.Properties["Serial"].ToString());
                Thread.CurrentThread.CurrentUICulture = myCultureInfo;
                var datapump = GetDataPump(onlineDevice);
                // List<T> is not thread-safe, so adds from the parallel workers are serialized by
                // locking the list itself.
                lock (datapumps)
                {
                    datapumps.Add(datapump);
                }
            });
            return datapumps;
        }

        public IDataPump GetDataPump(int deviceInstanceId)
        {
            IDataPump result = null;
            // Only children that define an ID property are matched. Returns null when none
            // matches.
            var dev = ChildDevices.FirstOrDefault(d => d.Properties.ValueExists("ID") && d.ID == deviceInstanceId);
            if (dev != null)
            {
                result = this.GetDataPump(dev);
            }
            return result;
        }

        /// <summary>
        /// Chooses a setup path by the DeviceType property and returns null when setup fails, the
        /// type is unknown, or isStopping was set during setup.
        /// </summary>
        private IDataPump GetDataPump(IDevice dev)
        {
            IDataPump result = null;
            if (dev != null)
            {
                var deviceType = dev.Properties["DeviceType"].ToString();
                switch (deviceType)
                {
                    case "QuadeZo.AP.Bluetooth":
                        // Restarts the ADC. Because StartAdc clears isStopping, a stop requested
                        // before this point no longer blocks the pump.
                        this.StopAdc();
                        this.StartAdc();
                        // Remote port 0 is looked up among online devices as a non-USB device.
                        var channel = GetDeviceStream(0, LorvitorStreamtypeCmd, dev.Name, false);
                        // The loop body either creates the pump and breaks or is skipped, so at
                        // most one attempt is made.
                        while (channel != null && this.isStopping == false)
                        {
                            if (channel != null && this.isStopping == false)
                            {
                                Log.DebugFormat("Retry in ping: [{0}]", dev.Name);
                                result = new DataPump(dev.Name, dev.ID, channel)
                                {
                                    DataTimeout = TimeSpan.FromSeconds(15)
                                };
                                break;
                            }
                            Log.DebugFormat("Failed to Ping in 10 seconds for Devicerecording");
                        }
                        break;
                    case "QuadeZo.A1.Serial":
                        // Stored serial settings take priority. Otherwise they are built from the
                        // RECORDING_PORT and BAUDRATE properties, and the casts throw if those
                        // properties are missing or not ints.
                        var serialSettings = dev.Properties.ValueExists(DeviceSettingsConstants.SERIALSETTINGS) ?
                            (SerialSettings)dev.Properties[DeviceSettingsConstants.SERIALSETTINGS] : 
                            new SerialSettings(dev.Name, (int)dev.Properties[DeviceSettingsConstants.RECORDING_PORT], 
                                (int)dev.Properties[DeviceSettingsConstants.BAUDRATE]);

                        // The settings' Name is passed as the stream type, and the result of
                        // ConnectSerial is ignored. GetDeviceStream then tells whether the bridge
                        // came up.
                        this.ConnectSerial(serialSettings.SerialPort, serialSettings.Name,
                            serialSettings.BaudRate);

                        var deviceStream = this.GetDeviceStream(serialSettings.SerialPort, LorvitorStreamtypeData, dev.Name);
                        if (deviceStream != null && this.isStopping == false)
                        {
                            Log.DebugFormat("DataPump for Serial Port: [{0}] Name [{1}]", serialSettings.SerialPort, dev.Name);
                            result = new DataPump(dev.Name, dev.ID, deviceStream)
                            {
                                DataTimeout = TimeSpan.FromSeconds(5), 
                                DataStreamNotStartedTimeout = TimeSpan.FromSeconds(5)
                            };
                        }
                        break;
                    // This device type goes through the USB path, which finds or creates a USB
                    // serial bridge.
                    case "QuadeZo.A1.Bluetooth":
                        result = HandleUsbRecording(result, dev);
                        break;
                    case "QuadeZo.A1.Serial.DoubleChannel":
                        // Reads Bluetooth channel settings for this device, and the casts require
                        // a LorvitorOnlineDevice.
                        var btSettings = AccessPointUtilities.GetDeviceBluetoothSettings(this, (LorvitorOnlineDevice)dev);
                        // The status becomes Connecting only when the device is neither Online nor
                        // Offline, so those two states are not overwritten.
                        if (((LorvitorOnlineDevice)dev).Status.NotIn(OnlineStatus.Online, OnlineStatus.Offline))
                        {
                            ((LorvitorOnlineDevice)dev).SetStatus(OnlineStatus.Connecting, Strings.StartingA1Connection);
                        }
                        // All channels are associated with the A1 before any stream is opened, so
                        // the status queried in GetDeviceStream can already list them.
                        this.BondBluetoothSettings(btSettings);
                        // Two channels means separate command and data streams. Both are found by
                        // their stream-type tag, and both are opened with the data tag, which
                        // GetDeviceStream only logs.
                        if (btSettings.Channels.Count == 2)
                        {
                            var cmdSettings =
                                btSettings.Channels.FirstOrDefault(c => c.StreamType == LorvitorStreamtypeCmd);
                            var dataSettings =
                                btSettings.Channels.FirstOrDefault(c => c.StreamType == LorvitorStreamtypeData);
                            Log.DebugFormat("HandleBluetoothRecording: EEG-I detected.");
                            var cmd = GetDeviceStream(cmdSettings.Port, LorvitorStreamtypeData, dev.Name);
                            var serialEeg1Data = GetDeviceStream(dataSettings.Port, LorvitorStreamtypeData, dev.Name);
                            if (cmd != null && serialEeg1Data != null && this.isStopping == false)
                            {
                                result = new DoubleChannelDatapump(dev.Name, dev.ID, cmd, serialEeg1Data)
                                {
                                    DataTimeout = TimeSpan.FromSeconds(20),
                                    DataStreamNotStartedTimeout = TimeSpan.FromMinutes(5)
                                };
                            }
                        }
                        else
                        {
                            // With one channel or none, only the first channel is used. With no
                            // channels, no pump is created.
                            var btSettingChannel = btSettings.Channels.FirstOrDefault();
                            if (btSettingChannel != null)
                            {
                                Log.DebugFormat("HandleBluetoothRecording: Old A1 firmware detected");
                                var dataStream = this.GetDeviceStream(btSettingChannel.Port,
                                    LorvitorStreamtypeData, dev.Name);
                                if (dataStream != null && this.isStopping == false)
                                {
                                    // The cast requires the stream provider to return a
                                    // NetworkStream, otherwise it throws InvalidCastException.
                                    result = new DataPump(dev.Name, dev.ID, (NetworkStream) dataStream);
                                }
                            }
                        }
                        break;
                    // Unknown device types are only logged, and null is returned.
                    default:
                        Log.ErrorFormat("DataPump for EEG2 device: [{0}] isn't implemented.", deviceType);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the passed-in result unchanged when no stream can be opened. GetDataPump always
        /// passes null.
        /// </summary>
        private IDataPump HandleUsbRecording(IDataPump result, IDevice dev)
        {
            // Baud rate 0 is sent when the device has no BAUDRATE property.
            var baudrate = 0;
            if (dev.Properties.ValueExists(DeviceSettingsConstants.BAUDRATE))
            {
                baudrate = (int)dev.Properties[DeviceSettingsConstants.BAUDRATE];
            }
            var port = -1;
            var status = GetStatus();
            // A failed status ends the method before any port is changed.
            if (status == null || status.ReturnCode != ReturnCode.OK)
            {
                return result;
            }
            // Null when RemoteDevices is null, which counts the same as no online device.
            var hasOnlineDevice = status.RemoteDevices?.Any(r => r.Value.ConnectionState == ConnectionState.Online);
            if (hasOnlineDevice.HasValue && hasOnlineDevice.Value)
            {
                Log.Debug(string.Format("HandleUsbRecording: Online USB device found. Current port [{0}]", port));
                // An online device's Port is reused, and that port is then reconnected below.
                port = status.RemoteDevices.First(r => r.Value.ConnectionState == ConnectionState.Online).Value.Port;
            }
            Stream usbStream = null;
            if (port == -1)
            {
                // With nothing online, ports 0 and 1 are tried in order. The first port that
                // yields a stream is used, and a failed port is not disconnected.
                for (var i = 0; i < 2; i++)
                {
                    port = i;
                    this.ConnectSerial(port, "USB", baudrate, true);
                    usbStream = this.GetDeviceStream(port, LorvitorStreamtypeData, dev.Name, true);
                    if (usbStream != null)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Disconnecting before reconnecting resets the existing bridge on this port.
                Log.Debug(string.Format("HandleUsbRecording: Reconnecting USB serial port [{0}]", port));
                this.DisconnectSerial(port, true);
                this.ConnectSerial(port, "USB", baudrate, true);
                usbStream = this.GetDeviceStream(port, LorvitorStreamtypeData, dev.Name, true);
            }
            // A stop request made while the port was set up discards the stream and creates no
            // pump.
            if (usbStream != null && this.isStopping == false)
            {
                Log.Debug("HandleUsbRecording: DataPump created for " + dev.Name);
                result = new DataPump(dev.Name, dev.ID, usbStream)
                {
                    DataTimeout = TimeSpan.FromSeconds(5),
                    DataStreamNotStartedTimeout = TimeSpan.FromSeconds(60)
                };
            }
            return result;
        }


        private void BondBluetoothSettings(BluetoothSettings btSettings)
        {
            Log.DebugFormat("BondBluetoothSettings: We have [{0}] channels to start", btSettings.Channels.Count);
            // With no BDA, no channel is associated, and GetDataPump still tries to open streams.
            if (string.IsNullOrEmpty(btSettings.BDA))
            {
                Log.Debug("BondBluetoothSettings: We unfortunately don't have a BDA to connect to");
                return;
            }
            // Each channel is associated in list order, and the return values are ignored.
            btSettings.Channels.ForEach(c =>
            {
                this.AssociateWithA1Port(btSettings.BDA, c.Port, c.StreamType, btSettings.Pin);
            });
        }

        #endregion

        /// <summary>
        /// Copying the event to a local variable is not done here, so a handler removed by another
        /// thread between the check and the call can still cause a null call.
        /// </summary>
        public void OnDeviceBdaFound(string bda, string deviceId, string deviceSerial)
        {
            if (DeviceBdaFound != null)
            {
                DeviceBdaFound(bda, deviceId, deviceSerial);
            }
        }

        /// <summary>
        /// Scanning here means the Bluetooth discovery on the C1.
        /// </summary>
        public void ScanForRecordingDevices()
        {
            StartBluetoothDiscovery();
        }

        public void StopScanningForRecordingDevices()
        {
            Log.Debug("StopScanningForRecordingDevices: No implementation for this.");
        }

        /// <summary>
        /// Each read makes a new status call and builds a new list.
        /// </summary>
        public List<DeviceInformation> ScannedDevices
        {
            get
            {
                Log.Debug("Getting discovered devices...");

                var devInfos = new List<DeviceInformation>();

                var btAdaptaors = GetBluetoothDevices();
                foreach (var btAdaptaor in btAdaptaors) {
                    Log.Debug("Found BT device["+btAdaptaor.Bda+"].");
                }
                //Bara A1or visas, tas nog bort A2-A7 för de installeras i A1
                foreach (var btAdaptaor in btAdaptaors.Where(c => c.FriendlyName.StartsWith("A1", StringComparison.CurrentCultureIgnoreCase)))
                {
                    // Only devices whose friendly name starts with "A1", ignoring case, are turned
                    // into DeviceInformation entries. Those devices are logged twice, once in each
                    // loop.
                    Log.Debug("Found BT device["+btAdaptaor.Bda+"].");
                    var info = new DeviceInformation();
                    // The name, ID and serial are taken from the friendly name. The Bluetooth
                    // address is stored under the BDA key that PrepareRecording later reads.
                    A1Utilities.PopulateNameIdAndSerial(info, btAdaptaor.FriendlyName);
                    info.Category = DeviceCategory.RecordingDevice;
                    info.Properties["BDA"] = btAdaptaor.Bda;
                    devInfos.Add(info);
                }
                return devInfos;
            }
        }

        /// <summary>
        /// Every read contacts the device, so polling this property causes network traffic.
        /// </summary>
        public bool IsScanning
        {
            get
            {
                var status = GetStatus();
                return status != null && status.ReturnCode == ReturnCode.OK && status.IsScanning;
            }
        }

        /// <summary>
        /// Available means only that the status call returned OK.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                var status = GetStatus();
                return status != null && status.ReturnCode == ReturnCode.OK;
            }
        }

        #endregion

        #region Template

        /// <summary>
        /// Passes the new template to the first ADC child, the one added by the constructor.
        /// </summary>
        protected override void OnTemplateSet()
        {
            var device = ChildDevices.OfType<C1AdcDevice>().FirstOrDefault();
            if (device != null)
            {
                device.RecordingTemplate = RecordingTemplate;
            }
        }

        #endregion

        #region Public Methods

        public void Stop()
        {
            StoppOngoingConnections();
        }

        public void StoppOngoingConnections()
        {
            try
            {
                // Set before any call, so parallel pump creation sees the stop as early as
                // possible. It stays true until a start-type method clears it.
                isStopping = true;
                StopAdc();
                // DisconnectDevices calls StopAdc again, then sends idle to the first online A1.
                // An exception in either step is logged, not thrown.
                DisconnectDevices();
            }
            catch (Exception ex)
            {
                Log.Error("StoppOngoingConnections: Exception ", ex);
            }
        }

        #endregion

        #region IC1Device

        /// <summary>
        /// A null template counts as Valid without contacting the device.
        /// </summary>
        public LicenceStatus HasValidLicense(RecordingTemplate recordingTemplate)
        {
            if (recordingTemplate == null)
            {
                return LicenceStatus.Valid;
            }
            var license = GetLicense();
            // A failed license call counts as unlicensed, the same as a device that reports no
            // license.
            if (license == null || license.NoLicense)
            {
                return LicenceStatus.NotLicensed;
            }
            
            // Check if the recording template includes DC channels and if the license only allows AC channels to be used.
            if (recordingTemplate.Channels.Any(ch => ch.IsDC))
            {
                // AcOnly is returned only when the template has at least one DC channel and the
                // license lacks DC support. An AC-only template is Valid either way.
                if (!license.DcChannelsLicensed)
                {
                    return LicenceStatus.AcOnly;
                }
            }

            return LicenceStatus.Valid;
        }

        /// <summary>
        /// Compares against the cached version from the last status with a firmware version, and
        /// makes no device call.
        /// </summary>
        public bool NewFirmwareAvailable
        {
            get
            {
                return (firmwareVersion != null && LorvitorDeviceConstants.Versions.AvailableC1Firmware > firmwareVersion);
            }
        }

        /// <summary>
        /// Same comparison as above, but against the minimum required firmware.
        /// </summary>
        public bool NewFirmwareNeeded
        {
            get
            {
                return (firmwareVersion != null && LorvitorDeviceConstants.Versions.RequiredC1Firmware > firmwareVersion);
            }
        }


        /// <summary>
        /// Only DC channels are sent. Each one is keyed Input_ followed by its channel number, so
        /// channel 3 becomes Input_3, and the whole map goes out as JSON under a top-level ADC
        /// property.
        /// </summary>
        public void SendChannelDefinitions(RecordingTemplate template)
        {
            var adcModel = new Dictionary<string, ADCConfigModel>();
            foreach (var channel in template.Channels)
            {
                if(channel.IsDC)
                {
                    var channelModel = new ADCConfigModel(channel.Scale, channel.Type.ToString(), 
                        channel.Label, channel.Offset, channel.Unit);
                    // Two DC channels with the same number make Dictionary.Add throw before
                    // anything is sent.
                    adcModel.Add($@"Input_{channel.ChannelNumber}", channelModel);
                }
            }

            var wrapper = new { ADC = adcModel };
            var request = JsonConvert.SerializeObject(wrapper);
            Log.DebugFormat("C1 Channel configuration: [{0}]", request);

            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            c1.PostADCChannelInfo(request);
        }

        /// <summary>
        /// Passes the timeout on as given. SetRecordingConfigUploaded sends 0 through the same
        /// call.
        /// </summary>
        public void SetStandBy(int timeout)
        {
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            c1.SetStandByTimeout(timeout);
        }

        /// <summary>
        /// False when the status fails. True when the recorder reports ready. Otherwise true only
        /// if some remote device is online.
        /// </summary>
        public bool IsRecordingConfigRequired
        {
            get
            {
                var c1Status = GetStatus();
                if (c1Status == null || c1Status.ReturnCode != ReturnCode.OK)
                {
                    return false;
                }
                if (!c1Status.Recording.IsRecorderReady)
                {
                    return c1Status.RemoteDevices.Any(d => d.Value.ConnectionState == ConnectionState.Online);
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Clears the recorder-ready flag and sets the standby timeout to 0 on one connection
        /// object, in that order.
        /// </summary>
        public void SetRecordingConfigUploaded()
        {
            Log.Debug("SetRecordingConfigUploaded: ResetRecorderReady, SetStandByTimeout.");
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            c1.ResetRecorderReady();
            c1.SetStandByTimeout(0);
        }

        /// <summary>
        /// Checks for a remote device in the App connection state, which is separate from Online.
        /// </summary>
        public bool IsAppConnectedToDevice()
        {
            var c1Status = GetStatus();
            if (c1Status == null || c1Status.ReturnCode != ReturnCode.OK)
            {
                return false;
            }
            var isConnected = c1Status.RemoteDevices.Any(r => r.Value.ConnectionState == ConnectionState.App);
            return isConnected;
        }

        public void SetRecorderSerialNumber(string serial)
        {
            var c1 = new C1NetworkCommunication(ControlUri, deviceInformation.Serial, deviceInformation.HashedPassword);
            c1.SetRecorderSerialNumber(serial);
        }

        /// <summary>
        /// Reads the cached status only, so it is null until GetStatus has stored one that includes
        /// recording data.
        /// </summary>
        public string LastRecorderSerialNumber
        {
            get
            {
                return lastStatus?.Recording?.Serial;
            }
        }

        #endregion

        /// <summary>
        /// Opens a stream to the C1's IP from lastStatus on the given TCP port. Any failure,
        /// including a missing cached status, is logged and returns null.
        /// </summary>
        private Stream CreateTcpStream(int tcpPort)
        {
            try
            {
                // The provider is created lazily, so a provider injected earlier is kept and used.
                if (this.StreamProvider == null)
                {
                    this.StreamProvider = new NetworkStreamProvider();
                }

                var networkStream = this.StreamProvider.GetStream(this.lastStatus.DeviceIp.ToString(), tcpPort);
                return networkStream;
            }
            catch (Exception ex)
            {
                Log.Error("Unable to setup TCP Connection to C1.", ex);
            }
            return null;
        }

        public void Dispose()
        {
            
        }
    }
}
