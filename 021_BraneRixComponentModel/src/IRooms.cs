/*
 * Collection of rooms that are found by name and persisted to a single data store.
 */
#region Namespaces

#endregion

namespace BraneRix.ComponentModel
{
    public interface IRooms
    {
        IRoom[] Items { get; }

        void Add(IRoom room);
        bool Remove(IRoom room);

        void Clear();

        IRoom Find(string name);

        void Save(IData data);
        void Load(IData data);
    }
}
