/*
 * Typed name-value store for workspace properties. Each getter takes a fallback default value,
 * ValueExists tests whether a name is present, and Save writes the store.
 */
namespace Lorvitor.ComponentModel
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
		void Save();
	}
}
