/*
 * Workspace properties that keep nothing: each getter returns the default the caller passes,
 * setters and Save discard their input, and ValueExists is always false, so a value that is set is
 * never read back.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudWorkspaceProperties : IWorkspaceProperties
    {

        /// <summary>
        /// For example, GetIntValue("x", 5) returns 5 even right after SetIntValue("x", 9).
        /// </summary>
        public int GetIntValue(string propertyName, int defaultValue)
        {
            return defaultValue;
        }

        public double GetDoubleValue(string propertyName, double defaultValue)
        {
            return defaultValue;
        }

        public bool GetBoolValue(string propertyName, bool defaultValue)
        {
            return defaultValue;
        }

        public string GetStringValue(string propertyName, string defaultValue)
        {
            return defaultValue;
        }

        public void SetIntValue(string propertyName, int value)
        {
        }

        public void SetBoolValue(string propertyName, bool value)
        {
        }

        public void SetStringValue(string propertyName, string value)
        {
        }

        public void SetDoubleValue(string propertyName, double value)
        {
        }

        public bool ValueExists(string propertyName)
        {
            return false;
        }

        public void Save()
        {
        }
    }
}
