/*
 * Carries the recorder flags (standby, ready) and the serial number from a JSON status reply.
 * FromJson reads them from the top-level data object through JSonHelper's lenient getters, so
 * missing keys become false or null instead of errors. Even a reply without data yields an object
 * holding false, false and null.
 */
using log4net;
using Newtonsoft.Json.Linq;
using System;

namespace QuadeZo.QuadeZo.C1
{
    public class C1RecordingStatus
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(typeof(C1License));

        #endregion

        public C1RecordingStatus(bool isStandby, bool isRecorderReady, string serial)
        {
            SetIsStandby(isStandby);
            SetIsRecorderReady(isRecorderReady);
            SetSerial(serial);
        }

        public bool IsStandby { get; private set; }
        private void SetIsStandby(bool value)
        {
            IsStandby = value;
        }

        public bool IsRecorderReady { get; private set; }
        private void SetIsRecorderReady(bool value)
        {
            IsRecorderReady = value;
        }

        public string Serial { get; private set; }
        private void SetSerial(string value)
        {
            Serial = value;
        }

        public static C1RecordingStatus FromJson(string json)
        {
            try
            {
                // Only a failing JObject.Parse reaches the catch and returns null, for example on
                // malformed text or a top-level array.
                var jsonData = JObject.Parse(json)["data"];
                return new C1RecordingStatus(
                    JSonHelper.GetBoolValue(jsonData, "IsStandby"),
                    JSonHelper.GetBoolValue(jsonData, "IsRecorderReady"),
                    JSonHelper.GetStringValue(jsonData, "SerialNumber"));
            }
            catch (Exception exc)
            {
                Log.Error("Could not parse recording C1 status from json.", exc);
                Log.ErrorFormat("Json: {0}", json);
            }
            return null;
        }
    }

}
