/*
 * A contract for categories of aliases held by string ID. Categories can be added, removed by ID,
 * instance or index, found and cleared. Save and Load each take both a local and a global IData
 * store.
 */
namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Aliasing manager that manages a set of aliasing categories.
    /// </summary>
    public interface IAliasingManager
    {
        IAliasingCategory[] Categories { get; }
        IAliasingCategory AddCategory(string id);
        void AddCategory(IAliasingCategory category);
        bool RemoveCategory(string id);
        bool RemoveCategory(IAliasingCategory category);
        void RemoveCategory(int index);
        IAliasingCategory Find(string id);
        void Clear();
        void Save(IData localData, IData globalData);
        void Load(IData localData, IData globalData);
    }
}
