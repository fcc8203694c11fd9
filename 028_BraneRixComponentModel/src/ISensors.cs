/*
 * A sensor collection that creates, adds, removes and looks up sensors by name, signal type, main
 * type or category, and saves or loads them with local and global data.
 */
namespace BraneRix.ComponentModel
{
    public interface ISensors
    {
        ISensor CreateNew(bool add);

        void Add(ISensor sensor);
        bool Remove(ISensor sensor);
        void Clear();

        ISensor[] Items { get; }
        string[] Categories { get; }

        ISensor Find(string name);
        ISensor Find(SignalType name);

        ISensor[] FindForType(string mainType);
        ISensor[] FindForCategory(string category);

        void Save(IData localData, IData globalData);
        void Load(IData localData, IData globalData);
    }
}
