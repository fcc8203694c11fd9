using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {
	/// <summary>
	/// A collection of recording types.
	/// </summary>
	public interface IRecordingTypes {

		/// <summary>
		/// When add is true, the new type is also added to the collection.
		/// </summary>
		RecordingType CreateNew(bool add);
		void Add(RecordingType type);
		/// <summary>
		/// The bool result reports whether the type was removed.
		/// </summary>
		bool Remove(RecordingType type);
		void Clear();

		RecordingType[] Items { get; }

		/// <summary>
		/// Loads recording types from local and global data
		/// Not thread safe.
		/// </summary>
		void Load(IData localData, IData globalData);
	}
}
