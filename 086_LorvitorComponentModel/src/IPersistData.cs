/*
 * Saves an object's state into, and loads it from, an IData.
 */
namespace Lorvitor.ComponentModel
{
    public interface IPersistData
    {
        void Save(IData data);
        void Load(IData data);
    }
}
