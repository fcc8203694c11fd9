/*
 * Keeps a collection of RecordingTemplate items. Items can be added, removed or cleared, looked up
 * by device id and name or by device, and saved or loaded.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {
	public interface IRecordingTemplates {
		void Add(RecordingTemplate template);
		void Remove(RecordingTemplate template);
		void Clear();

		RecordingTemplate[] Items { get; }

		RecordingTemplate Find(string deviceID, string name);

		RecordingTemplate[] FindForDevice(IDevice device);

		RecordingTemplate[] FindForDevice(string deviceID);

		void Save();

		void Load();
	}
}
