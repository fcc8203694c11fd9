/*
 * Base for one Lorvitor step. ExecuteWithOutput prints the task name, runs the subclass's Execute,
 * prints Success or Fail, and returns the result so that the caller can stop the run.
 */
namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal abstract class LorvitorCommandLineTask
    {
        public abstract string Name
        {
            get;
        }

        protected abstract bool Execute(LorvitorCommandContext context);

        public bool ExecuteWithOutput(LorvitorCommandContext context)
        {
            context.WriteToConsole("Task: " + Name);

            bool taskResult = this.Execute(context);

            if (taskResult)
            {
                context.WriteToConsole("Success");
            }
            else
            {
                context.WriteToConsole("Fail");
            }
            return taskResult;
        }
    }

}
