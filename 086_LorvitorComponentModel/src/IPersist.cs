/*
 * Loads and saves to a default or given path, with a dirty flag.
 */
namespace Lorvitor.ComponentModel
{
    public interface IPersist
    {
        void Load();
        void Load(string path);
        void Save();
        void Save(string path);
        bool IsDirty { get; }

    }
}
