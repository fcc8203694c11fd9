/*
 * Wraps the NetworkApplianceInterface.DataBind proxy to poll a device's buffered data and turn it
 * into TxLinkDataPackage objects. One instance and one proxy are kept in static fields:
 * GetDataInstance creates and initializes them on demand, opening a port and taking the returned
 * session id, and CloseTCPConnection or CloseDataPort clear them so the next call builds fresh
 * ones. GetData fetches one buffer, splits its fast, slow and breath rows into per-signal arrays,
 * collects events and settings, and returns the delay until the next poll. Proxy calls that open
 * the port or fetch data are serialized on SyncRoot.
 */
using System;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ResMedDevices
{
    internal class TxLinkData
    {
        /// <summary>
        /// Shared by every instance; null means no open connection, and GetDataInstance then throws
        /// away the cached instance.
        /// </summary>
        static NetworkApplianceInterface.DataBind TxLinkDataInterface;

        private NetworkApplianceInterface.EmptyType _emptyObject;
        /// <summary>
        /// Cached instance returned by GetDataInstance whatever address is passed later, until it
        /// is cleared.
        /// </summary>
        private static TxLinkData TxLinkDataInterfaceInstance;
        static object SyncRoot = new object();

        private TxLinkData(string deviceIPAddress)
        {
            DeviceIPAddress = deviceIPAddress;
        }

        /// <summary>
        /// Returns false only when a step throws; a port result other than Success or
        /// TooManyConnections clears the static fields but still returns true.
        /// </summary>
        private bool Initialize()
        {
            try
            {
                _emptyObject = new NetworkApplianceInterface.EmptyType();
                TxLinkDataInterface = new NetworkApplianceInterface.DataBind();

                TxLinkDataInterface.Timeout = TxLinkParameters.TimeOut;
                System.Security.Cryptography.X509Certificates.X509Certificate certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                TxLinkDataInterface.ClientCertificates.Clear();
                TxLinkDataInterface.ClientCertificates.Add(certificate2);
                // This callback is set on ServicePointManager, so it applies to every HTTPS
                // request the process makes, not just this proxy.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(TrustAllCertificatesCallback);

                // With no address the proxy URL is left as it was and no port is opened, yet
                // Initialize returns true.
                if (!string.IsNullOrEmpty(DeviceIPAddress))
                    TxLinkDataInterface.Url = string.Format(TxLinkParameters.DataBindUrl, DeviceIPAddress);
                TxLinkDataInterface.PreAuthenticate = true;

                NetworkApplianceInterface.SessionCredentials sessionCredentials = new NetworkApplianceInterface.SessionCredentials();
                sessionCredentials.UserName = "EasyCareTx";
                sessionCredentials.Password = "PASSWORD_PLACEHOLDER";
                sessionCredentials.SessionId = 9;
                TxLinkDataInterface.SessionCredentialsValue = sessionCredentials;

                if (!string.IsNullOrEmpty(DeviceIPAddress))
                {
                    NetworkApplianceInterface.openPortResponse result;
                    lock(SyncRoot)
                    {
                        result = TxLinkDataInterface.openPort(_emptyObject);
                    }

                    if (result.OpenResult == NetworkApplianceInterface.OpenResultType.Success)
                    {
                        // Later calls carry the session id the device handed out, replacing the
                        // starting value.
                        sessionCredentials.SessionId = result.SessionId;
                        TxLinkDataInterface.SessionCredentialsValue = sessionCredentials;
                    }
                    else if (result.OpenResult == NetworkApplianceInterface.OpenResultType.TooManyConnections)
                    {
                        // The starting credentials are kept and Initialize goes on as if
                        // connected.
                        TxLinkDataInterface.SessionCredentialsValue = sessionCredentials;
                    }
                    else
                    {
                        CloseTCPConnection();
                    }
                }
            }
            catch
            {
                CloseTCPConnection();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks the device to close the port, then clears the static fields whether the reply is
        /// Success, another result or an exception; returns true only on Success. With the proxy
        /// already null the call throws and ends in the catch, returning false.
        /// </summary>
        public bool CloseDataPort()
        {
            bool result = false;
            try
            {
                var response = TxLinkDataInterface.closePort(_emptyObject);
                CloseTCPConnection();
                if (response.result == NetworkApplianceInterface.OpenResultType.Success)
                {
                    return true;
                }
                result = false;
            }
            catch
            {
                CloseTCPConnection();
            }
            return result;
        }

        /// <summary>
        /// Only drops the static references; nothing is sent to the device.
        /// </summary>
        public static void CloseTCPConnection()
        {
            if (TxLinkDataInterfaceInstance != null || TxLinkDataInterface != null)
            {
                TxLinkDataInterfaceInstance = null;
                TxLinkDataInterface = null;
            }
        }

        /// <summary>
        /// Discards the cached instance when the proxy is gone, then builds and initializes a new
        /// one if needed; returns null when Initialize fails.
        /// </summary>
        public static TxLinkData GetDataInstance(string deviceIPAddress)
        {
            if (TxLinkDataInterface == null)
                TxLinkDataInterfaceInstance = null;
            if (TxLinkDataInterfaceInstance == null)
            {
                TxLinkDataInterfaceInstance = new TxLinkData(deviceIPAddress);
                if (!TxLinkDataInterfaceInstance.Initialize())
                {
                    CloseTCPConnection();
                    return null;
                }
            }

            return TxLinkDataInterfaceInstance;
        }

        public string DeviceIPAddress { get; set; }

        public TxLinkDataPackage GetData(ref int nextPollDue)
        {
            // Default delay, kept when a WebException or other unexpected exception ends the call;
            // the non-success and InvalidOperationException paths use TxLinkParameters.TimeOut
            // instead.
            nextPollDue = 250;

            try
            {
                // URL and timeout are reapplied on every poll, so a changed DeviceIPAddress takes
                // effect without reconnecting.
                TxLinkDataInterface.Url = string.Format(TxLinkParameters.DataBindUrl, DeviceIPAddress);
                TxLinkDataInterface.Timeout = TxLinkParameters.TimeOut;
                TxLinkDataPackage txLinkDataPackage = new TxLinkDataPackage();

                // Taken before the request; TimeDifference compares it with the device's
                // currentTime.
                txLinkDataPackage.LocalTime = DeviceClock.Now;

                NetworkApplianceInterface.getFgBufferedDataResponse dataResponse;
                
                lock(SyncRoot)
                {
                    dataResponse = TxLinkDataInterface.getFgBufferedData(_emptyObject);
                }

                // Started after the reply arrives, so it measures only local processing, which is
                // subtracted from the device's suggested delay.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                if (dataResponse.result != NetworkApplianceInterface.StatusType.Success)
                {
                    // Clearing the connection makes the next GetDataInstance open a new port.
                    CloseDataPort();
                    nextPollDue = TxLinkParameters.TimeOut;
                    return null;
                }


                txLinkDataPackage.CurrentTime = dataResponse.currentTime;
                txLinkDataPackage.CurrentTimeSpecified = dataResponse.currentTimeSpecified;
                txLinkDataPackage.StartTime = dataResponse.startTime;
                txLinkDataPackage.StartTimeSpecified = dataResponse.startTimeSpecified;
                txLinkDataPackage.DataOverflowed = dataResponse.dataOverflowed;
                txLinkDataPackage.MoreData = dataResponse.moreData;

                // Sections that are missing or empty leave the matching package member null.
                if (dataResponse.SlowData != null && dataResponse.SlowData.Row.Length != 0)
                    ProcessSlowData(dataResponse, txLinkDataPackage);

                if (dataResponse.FastData != null && dataResponse.FastData.Row.Length != 0)
                    ProcessFastData(dataResponse, txLinkDataPackage);

                if (dataResponse.BreathData != null && dataResponse.BreathData.Row.Length != 0)
                    ProcessBreathData(dataResponse, txLinkDataPackage);

                if (dataResponse.Events != null)
                    ProcessEvents(dataResponse, txLinkDataPackage);

                if (dataResponse.Settings != null)
                    ProcessSettings(dataResponse, txLinkDataPackage);

                stopwatch.Stop();

                // For example msNextPollDue 1000 and 30 ms of processing give 970; processing of
                // 1000 ms or more gives 10.
                nextPollDue = Convert.ToInt32(dataResponse.msNextPollDue, CultureInfo.InvariantCulture);
                if (nextPollDue - (int)stopwatch.ElapsedMilliseconds > 0)
                {
                    nextPollDue -= (int)stopwatch.ElapsedMilliseconds;
                }
                else
                {
                    nextPollDue = 10;
                }
                // More buffered data is waiting, so the next poll is due in 10 ms whatever the
                // device suggested.
                if (dataResponse.moreData)
                {
                    Console.WriteLine("More Data to Poll....");
                    nextPollDue = 10;
                }

                return txLinkDataPackage;
            }
            catch (WebException)
            {
                // Returns null without closing the port, so the same connection is tried again on
                // the next poll.
                return null;
            }
            catch (InvalidOperationException)
            {
                CloseDataPort();
                nextPollDue = TxLinkParameters.TimeOut;
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void ProcessSettings(NetworkApplianceInterface.getFgBufferedDataResponse response, TxLinkDataPackage dataPackage)
        {
            TxLinkSettings settings = new TxLinkSettings();

            if (response.Settings.TxMode != null)
            {
                TherapyMode therapyMode = TherapyMode.UNKNOWN;
                // TherapyMode is assigned only when TxMode is present; otherwise it keeps
                // TxLinkSettings' own default.
                Enum.TryParse(response.Settings.TxMode, out therapyMode);
                settings.TherapyMode = therapyMode;
            }

            // Settings are stamped with the device's current time from the same reply.
            settings.TimeStamp = response.currentTime;
            settings.Settings = response.Settings;
            dataPackage.Settings = settings;
        }

        private void ProcessEvents(NetworkApplianceInterface.getFgBufferedDataResponse response, TxLinkDataPackage dataPackage)
        {
            foreach (var eventItem in response.Events)
            {
                // Only entries of kind Event are kept. Data is read as seconds, so "12.5" gives
                // 12.5 s; a non-numeric value throws and GetData returns null for the whole poll.
                if (eventItem.EventType1 == NetworkApplianceInterface.EventInfoType.Event)
                {
                    TxLinkEvent eventObject = new TxLinkEvent();
                    eventObject.Name = eventItem.EventId;
                    eventObject.Duration = TimeSpan.FromSeconds(Convert.ToDouble(eventItem.Data, CultureInfo.InvariantCulture));
                    eventObject.TimeStamp = eventItem.Timestamp;
                    dataPackage.AddEvent(eventObject);
                }
            }
        }

        private void ProcessBreathData(NetworkApplianceInterface.getFgBufferedDataResponse response, TxLinkDataPackage dataPackage)
        {
            // Split with the same separator as the row values, so the nth name matches the nth
            // column.
            String[] _signalNames = response.BreathData.signals.Split(TxLinkParameters.Seperator);
            dataPackage.BreathData = ProcessResponseBreathRows(response.BreathData.Row, _signalNames);
            dataPackage.BreathStartTime = response.BreathData.start;
        }

        private void ProcessFastData(NetworkApplianceInterface.getFgBufferedDataResponse response, TxLinkDataPackage dataPackage)
        {
            string[] _signalNames = response.FastData.signals.Split(TxLinkParameters.Seperator);
            dataPackage.FastData = ProcessResponseRows(response.FastData.Row, _signalNames);
        }


        private void ProcessSlowData(NetworkApplianceInterface.getFgBufferedDataResponse response, TxLinkDataPackage dataPackage)
        {
            string[] _signalNames = response.SlowData.signals.Split(TxLinkParameters.Seperator);
            dataPackage.SlowData = ProcessResponseRows(response.SlowData.Row, _signalNames);
        }

        /// <summary>
        /// Gives one array per signal name, one slot per row. Example: names A and B with rows
        /// (1.2, 8) and (1.4) give A = [1.2, 1.4] and B = [8, 0]; a missing or unparsable cell
        /// stays 0 and extra cells are ignored. A repeated signal name makes Dictionary.Add throw,
        /// so GetData returns null.
        /// </summary>
        private Dictionary<string, double[]> ProcessResponseRows(NetworkApplianceInterface.StreamDataRowType[] rows, string[] signalNames)
        {
            if (signalNames.Length == 0)
                return null;

            Dictionary<string, double[]> result = new Dictionary<string, double[]>();
            int rowCount = rows.Count();

            foreach (string signalName in signalNames)
            {
                result.Add(signalName, new double[rowCount]);
            }

            int rowIndex = 0;
            foreach (NetworkApplianceInterface.StreamDataRowType row in rows)
            {

                string[] rowValues = row.Value.Split(TxLinkParameters.Seperator);
                for (int i = 0; i < Math.Min(rowValues.Length, signalNames.Length); i++)
                {
                    try
                    {
                        result[signalNames[i]][rowIndex] = Convert.ToDouble(rowValues[i], CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                }
                rowIndex++;
            }
            return result;
        }

        /// <summary>
        /// Same layout as ProcessResponseRows, but each cell becomes a sample whose Offset is the
        /// row's msStartOffset in milliseconds. Missing cells, and cells whose value or offset
        /// fails to parse, stay null.
        /// </summary>
        private Dictionary<string, TxLinkBreathSample[]> ProcessResponseBreathRows(NetworkApplianceInterface.StreamDataRowType[] rows, string[] signalNames)
        {
            if (signalNames.Length == 0)
                return null;

            Dictionary<string, TxLinkBreathSample[]> result = new Dictionary<string, TxLinkBreathSample[]>();
            int rowCount = rows.Count();

            foreach (string signalName in signalNames)
            {
                result.Add(signalName, new TxLinkBreathSample[rowCount]);
            }

            int rowIndex = 0;
            foreach (NetworkApplianceInterface.StreamDataRowType row in rows)
            {

                string[] rowValues = row.Value.Split(TxLinkParameters.Seperator);
                for (int i = 0; i < Math.Min(rowValues.Length, signalNames.Length); i++)
                {
                    try
                    {
                        TxLinkBreathSample sample = new TxLinkBreathSample();
                        sample.Offset = TimeSpan.FromMilliseconds(Convert.ToDouble(row.msStartOffset, CultureInfo.InvariantCulture));
                        sample.Value = Convert.ToDouble(rowValues[i], CultureInfo.InvariantCulture);
                        result[signalNames[i]][rowIndex] = sample;
                    }
                    catch
                    {
                    }
                }
                rowIndex++;
            }
            return result;
        }

        /// <summary>
        /// Accepts the certificate outright when there are no policy errors. Otherwise it accepts
        /// only an HttpWebRequest whose host equals, ignoring case, the host of the data URL built
        /// from the cached instance's address; with no instance or no address it rejects.
        /// </summary>
        public static bool TrustAllCertificatesCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            if (error == System.Net.Security.SslPolicyErrors.None)
                return true;
            HttpWebRequest request = sender as HttpWebRequest;
            TxLinkData instance = TxLinkDataInterfaceInstance;
            return request != null && instance != null && !string.IsNullOrEmpty(instance.DeviceIPAddress)
                && Uri.TryCreate(string.Format(TxLinkParameters.DataBindUrl, instance.DeviceIPAddress), UriKind.Absolute, out Uri device)
                && string.Equals(request.RequestUri.Host, device.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
