/*
 * Talks to a C1 unit over HTTP: a GET on the base address reads status, network and license data,
 * signed JSON POSTs send commands and settings, and a multipart POST uploads a stream for an
 * upgrade. Each request uses a new HttpClient, and when Password is non-empty GetHttpClientHeader
 * adds a Date header and an HMAC token computed by C1Authorization over verb, body hash, content
 * type, date and path. Replies carry a numeric return code in their JSON body, which
 * EvaluateReturnCode maps to ReturnCode. When the C1 rejects authentication, the password for
 * C1Serial is fetched through the static delegate set by Initialize, its SHA-256 hash replaces
 * Password, NewPasswordSet becomes true and the request is repeated. Initialize must therefore run
 * before any request can reach that path.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

using log4net;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuadeZo.QuadeZo.C1
{
    /// <summary>
    /// This class provides the ability to communicate with the C1 through the network via http
    /// </summary>
    public class C1NetworkCommunication
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(C1NetworkCommunication));

        /// <summary>
        /// Takes the base address as is; every GET goes to exactly this URI and POST paths are
        /// resolved against it.
        /// </summary>
        public C1NetworkCommunication(Uri baseAddress, string c1Serial, string password)
        {
            BaseAddress = baseAddress;
            C1Serial = c1Serial;
            Password = password;
        }

        public C1NetworkCommunication(IPAddress ip, int port, string c1Serial, string password)
        {
            BaseAddress = new Uri(string.Format("http://{0}:{1}", ip, port)); 
            C1Serial = c1Serial;
            Password = password;
        }

        /// <summary>
        /// Key for the HMAC request signature; null or empty sends requests unsigned. After an
        /// authentication retry it holds the base64 SHA-256 of the fetched password, not the
        /// password itself.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Becomes true once a retry has replaced Password; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool NewPasswordSet { get; private set; }

        /// <summary>
        /// Passed to the password delegate and written into timeout and error logs.
        /// </summary>
        public string C1Serial { get; private set; }

        /// <summary>
        /// C1 Http Base Path
        /// Default port: 8080
        /// </summary>
        public const string UrlFormat = "http://{0}:8080";

        public Uri BaseAddress { get; private set; } 

        /// <summary>
        /// Shared by all instances; when set, each HttpClient is built on it without taking
        /// ownership, so disposing a client leaves the handler usable.
        /// </summary>
        public static HttpMessageHandler MessageHandler { get; set; }

        /// <summary>
        /// Shared across all instances and invoked without a null check in GetC1Password.
        /// </summary>
        private static Func<string, string> getPasswordFunc;

        /// <summary>
        /// Must run before a request can meet an unauthorized reply, since both retry paths call
        /// the delegate; a later call replaces the delegate for every instance.
        /// </summary>
        public static void Initialize(Func<string, string> getPasswordFunc)
        {
            logger.Info("C1NetworkCommunication.Initialize()");
            C1NetworkCommunication.getPasswordFunc = getPasswordFunc;
        }

        /// <summary>
        ///  Get the status of the C1.
        /// </summary>
        /// <returns>
        /// The <see cref="C1Status" />.
        /// </returns>
        public C1Status GetC1Status()
        {
            // Status is the JSON returned by a GET on the base address; one password retry is
            // allowed and each of the two waits may last 15 seconds.
            var result = GetHttpClientResults(true, 15000);
            if (result.ReturnCode == ReturnCode.ERRCODE_AUTH_FAILED || result.ReturnCode == ReturnCode.TIMEOUT)
            {
                // Auth failures and timeouts carry no usable body, so only the code is returned.
                return new C1Status(result.ReturnCode);
            }

            var status = C1Status.FromJson(result.Body);

            // FromJson gives null on a body it can't parse; that case is reported as NOT_DEFINED
            // rather than as null.
            if (status != null)
            {
                status.ReturnCode = result.ReturnCode;
            }
            else
            {
                status = new C1Status(ReturnCode.NOT_DEFINED);
            }

            return status;
        }

        public C1NetworkStatus GetC1NetworkStatus()
        {
            // Same GET as GetC1Status, with the same body read as network settings instead.
            var result = GetHttpClientResults(true, 15000);
            if (result.ReturnCode == ReturnCode.ERRCODE_AUTH_FAILED || result.ReturnCode == ReturnCode.TIMEOUT)
            {
                return new C1NetworkStatus(result.ReturnCode);
            }

            var status = C1NetworkStatus.FromJson(result.Body);

            if (status != null)
            {
                status.ReturnCode = result.ReturnCode;
            }
            else
            {
                status = new C1NetworkStatus(ReturnCode.NOT_DEFINED);
            }
            return status;
        }

        /// <summary>
        /// Gets a C1 license.
        /// </summary>
        /// <returns>C1License if request succeeds. Otherwise null is returned.</returns>
        public C1License GetC1License()
        {
            // No password retry and a 5 second limit per wait; an authentication failure returns
            // null straight away.
            var result = GetHttpClientResults(false, 5000);
            if (result.ReturnCode == ReturnCode.ERRCODE_AUTH_FAILED || result.ReturnCode == ReturnCode.TIMEOUT)
            {
                return null;
            }
                // FromJson returns null when the body can't be parsed, and a full license when the
                // body has no ADC_CHAN data, so null here covers parse errors as well as auth
                // failures and timeouts.
                return C1License.FromJson(result.Body);
        }

        /// <summary>
        /// Gets the recording status.
        /// </summary>
        /// <returns>C1 Recording Status if request succeeds. Otherwise null is returned.</returns>
        public C1RecordingStatus GetC1RecordingStatus()
        {
            // Like GetC1License but waits up to 15 seconds per stage; null stands for auth failure
            // or timeout.
            var result = GetHttpClientResults(false, 15000);
            if (result.ReturnCode == ReturnCode.ERRCODE_AUTH_FAILED || result.ReturnCode == ReturnCode.TIMEOUT)
            {
                return null;
            }

            return C1RecordingStatus.FromJson(result.Body);
        }

        /// <summary>
        /// Return 200 OK if successful. Return 400 Bad Request is unsuccessful.
        /// </summary>
        /// <param name="settings">settings. Cannot be null. </param>
        /// <returns>return code result</returns>
        public ReturnCode UpdateC1NetworkSettings(C1NetworkStatus settings)
        {
            //  Add the network settings
            var networkJson = new JObject();
            // DhcpClient is always sent; the static address fields follow only when it is false,
            // and then IpAddress, SubnetMask and DNSServers must be non-null.
            networkJson.Add(JSonHelper.C1DhcpClient, settings.DhcpClient);
            if (!settings.DhcpClient)
            {
                networkJson.Add(JSonHelper.C1IpAddress, settings.IpAddress.ToString());
                networkJson.Add(JSonHelper.C1SubnetMask, settings.SubnetMask.ToString());
                // The gateway is optional; leaving it null just omits the key.
                if (settings.DefaultGateway != null)
                {
                    networkJson.Add(JSonHelper.C1DefaultGateway, settings.DefaultGateway.ToString());
                }

                // Each DNS address is sent as its string form in a JSON array, e.g. two servers
                // give a two-element array.
                var dnsServers = new JArray(settings.DNSServers.Select(a => a.ToString()).ToArray());
                networkJson.Add(JSonHelper.C1DNSServers, dnsServers);
            }

            //  Add the DHCP Server settings
            var dhcpServerJson = new JObject();
            // Pool offset, size and lease time are sent only when the C1 DHCP server is enabled;
            // otherwise the nested object holds just the flag.
            dhcpServerJson.Add(JSonHelper.C1DHCPServerEnabled, settings.DHCPServerEnabled);
            if (settings.DHCPServerEnabled)
            {
                dhcpServerJson.Add(JSonHelper.C1PoolOffset, settings.PoolOffset);
                dhcpServerJson.Add(JSonHelper.C1PoolSize, settings.PoolSize);
                dhcpServerJson.Add(JSonHelper.C1LeaseTime, settings.LeaseTime);
            }

            // The DHCP server settings are nested as one object inside the network object, so both
            // go in a single request.
            networkJson.Add(JSonHelper.C1DHCPServer, dhcpServerJson);

            // Exceptions from DoHttpPost, such as one for an unexpected HTTP status, propagate to
            // the caller.
            return DoHttpPost(JSonHelper.C1Network, networkJson.ToString());
        }

        /// <summary>
        /// Sets a new c1 password. Return 200 OK if successful.
        /// </summary>
        /// <param name="newPassword">new password.</param>
        /// <returns>return code result</returns>
        public ReturnCode SetC1Password(string newPassword)
        {
            // DoHttpPost hides this body in its logs because the path is the password path.
            // Password is left unchanged here; only the retry paths replace it.
            var changePasswordJson = new JObject {{ JSonHelper.C1ChangePassword, newPassword } };
            var settings = changePasswordJson.ToString();
            return DoHttpPost(JSonHelper.C1admPasswordSend, settings);
        }

        /// <summary>
        /// Sets a new c1 license. Return 200 OK if successful.
        /// </summary>
        /// <param name="license">license value.</param>
        /// <returns>return code result</returns>
        public ReturnCode SetC1License(string license)
        {
            // The license text is wrapped as a single JSON string value under the license key.
            var registrationJson = new JObject { { JSonHelper.C1License, license } };
            var settings = registrationJson.ToString();
            return DoHttpPost(JSonHelper.C1licensePush, settings);
        }

        public ReturnCode Upgrade(Stream fileStream)
        {
            // Goes through the multipart upload path, which waits up to 60 seconds per stage and
            // has no password retry.
            return DoFileUploadPost(JSonHelper.C1upgrade, fileStream);
        }

        public ReturnCode PostADCChannelInfo(string json)
        {
            // The caller's JSON is posted unchanged and is signed exactly as given.
            return DoHttpPost(JSonHelper.C1ADCChannelInfo, json);
        }

        #region commands

        public bool StartAdc()
        {
            string path = JSonHelper.C1adc;
            var startAdcJson = new JObject();
            var result = DoHttpPost(path, startAdcJson.ToString());
            // Only the unlicensed code becomes an exception; every other non-OK code, including
            // TIMEOUT and ERRCODE_AUTH_FAILED, just yields false.
            if (result == ReturnCode.ERRCODE_FEATURE_UNLICENSED)
            {
                throw new UnauthorizedAccessException("Could not start Adc. The '30F Bluetooth ADC Logger' license does not allow this operation.");
            }
            return result == ReturnCode.OK;
        }

        public bool StopAdc()
        {
            string path = JSonHelper.C1adcStop;
            var stopAdcJson = new JObject();
            // There is no license check here, so an unlicensed reply simply gives false.
            return DoHttpPost(path, stopAdcJson.ToString()) == ReturnCode.OK;
        }

        public bool AssociateWithA1Port(string bda, int btPort, string streamType, string connectionType, string bt_pin)
        {
            string path = JSonHelper.C1a1Port;
            // The body carries bda, btPort, streamType, connectionType and bt_pin as given; none
            // of them is checked here.
            var startAdcJson = new JObject(new JProperty(JSonHelper.C1Bda, bda),
                                           new JProperty(JSonHelper.C1BtPort, btPort),
                                           new JProperty(JSonHelper.C1StreamType, streamType),
                                           new JProperty(JSonHelper.C1ConnectionType, connectionType),
                                           new JProperty(JSonHelper.C1BTPin, bt_pin));
            var result = DoHttpPost(path, startAdcJson.ToString());
            // As in StartAdc, only the unlicensed code throws; other failures return false.
            if (result == ReturnCode.ERRCODE_FEATURE_UNLICENSED)
            {
                throw new UnauthorizedAccessException("Could not start a A1 port. The '30F Bluetooth ADC Logger' license does not allow this operation.");
            }
            return result == ReturnCode.OK;
        }

        public bool DisassociateFromA1Port(string bda, int btPort)
        {
            string path = JSonHelper.C1a1PortDisassociate;
            var startAdcJson = new JObject(new JProperty(JSonHelper.C1Bda, bda),
                                           new JProperty(JSonHelper.C1BtPort, btPort));
            // The port is identified by the same bda and btPort pair used when associating.
            return DoHttpPost(path, startAdcJson.ToString()) == ReturnCode.OK;
        }

        public void StartBluetoothDiscovery()
        {
            string path = JSonHelper.C1btDiscovery;
            var startAdcJson = new JObject();
            // The return code is discarded; only exceptions from DoHttpPost reach the caller.
            DoHttpPost(path, startAdcJson.ToString());
        }

        public bool DisconnectSerial(int serialPort, bool isUsb)
        {
            // Unlike the other commands, serial connect and disconnect catch every exception,
            // including the InvalidOperationException from DoHttpPost, log it and return false.
            try
            {
                string path = JSonHelper.C1SerialDisconnect;
                var disconnectSerialJson = new JObject(
                    new JProperty(JSonHelper.C1SerialPort, serialPort));
                // The USB flag is added only when true; a serial link sends no USB key at all.
                if (isUsb)
                {
                    disconnectSerialJson.Add(new JProperty(JSonHelper.C1USB, true));
                }
                return DoHttpPost(path, disconnectSerialJson.ToString()) == ReturnCode.OK;
            }
            catch (Exception ex)
            {
                logger.Error("Error disconnecting serial port.", ex);
            }
            return false;
        }

        public bool ConnectSerial(int serialPort, string streamType, int baudrate, bool isUsb)
        {
            try
            {
                string path = JSonHelper.C1Serial;
                var connectSerialJson = new JObject(new JProperty(JSonHelper.C1SerialPort, serialPort),
                                                    new JProperty(JSonHelper.C1StreamType, streamType),
                                                    new JProperty(JSonHelper.C1baudrate, baudrate));
                // Same rule as DisconnectSerial: the USB key appears only for USB links.
                if (isUsb)
                {
                    connectSerialJson.Add(new JProperty(JSonHelper.C1USB, true));
                }
                return DoHttpPost(path, connectSerialJson.ToString()) == ReturnCode.OK;
            }
            catch (Exception ex)
            {
                logger.Error("failed to connect the serial port, ", ex);
            }
            return false;
        }

        public ReturnCode SetStandByTimeout(int timeoutSec)
        {
            string path = JSonHelper.C1StandbyMode;
            var standbyModeJson = new JObject();
            // timeoutSec is sent unchanged, in seconds.
            standbyModeJson.Add(JSonHelper.C1StandByTimeout, timeoutSec);
            return DoHttpPost(path, standbyModeJson.ToString());
        }

        /// <summary>
        /// Resets the recorderReady flag while in standby. This will have no effect otherwise.
        /// </summary>
        /// <returns>Result code of the operation.</returns>
        public ReturnCode ResetRecorderReady()
        {
            string path = JSonHelper.C1RecorderReady;
            var standbyTimeoutJson = new JObject();
            // The body reuses the standby-timeout key with 0 but is posted to the recorder-ready
            // path rather than the standby path.
            standbyTimeoutJson.Add(JSonHelper.C1StandByTimeout, 0);
            return DoHttpPost(path, standbyTimeoutJson.ToString());
        }

        public ReturnCode SetFriendlyName(string name)
        {
            string path = JSonHelper.C1FriendlyName;
            var friendlyNameJson = new JObject();
            friendlyNameJson.Add(JSonHelper.C1NAME, name);
            return DoHttpPost(path, friendlyNameJson.ToString());
        }

        public ReturnCode SetRecorderSerialNumber(string serial)
        {
            string path = JSonHelper.MCAU02CSerial;
            var recorderSerialJson = new JObject();
            recorderSerialJson.Add(JSonHelper.RecorderSN, serial);
            return DoHttpPost(path, recorderSerialJson.ToString());
        }
        #endregion

        #region sending and receiving methods


        /// <summary>
        /// Uploads the stream as one multipart file part named "file" with file name "data". The
        /// client is created directly, so MessageHandler is not used, and an authentication failure
        /// gets no password retry: the code from the body is returned as is.
        /// </summary>
        private ReturnCode DoFileUploadPost(string path, Stream s)
        {
            using (HttpClient client = new HttpClient())
            {
                using (var content = new MultipartFormDataContent())
                {
                    content.Add(new StreamContent(s), "file", "data");
                    var uri = new Uri(string.Format("{0}/{1}", BaseAddress.AbsoluteUri.TrimEnd('/'), path.TrimStart('/')));
                    if (!string.IsNullOrEmpty(Password))
                    {
                        // The signature covers the whole serialized multipart body, read into
                        // bytes, and the full content type including its boundary, so the content
                        // must not change after this call.
                        GetHttpClientHeader(path, content, "POST", content.Headers.ContentType.ToString(), client);
                    }

                    try
                    {
                        var task = client.PostAsync(uri, content);
                        // Each stage waits 60 seconds, and a late response or a late body read
                        // both give TIMEOUT. Any HTTP status is accepted, because only the JSON
                        // return code is evaluated.
                        if (task.Wait(60000))
                        {
                            var readTask = task.Result.Content.ReadAsStringAsync();
                            if (readTask.Wait(60000))
                            {
                                return EvaluateReturnCode(readTask.Result);
                            }
                            else
                            {
                                return ReturnCode.TIMEOUT;
                            }
                        }
                        else
                        {
                            return ReturnCode.TIMEOUT;
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        return ReturnCode.TIMEOUT;
                    }
                    catch (Exception exception)
                    {
                        logger.Error("Error while trying to do a post", exception);
                        // Other errors, including invalid JSON in the reply, are logged and become
                        // ERRCODE_INTERNAL instead of an exception.
                        return ReturnCode.ERRCODE_INTERNAL;
                    }
                }
            }
        }

        /// <summary>
        /// Posts body to path and maps the reply to a ReturnCode. 200 and 400 replies are judged by
        /// their JSON return code; a 401, or an authentication-failure code in the body, leads to a
        /// password refresh and a recursive retry; any other status, unreadable JSON or other
        /// errors throw InvalidOperationException; timeouts give TIMEOUT.
        /// </summary>
        private ReturnCode DoHttpPost(string path, string body)
        {
            // The password-change body is replaced by "<hidden>" in every log line below.
            string loggedBody = path == JSonHelper.C1admPasswordSend ? "<hidden>" : body;
            using (var client = GetHttpClient())
            {
                string contentType = "application/json";
                client.BaseAddress = BaseAddress;
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(contentType));
                // The relative path is resolved against client.BaseAddress.
                var httpContent = new HttpRequestMessage(HttpMethod.Post, path) { Content = new StringContent(body) };
                // Overrides StringContent's default text/plain type so the Content-Type that is
                // sent matches the one that is signed.
                httpContent.Content.Headers.ContentType = new MediaTypeWithQualityHeaderValue(contentType);
                if (!string.IsNullOrEmpty(Password))
                {
                    // Signing covers the same path, body text and content type that go on the
                    // wire.
                    GetHttpClientHeader(path, body, "POST", contentType, client);
                }
                try
                {
                    var task = client.SendAsync(httpContent);
                    // Waits up to 15 seconds for the response, then up to 15 more for its body.
                    if (!task.Wait(15000))
                    {
                        logger.Info(string.Format("Timeout DoHttpPost: {0}, {1}, {2}, {3}", C1Serial, BaseAddress.AbsoluteUri, path, loggedBody));
                        return ReturnCode.TIMEOUT;
                    }

                    switch (task.Result.StatusCode)
                    {
                        case HttpStatusCode.OK:
                        // A 400 reply still carries a JSON return code, so it is read the same way
                        // as a 200.
                        case HttpStatusCode.BadRequest:
                            var readTask = task.Result.Content.ReadAsStringAsync();
                            if (readTask.Wait(15000))
                            {
                                ReturnCode rc;
                                try
                                {
                                    rc = EvaluateReturnCode(readTask.Result);
                                }
                                catch (JsonReaderException ex)
                                {
                                    logger.Error("Error while doing http post. "
                                        + C1Serial + ", "
                                        + BaseAddress.AbsoluteUri + ", "
                                        + path + ", "
                                        + loggedBody + ", " + Environment.NewLine +
                                        "result: " + readTask.Result + ". Exception: ", ex);

                                    // Wrapping it as InvalidOperationException lets it pass
                                    // through the rethrow clause below unchanged.
                                    throw new InvalidOperationException(
                                        string.Format("DoHttpPost error: returned status code {0}. Could not read json.", task.Result.StatusCode),
                                        ex);
                                }
                                // An authentication-failure code in the body is handled like an
                                // HTTP 401: leaving the switch leads to the password retry.
                                if (rc == ReturnCode.ERRCODE_AUTH_FAILED)
                                {
                                    break;
                                }

                                return rc;
                            }
                            else
                            {
                                logger.Info(string.Format("Timeout reading result: {0}, {1}, {2}, {3}", C1Serial, BaseAddress.AbsoluteUri, path, loggedBody));
                                return ReturnCode.TIMEOUT;
                            }
                        default:
                            // A 401 breaks out to the retry; any other status, e.g. 500, is logged
                            // and thrown.
                            if (task.Result.StatusCode != HttpStatusCode.Unauthorized)
                            {
                                logger.Error("Error while doing http post. "
                                    + C1Serial + ", "
                                    + BaseAddress.AbsoluteUri + ", "
                                    + path + ", "
                                    + loggedBody + ", ");
                                throw new InvalidOperationException(
                                    string.Format("DoHttpPost error: http status code {0}", task.Result.StatusCode));
                            }
                            break;
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    return ReturnCode.TIMEOUT;
                }
                catch (JsonReaderException ex)
                {
                    logger.Error("Error while doing http post. "
                        + C1Serial + ", "
                        + BaseAddress.AbsoluteUri + ", "
                        + path + ", "
                        + loggedBody + ", ",
                        ex);
                    // Converted so that callers see InvalidOperationException here as well.
                    throw new InvalidOperationException(
                        "Could not read json. " + Environment.NewLine +
                        "Exception: " + ex.Message);
                }
                catch (InvalidOperationException)
                {
                    // Rethrown as is so the general handler below doesn't wrap it a second time.
                    throw;
                }
                catch (Exception exception)
                {
                    logger.Error("Error while trying to do a post", exception);
                    throw new InvalidOperationException("Error while trying to do a post", exception);
                }

                // Unauthorized. Try again, with new password this time.
                string newPassword = GetC1Password();

                if (newPassword == null)
                {
                    // Note that "Unauthorized" is the case when the C1 is still using a
                    // default password. In this case the automatic password retrieval fails
                    // because no password has been supplied yet.
                    return ReturnCode.ERRCODE_AUTH_FAILED;
                }

                //  We have a password from the server so we can try again with the new password
                string newPasswordHash = C1Authorization.GetContentSha256(newPassword);
                // If the refreshed password hashes to the key already in use, retrying can't
                // change the outcome, so this ends the recursion; a delegate that keeps returning
                // the same password therefore allows at most one retry.
                if (newPasswordHash == Password)
                {
                    return ReturnCode.ERRCODE_AUTH_FAILED;
                }

                // The stored key becomes the base64 SHA-256 of the password, the same form
                // C1Authorization produces for content hashes.
                Password = newPasswordHash;
                NewPasswordSet = true;
                // The retry builds a new client and new signature headers with the new key.
                return DoHttpPost(path, body);
            }
        }

        /// <summary>
        /// Gets the status by issuing a GET on the base address of the C1.
        /// </summary>
        private DeviceResult GetHttpClientResults(bool retryIfUnauthorized, int millisecondsTimeout)
        {
            // Collects the return code first and then the raw body, which callers read back as
            // ReturnCode and Body.
            var taskResult = new DeviceResult();
            // Set inside the using block but acted on after it, so any retry runs after this
            // client is disposed.
            bool retryHttp = false;
            using (var client = GetHttpClient())
            {
                try
                {
                    // The authentication header must be set even for Get StatusRequest
                    if (!string.IsNullOrEmpty(Password))
                    {
                        // A GET is signed over the root path, an empty body and an empty content
                        // type; C1Authorization hashes an empty body to an empty string.
                        GetHttpClientHeader(JSonHelper.C1Root, string.Empty, "GET", string.Empty, client);
                    }

                    var task = client.GetAsync(BaseAddress);
                    // The same timeout applies to the response and again to reading its body, so a
                    // call can take up to twice millisecondsTimeout, e.g. 30 seconds for 15000.
                    if (task.Wait(millisecondsTimeout))
                    {
                        var readTask = task.Result.Content.ReadAsStringAsync();
                        if (readTask.Wait(millisecondsTimeout))
                        {
                            var rct = EvaluateReturnCode(readTask.Result);
                            // An authentication-failure code is not stored yet; the retry decision
                            // below adds it.
                            if (rct == ReturnCode.ERRCODE_AUTH_FAILED)
                            {
                                retryHttp = true;
                            }
                            else
                            {
                                taskResult.AddResults(rct);
                                taskResult.AddResults(readTask.Result);
                            }
                        }
                        else
                        {
                            taskResult.AddResults(ReturnCode.TIMEOUT);
                            logger.InfoFormat("Timeout on first stage GetHttpClientResults: {0}, {1}", C1Serial, BaseAddress.AbsoluteUri);
                        }
                    }
                    else
                    {
                        taskResult.AddResults(ReturnCode.TIMEOUT);
                        logger.InfoFormat("Timeout on second stage GetHttpClientResults: {0}, {1}", C1Serial, BaseAddress.AbsoluteUri);
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    taskResult.AddResults(ReturnCode.TIMEOUT);
                    return taskResult;
                }
                catch (HttpRequestException exception)
                {
                    taskResult.AddResults(ReturnCode.TIMEOUT);
                    // The error is logged only when the inner cause is not a thread abort.
                    if (!(exception.InnerException is System.Threading.ThreadAbortException))
                    {
                        logger.ErrorFormat("Error while executing a GET: {0}", exception.Message);
                    }
                    return taskResult;
                }
                catch (Exception exception)
                {
                    // Any other exception is also reported as TIMEOUT, so every failure reaches
                    // callers as TIMEOUT.
                    taskResult.AddResults(ReturnCode.TIMEOUT);
                    logger.Error("Error while executing a GET", exception);
                    return taskResult;
                }
            }

            if (retryHttp)
            {
                // try again: retrieve new c1 password and try again
                if (retryIfUnauthorized)
                {
                    // Unlike DoHttpPost, this path doesn't compare the new hash with the current
                    // key; the retry is bounded instead by passing false, so there is at most one
                    // retry.
                    string passwd = GetC1Password();
                    if (passwd == null)
                    {
                        taskResult.AddResults(ReturnCode.ERRCODE_AUTH_FAILED);
                        return taskResult;
                    }

                    Password = C1Authorization.GetContentSha256(passwd);
                    NewPasswordSet = true;
                    return GetHttpClientResults(false, millisecondsTimeout);
                }
                // Without retry permission an authentication failure is reported directly.
                taskResult.AddResults(ReturnCode.ERRCODE_AUTH_FAILED);
                return taskResult;
            }
            else
            {
                return taskResult;
            }
        }

        /// <summary>
        /// Signs one request: the same date string goes into both the signature and the Date
        /// header. The headers are placed on DefaultRequestHeaders, so they affect only requests
        /// sent through this client, and each method here sends one request per client.
        /// </summary>
        private void GetHttpClientHeader(string path, string body, string method, string contentType, HttpClient client)
        {
            string date = C1Authorization.GetCurrentTimeStampString();
            string token = C1Authorization.GenerateAuthorizationToken(method, body, path, contentType, date, Password);
            client.DefaultRequestHeaders.Add("Date", date);
            // The value is "WWW-Authenticate " followed by the base64 HMAC, so the header name
            // also appears at the start of its value.
            client.DefaultRequestHeaders.Add("WWW-Authenticate", token);
        }

        private void GetHttpClientHeader(string path, HttpContent content, string method, string contentType, HttpClient client)
        {
            string date = C1Authorization.GetCurrentTimeStampString();
            // Blocks until the multipart content is serialized to bytes; those bytes are hashed
            // for the signature.
            byte[] buffer = content.ReadAsByteArrayAsync().Result;
            string token = C1Authorization.GenerateAuthorizationToken(method, buffer, path, contentType, date, Password);
            client.DefaultRequestHeaders.Add("Date", date);
            client.DefaultRequestHeaders.Add("WWW-Authenticate", token);
        }

        private HttpClient GetHttpClient()
        {
            if (MessageHandler != null)
            {
                return new HttpClient(MessageHandler, false);
            }

            return new HttpClient();
        }
        #endregion

        private string GetC1Password()
        {
            // Throws if Initialize was never called, since the delegate is invoked without a null
            // check; callers treat a null result as an authentication failure.
            return getPasswordFunc(C1Serial);
        }

        private ReturnCode EvaluateReturnCode(string cumulusResult)
        {
            // Invalid JSON throws JsonReaderException, which DoHttpPost turns into
            // InvalidOperationException and the other callers catch.
            JObject jObject = JObject.Parse(cumulusResult);
            int returnCode;
            // The field is read as text and then parsed, so both 3 and "3" give 3 if 3 is a
            // defined ReturnCode value; a missing field, non-numeric text or a number outside the
            // enum gives NOT_DEFINED.
            if (jObject != null && int.TryParse((string)jObject[JSonHelper.C1RETURN_CODE], out returnCode) && System.Enum.IsDefined(typeof(ReturnCode), returnCode))
            {
                return (ReturnCode)returnCode;
            }

            return ReturnCode.NOT_DEFINED;
        }
    }
}
