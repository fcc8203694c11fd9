/*
 * Gathers the C1's REST paths and JSON keys as constants, along with two extension methods that
 * read a single key from a JToken. GetBoolValue and GetStringValue share one pattern. By default
 * every problem (a null token, a missing key or a value that cannot be converted) returns the
 * type's default, false or null, so the caller cannot tell these cases apart. With throwException
 * set, each case raises an exception instead. C1RecordingStatus and C1Status rely on the lenient
 * default to tolerate absent recording data.
 */
using Newtonsoft.Json.Linq;
using System;

namespace QuadeZo.QuadeZo.C1
{
    public static class JSonHelper
    {
        // The C1's REST paths and JSON keys (C1NetworkCommunication's calls). The network keys are the
        // ones C1NetworkStatus.FromJson reads back from the C1; the root path is the GET on the base
        // address; the rest are the constant's name without its "C1" prefix.
        public const string C1Root = "/";
        public const string C1RETURN_CODE = "RETURN_CODE";
        public const string C1Network = "/Network";
        public const string C1DhcpClient = "DHCPClientEnabled";
        public const string C1IpAddress = "IPAddress";
        public const string C1SubnetMask = "SubnetMask";
        public const string C1DefaultGateway = "DefaultGateway";
        public const string C1DNSServers = "DNSServers";
        public const string C1DHCPServer = "DHCPServer";
        public const string C1DHCPServerEnabled = "Enabled";
        public const string C1PoolOffset = "PoolOffset";
        public const string C1PoolSize = "PoolSize";
        public const string C1LeaseTime = "LeaseTimeSeconds";
        public const string C1admPasswordSend = "/admPasswordSend";
        public const string C1ChangePassword = "ChangePassword";
        public const string C1licensePush = "/licensePush";
        public const string C1License = "License";
        public const string C1upgrade = "/upgrade";
        public const string C1ADCChannelInfo = "/ADCChannelInfo";
        public const string C1adc = "/adc";
        public const string C1adcStop = "/adcStop";
        public const string C1a1Port = "/a1Port";
        public const string C1a1PortDisassociate = "/a1PortDisassociate";
        public const string C1Bda = "Bda";
        public const string C1BtPort = "BtPort";
        public const string C1StreamType = "StreamType";
        public const string C1ConnectionType = "ConnectionType";
        public const string C1BTPin = "BTPin";
        public const string C1btDiscovery = "/btDiscovery";
        public const string C1Serial = "/Serial";
        public const string C1SerialDisconnect = "/SerialDisconnect";
        public const string C1SerialPort = "SerialPort";
        public const string C1baudrate = "baudrate";
        public const string C1USB = "USB";
        public const string C1StandbyMode = "/StandbyMode";
        public const string C1StandByTimeout = "StandByTimeout";
        public const string C1RecorderReady = "/RecorderReady";
        public const string C1FriendlyName = "/FriendlyName";
        public const string C1NAME = "NAME";
        public const string MCAU02CSerial = "/MCAU02CSerial";
        public const string RecorderSN = "RecorderSN";

        /// <summary>
        /// In strict mode a missing key throws InvalidOperationException inside the try, and the
        /// catch then wraps it. The caller therefore sees the outer "Not possible to evaluate"
        /// exception, with the "does not contain" one as its InnerException. A null token is
        /// checked before the try, so its ArgumentNullException reaches the caller unwrapped.
        /// </summary>
        public static bool GetBoolValue(this JToken token, string key, bool throwException = false)
        {
            if (token == null)
            {
                if (throwException)
                {
                    throw new ArgumentNullException("token", "Token must not be null");
                }
                return false;
            }
            try
            {
                // Indexing by a string key throws for tokens that are not objects, such as an
                // array or a plain value; the catch then handles it like a conversion failure.
                var t = token[key];
                if (t == null)
                {
                    if (throwException)
                    {
                        throw new InvalidOperationException("Token does not contain '" + key + "'");
                    }
                    return false;
                }
                return (bool)t;
            }
            catch (Exception exc)
            {
                if (throwException)
                {
                    throw new InvalidOperationException("Not possible to evaluate '" + key + "'.", exc);
                }
                return false;
            }
        }

        /// <summary>
        /// Follows the same null, missing-key and wrapping rules as GetBoolValue, with null as the
        /// lenient default. A present key whose value is JSON null also gives null, with no
        /// exception even in strict mode.
        /// </summary>
        public static string GetStringValue(this JToken token, string key, bool throwException = false)
        {
            if (token == null)
            {
                if (throwException)
                {
                    throw new ArgumentNullException("token", "Token must not be null");
                }
                return null;
            }
            try
            {
                var t = token[key];
                if (t == null)
                {
                    if (throwException)
                    {
                        throw new InvalidOperationException("Token does not contain '" + key + "'");
                    }
                    return null;
                }
                // The cast throws for an object or array value, so such values count as conversion
                // failures.
                return (string)t;
            }
            catch (Exception exc)
            {
                if (throwException)
                {
                    throw new InvalidOperationException("Not possible to evaluate '" + key + "'", exc);
                }
                return null;
            }
        }
    }
}
