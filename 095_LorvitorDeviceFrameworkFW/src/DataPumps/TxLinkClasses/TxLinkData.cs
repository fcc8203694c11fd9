/*
 * Polls a TxLink device over its dataBind web service and turns each buffered-data reply into a
 * TxLinkDataPackage. Initialize must run first: it builds the SOAP client, registers the device
 * host for certificate acceptance, and opens a port whose session id then goes out with every
 * request. GetData makes one getFgBufferedData call per poll. It copies the time and status
 * fields, splits the comma-separated slow, fast and breath rows into per-signal arrays, and
 * collects events and settings. It also tells the caller how many milliseconds to wait before the
 * next poll. CloseDataPort, CloseTCPConnection and Dispose release the client, after which polling
 * yields null until Initialize runs again.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface;
using log4net;

#endregion

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    public class TxLinkData : IDisposable
    {
        #region Constructor
        public TxLinkData(string deviceIPAddress)
        {
            this.DeviceIPAddress = deviceIPAddress;
        }
        #endregion

        #region private const
        /// <summary>
        /// The logger is named after TxLinkPump, so this class's messages appear under the pump's
        /// logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TxLinkPump));
        #endregion

        #region private members

        /// <summary>
        /// SOAP client for the dataBind service; null before Initialize and after
        /// CloseTCPConnection, which disposes it.
        /// </summary>
        private DataBind dataPortTxLink;
        /// <summary>
        /// One empty request body reused for openPort, closePort and getFgBufferedData.
        /// </summary>
        private EmptyType empty;
        private string deviceIPAddress;
        /// <summary>
        /// Serializes the openPort and getFgBufferedData calls made through this instance.
        /// </summary>
        private object syncObject = new object();

        #endregion

        #region public delegates/events

        #endregion

        #region Initializing / Cleanup

        /// <summary>
        /// Returns true when the client is ready to poll. That includes the TooManyConnections
        /// reply and an empty address, where no URL is set and no port is opened. It disposes the
        /// client and returns false on any other open result or any exception.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                this.empty = new EmptyType();
                this.dataPortTxLink = new DataBind();
                this.dataPortTxLink.Timeout = TxLinkParameters.TimeOut;
                log.DebugFormat("Initializing TxLinkData for: {0}, Timeout: {1}", this.DeviceIPAddress, TxLinkParameters.TimeOut);
                X509Certificate cert = new X509Certificate2();
                dataPortTxLink.ClientCertificates.Clear();
                dataPortTxLink.ClientCertificates.Add(cert);
                // Assigning ServicePointManager's callback replaces it for every HTTPS request in
                // the process, not only for this client.
                ServicePointManager.ServerCertificateValidationCallback = TrustAllCertificatesCallback;
                if (!String.IsNullOrEmpty(this.DeviceIPAddress))
                {
                    // The host is registered before openPort so the callback already accepts the
                    // device's certificate on the first handshake; the HashSet ignores a host
                    // another instance already added.
                    this.dataPortTxLink.Url = String.Format(TxLinkParameters.DataBindUrl, this.DeviceIPAddress);
                    lock (DeviceHosts) DeviceHosts.Add(new Uri(this.dataPortTxLink.Url).Host);
                }
                this.dataPortTxLink.PreAuthenticate = true;

                var sessionCredentials = GetSessionCredentials();
                this.dataPortTxLink.SessionCredentialsValue = sessionCredentials;

                if (!String.IsNullOrEmpty(this.DeviceIPAddress))
                {
                    openPortResponse open;
                    lock (this.syncObject)
                    {
                        open = this.dataPortTxLink.openPort(this.empty);
                    }

                    if (open.OpenResult == OpenResultType.OK)
                    {
                        // On success the device-issued SessionId replaces the default one, and the
                        // header is set again so later calls send it.
                        sessionCredentials.SessionId = open.SessionId;
                        this.dataPortTxLink.SessionCredentialsValue = sessionCredentials;
                    }
                    else if (open.OpenResult == OpenResultType.TooManyConnections)
                    {
                        // With TooManyConnections the default credentials are kept and Initialize
                        // still reports success, so polling goes ahead without a new session id.
                        this.dataPortTxLink.SessionCredentialsValue = sessionCredentials;
                    }
                    else
                    {
                        // Any other open result releases the client and reports failure.
                        this.CloseTCPConnection();
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error initializing TxLinkData.", ex);
                this.CloseTCPConnection();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends closePort and disposes the client whatever the reply; returns true only when the
        /// device answers OK. If the client is already gone or the call throws, it returns false.
        /// </summary>
        public bool CloseDataPort()
        {
            try
            {
                var response = this.dataPortTxLink.closePort(this.empty);
                this.CloseTCPConnection();
                if (response.result == OperationResultType.OK)
                {
                    return true;
                }
            }
            catch
            {
                this.CloseTCPConnection();
            }

            return false;
        }

        /// <summary>
        /// Safe to call repeatedly: the null check turns later calls into no-ops.
        /// </summary>
        public void CloseTCPConnection()
        {
            if (dataPortTxLink != null)
            {
                this.dataPortTxLink.Dispose();
                this.dataPortTxLink = null;
            }
        }

        #endregion

        #region public properties

        public string DeviceIPAddress
        {
            get { return this.deviceIPAddress; }
            set { this.deviceIPAddress = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// nextPollDue is set on every path. It is 250 ms by default and after a WebException or
        /// other error, and TxLinkParameters.TimeOut after a failed result or lost session.
        /// Otherwise it is the device's msNextPollDue minus local parsing time. Returns null
        /// whenever no package is produced.
        /// </summary>
        public TxLinkDataPackage GetData(ref int nextPollDue)
        {
            nextPollDue = 250;

            try
            {
                // The URL and timeout are rebuilt on each poll from the current DeviceIPAddress
                // and parameter values.
                this.dataPortTxLink.Url = String.Format(TxLinkParameters.DataBindUrl, this.DeviceIPAddress);
                this.dataPortTxLink.Timeout = TxLinkParameters.TimeOut;

                var txLinkPackage = new TxLinkDataPackage();
                // LocalTime records the local clock at the start of the poll, before the device
                // call.
                txLinkPackage.LocalTime = DeviceClock.Now;

                getFgBufferedDataResponse response;
                lock (this.syncObject)
                {
                    response = this.dataPortTxLink.getFgBufferedData(this.empty);
                }
                // The stopwatch starts after the reply arrives, so it measures only the local
                // processing subtracted below.
                var stopWatch = new Stopwatch();
                stopWatch.Start();

                // A non-OK result closes the port, which disposes the client, and backs off for a
                // full TimeOut. Later calls then fail inside the try and return null until
                // Initialize runs again.
                if (response.result != OperationResultType.OK)
                {
                    this.CloseDataPort();
                    nextPollDue = TxLinkParameters.TimeOut;
                    return null;
                }

                txLinkPackage.CurrentTime = response.currentTime;
                txLinkPackage.CurrentTimeSpecified = response.currentTimeSpecified;
                txLinkPackage.StartTime = response.startTime;
                txLinkPackage.StartTimeSpecified = response.startTimeSpecified;
                txLinkPackage.DataOverflowed = response.dataOverflowed;
                txLinkPackage.MoreData = response.moreData;

                // Each stream is parsed only when present with at least one row; Events and
                // Settings only need to be non-null.
                if (response.SlowData != null && response.SlowData.Row.Length != 0)
                {
                    this.GetSlowData(response, txLinkPackage);
                }

                if (response.FastData != null && response.FastData.Row.Length != 0)
                {
                    this.GetFastData(response, txLinkPackage);
                }

                if (response.BreathData != null && response.BreathData.Row.Length != 0)
                {
                    this.GetBreathData(response, txLinkPackage);
                }

                if (response.Events != null)
                {
                    this.GetEvents(response, txLinkPackage);
                }

                if (response.Settings != null)
                {
                    this.GetSettings(response, txLinkPackage);
                }

                stopWatch.Stop();

                // Example: msNextPollDue of 250 with 40 ms spent parsing gives a 210 ms wait; if
                // parsing took 250 ms or more the wait drops to 10 ms.
                nextPollDue = Convert.ToInt32(response.msNextPollDue, CultureInfo.InvariantCulture);
                if (nextPollDue - stopWatch.ElapsedMilliseconds > 0)
                {
                    nextPollDue = nextPollDue - (int)stopWatch.ElapsedMilliseconds;
                }
                else
                {
                    nextPollDue = 10;
                }

                // While the device still holds buffered data, the next poll is pulled forward to
                // 10 ms regardless of msNextPollDue.
                if (response.moreData)
                {
                    log.Debug("Backdata. Poll in 10 ms");
                    nextPollDue = 10;
                }

                return txLinkPackage;
            }
            catch (WebException wex)
            {
                // nextPollDue stays at 250 ms, so the caller retries soon.
                log.Error("Web fault, no connection established", wex);
            }
            catch (InvalidOperationException ivoex)
            {
                // Treated as a lost session: the port is closed and the next poll waits a full
                // TimeOut.
                log.Error("No session Id, connection closed, port Not Open", ivoex);
                this.CloseDataPort();
                nextPollDue = TxLinkParameters.TimeOut;

            }
            catch (Exception ex)
            {
                // Parse errors end here and drop the whole poll, such as a non-numeric event
                // duration or a repeated signal name.
                log.Error("Error while processing data.", ex);
            }

            return null;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the credentials header with a fixed user, password and default session id;
        /// Initialize replaces the session id when the port opens.
        /// </summary>
        private static SessionCredentials GetSessionCredentials()
        {
            return new SessionCredentials
            {
                UserName = "Oscar",
                Password = "Xs#f60Pn+7BE6d3^0o",
                SessionId = 9
            };
        }

        /// <summary>
        /// TherapyMode is parsed from the TxMode text. If TxMode is null the property keeps the new
        /// object's default, and if parsing fails Enum.TryParse leaves default(TherapyMode). The
        /// settings are stamped with the poll's currentTime.
        /// </summary>
        private void GetSettings(getFgBufferedDataResponse response, TxLinkDataPackage txLinkPackage)
        {
            TxLinkSettings settings = new TxLinkSettings();
            if (response.Settings.TxMode != null)
            {
                TherapyMode therapyMode = TherapyMode.UNKNOWN;
                Enum.TryParse(response.Settings.TxMode, out therapyMode);
                settings.TherapyMode = therapyMode;
            }
            settings.TimeStamp = response.currentTime;
            settings.Settings = response.Settings;
            txLinkPackage.Settings = settings;
        }

        /// <summary>
        /// Only entries of kind Event become TxLinkEvents. Data is read as seconds with invariant
        /// culture, so "2.5" gives 2.5 s, and a non-numeric value throws out to GetData.
        /// </summary>
        private void GetEvents(getFgBufferedDataResponse response, TxLinkDataPackage txLinkPackage)
        {
            foreach (EventType eventType in response.Events)
            {
                if (eventType.EventType1 == EventInfoType.Event)
                {
                    TxLinkEvent txLinkEvent = new TxLinkEvent();
                    txLinkEvent.Name = eventType.EventId;
                    txLinkEvent.Duration = TimeSpan.FromSeconds(Convert.ToDouble(eventType.Data, CultureInfo.InvariantCulture));
                    txLinkEvent.TimeStamp = eventType.Timestamp;

                    txLinkPackage.AddEvent(txLinkEvent);
                }
            }
        }

        /// <summary>
        /// BreathStartTime comes from the block's start, while each sample carries its own row
        /// offset.
        /// </summary>
        private void GetBreathData(getFgBufferedDataResponse response, TxLinkDataPackage txLinkPackage)
        {
            var signals = response.BreathData.signals.Split(TxLinkParameters.Seperator);

            txLinkPackage.BreathData = GetBreathData(response.BreathData.Row, signals);
            txLinkPackage.BreathStartTime = response.BreathData.start;

        }

        /// <summary>
        /// Fast and slow blocks share the same parsing into one double array per signal.
        /// </summary>
        private void GetFastData(getFgBufferedDataResponse response, TxLinkDataPackage txLinkPackage)
        {
            var signals = response.FastData.signals.Split(TxLinkParameters.Seperator);
            txLinkPackage.FastData = this.GetData(response.FastData.Row, signals);
        }
        
        private void GetSlowData(getFgBufferedDataResponse response, TxLinkDataPackage txLinkPackage)
        {
            var signals = response.SlowData.signals.Split(TxLinkParameters.Seperator);
            txLinkPackage.SlowData = this.GetData(response.SlowData.Row, signals);
        }

        /// <summary>
        /// Builds one array per signal name, each as long as the row count, and stores value i of
        /// each row under signal i. Example: signals Flow,Pressure with rows "1.5,2" and "3" give
        /// Flow [1.5, 3] and Pressure [2, 0]. Extra values are ignored, missing or unparseable ones
        /// stay 0, and a repeated signal name makes Add throw.
        /// </summary>
        private Dictionary<string, double[]> GetData(StreamDataRowType[] rows, string[] signals)
        {
            if (signals.Length == 0)
            {
                return null;
            }

            var dic = new Dictionary<string, double[]>();
            var count = rows.Length;

            foreach (var signal in signals)
            {
                dic.Add(signal, new double[count]);
            }

            var index = 0;
            foreach (var row in rows)
            {
                var values = row.Value.Split(TxLinkParameters.Seperator);

                for (var i = 0; i < Math.Min(values.Length, signals.Length); i++)
                {
                    try
                    {
                        dic[signals[i]][index] = Convert.ToDouble(values[i], CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                    }
                }

                index++;
            }

            return dic;
        }

        /// <summary>
        /// Same layout as the double version, but each cell is a TxLinkBreathSample. Its Offset is
        /// the row's msStartOffset in milliseconds, shared by every signal in that row. A cell
        /// whose value or row offset does not parse, or that the row lacks, stays null.
        /// </summary>
        private Dictionary<string, TxLinkBreathSample[]> GetBreathData(StreamDataRowType[] rows, string[] signals)
        {
            if (signals.Length == 0)
            {
                return null;
            }

            var dic = new Dictionary<string, TxLinkBreathSample[]>();
            var count = rows.Length;

            foreach (var signal in signals)
                dic.Add(signal, new TxLinkBreathSample[count]);

            var index = 0;
            foreach (var row in rows)
            {
                var values = row.Value.Split(TxLinkParameters.Seperator);

                for (var i = 0; i < Math.Min(values.Length, signals.Length); i++)
                {
                    try
                    {
                        var breathSample = new TxLinkBreathSample();
                        breathSample.Offset = TimeSpan.FromMilliseconds(Convert.ToDouble(row.msStartOffset, CultureInfo.InvariantCulture));
                        breathSample.Value = Convert.ToDouble(values[i], CultureInfo.InvariantCulture);
                        dic[signals[i]][index] = breathSample;
                    }
                    catch
                    {
                    }
                }

                index++;
            }

            return dic;
        }

        /// <summary>The hosts of the TxLink devices, whose own certificates are taken unchecked.</summary>
        private static readonly HashSet<string> DeviceHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Any certificate without policy errors passes; others are judged by the request's host,
        /// read under the same lock Initialize uses when adding hosts.
        /// </summary>
        public static bool TrustAllCertificatesCallback(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            if (error == SslPolicyErrors.None)
                return true;
            // Accept anything from a TxLink device; other servers' certificates must be valid
            lock (DeviceHosts) return sender is HttpWebRequest request && DeviceHosts.Contains(request.RequestUri.Host);
        }

        /// <summary>
        /// Only releases the client; no closePort is sent to the device.
        /// </summary>
        public void Dispose()
        {
            this.CloseTCPConnection();
        }

        #endregion
    }
}
