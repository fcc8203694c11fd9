/*
 * Keeps loggers under string IDs, where one UnregisterLogger overload adds a close flag, exposes a
 * Logger, and reads ILogEntry arrays from an IData.
 */
namespace BraneRix.ComponentModel
{
    public interface ILogManager
    {
        ILogger Logger { get; }


        bool RegisterLogger(string id, ILogger logger);

        bool UnregisterLogger(string id);

        bool UnregisterLogger(string id, bool close);

        bool ContainsLogger(string id);

        void Close();

        ILogEntry[] Logs (Lorvitor.ComponentModel.IData data);
    }
}
