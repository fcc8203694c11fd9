/*
 * Runs a parameterless task between optional start and end callbacks, and passes the task name to
 * the start callback.
 */
namespace Lorvitor.ComponentModel
{
    public class CommandActivationInfo
    {
        public delegate void TaskActivationDelegate();
        public delegate void TaskStartDelegate(string taskName);
        public delegate void TaskEndDelegate();

        private TaskStartDelegate _start;
        private TaskEndDelegate _end;

        public CommandActivationInfo(TaskStartDelegate start, TaskEndDelegate end)
        {
            _start = start;
            _end = end;
        }
        public CommandActivationInfo() : this(null, null)
        {
        }

        /// <summary>
        /// The start callback runs outside the try, so if it throws, neither the task nor the end
        /// callback runs. The end callback runs even when the task throws, and the exception still
        /// reaches the caller.
        /// </summary>
        public void RunTask(string taskName, TaskActivationDelegate taskMethod)
        {
            if (_start != null)
            {
                _start(taskName);
            }
            try
            {
                taskMethod();
            }
            finally
            {
                if (_end != null)
                {
                    _end();
                }
            }
        }
    }
}
