/*
 * Event arguments carrying a single read-only payload, fixed at construction.
 */
namespace Lorvitor.SystemUtilities
{
    public class EventArgs<T> : System.EventArgs
    {
        public T Data { get; }

        public EventArgs(T data)
        {
            Data = data;
        }
    }
}
