/*
 * Saves itself to and loads itself from an IData source.
 */
namespace BraneRix.ComponentModel
{
    public interface IPersistData
    {
        void Save (IData data);
        void Load (IData data);
    }
}
