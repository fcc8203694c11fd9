/*
 * Named settings store for a workspace. Each typed getter takes a default value, and the typed
 * setters write int, bool, string or double values. ValueExists checks whether a name is stored,
 * and Save persists the values.
 */
namespace BraneRix.ComponentModel
{
    public interface IWorkspaceProperties
    {
        int GetIntValue(string propertyName, int defaultValue);
        double GetDoubleValue(string propertyName, double defaultValue);
        bool GetBoolValue(string propertyName, bool defaultValue);
        string GetStringValue(string propertyName, string defaultValue);

        void SetIntValue(string propertyName, int value);
        void SetBoolValue(string propertyName, bool value);
        void SetStringValue(string propertyName, string value);
        void SetDoubleValue(string propertyName, double value);
        bool ValueExists(string propertyName);

        /// <summary>
        /// Saves the value
        /// </summary>
        void Save();
    }
}
