/*
 * Runs a task between optional start and end callbacks and hands it the logger supplied at
 * construction. The parameterless constructor sets everything to null, so the callbacks are
 * skipped and the task receives a null logger.
 */
namespace BraneRix.ComponentModel
{
    public class CommandActivationInfo
    {
        public CommandActivationInfo(ILogger logger, TaskStartDelegate start, TaskEndDelegate end)
        {
            this.logger = logger;
            this.startMethod = start;
            this.endMethod = end;
        }
        public CommandActivationInfo()
            : this(null, null, null)
        {
        }

        public void RunTask(string taskName, TaskActivationDelegate taskMethod)
        {
            // The start callback runs outside the try, so if it throws, the end callback is not
            // called. The end callback sits in finally, so it still runs when the task itself
            // throws.
            if (this.startMethod != null) this.startMethod(taskName);
            try
            {
                taskMethod(this.logger);
            }
            finally
            {
                if (this.endMethod != null) this.endMethod();
            }
        }

        public delegate void TaskActivationDelegate(ILogger logger);
        private TaskStartDelegate startMethod;
        public delegate void TaskStartDelegate(string taskName);
        private TaskEndDelegate endMethod;
        public delegate void TaskEndDelegate();
        private ILogger logger;
    }
}
