/*
 * Creates IData objects from paths, checks whether one exists, resolves full paths and exposes a
 * logger.
 */
namespace BraneRix.ComponentModel
{
    public interface IDataFactory
    {
        IData CreateDBData(string path);
        string GetFullPath (string data);
        bool DBDataExists(string path);
        ILogger Logger { get; }
    }
}
