/*
 * Receives a text description of actions performed during loading.
 */
namespace Lorvitor.ComponentModel
{
    public interface ILoadLogger
    {
        void LogAction(string action);
    }
}
