/*
 * Base class for a command-line task. Subclasses supply a name, a description and usage text, and
 * implement Execute. The base class builds short and detailed help text from these members and
 * runs Execute with console messages written before and after it.
 */
using System;
using System.Threading.Tasks;

namespace Lorvitor.ApplicationModel
{
    public abstract class LorvitorCommandLineTask
    {
        /// <summary>
        /// the task name is used to match the command line argument text,
        /// should be short and concise.  e.g., -print, -savedir
        /// </summary>
        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract string[] Usages { get; }

        public virtual string OptionalArguments => string.Empty;

        public virtual string[] UsageExamples => new[] {string.Empty};

        public virtual string ExtraInfo => string.Empty;


        /// <summary>
        /// Matching key derived from Name by lowercasing it and removing spaces. Example: "Save
        /// Dir" becomes "savedir".
        /// </summary>
        public string TechnicalName => Name.ToLower().Replace(" ", "").Trim();

        /// <summary>
        /// Writes the technical name, then the description, then one Usage line per entry made of
        /// program name, main switch and usage text. Last comes an Optional line, only when
        /// OptionalArguments is non-blank.
        /// </summary>
        public string GetSummaryString(string mainSwitch, string programName)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(TechnicalName);
            sb.AppendLine(Description);
            if (Usages != null)
            {
                foreach (string usage in Usages)
                {
                    sb.AppendLine("Usage: " + programName + " " + mainSwitch + " " + usage);
                }
            }

            if (!string.IsNullOrWhiteSpace(OptionalArguments))
            {
                sb.AppendLine("Optional: " + OptionalArguments);
            }
            return sb.ToString();
        }

        public string GetDetailedSummary(string mainSwitch, string programName)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(GetSummaryString(mainSwitch, programName));
            // The default UsageExamples holds one empty string, so the Example(s) header still
            // appears, but no example lines follow because blank entries are skipped.
            if (UsageExamples != null)
            {
                sb.AppendLine("Example(s):");
                foreach (string usage in UsageExamples)
                {
                    if (!string.IsNullOrWhiteSpace(usage))
                    {
                        sb.AppendLine(programName + " " + mainSwitch + " " + usage);
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(ExtraInfo))
            {
                sb.AppendLine();
                sb.AppendLine("Details:");
                sb.AppendLine(ExtraInfo);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when one or more arguments have unsupported or illegal values.</exception>
        protected abstract Task<bool> Execute(ILorvitorCommandContext context);

        /// <summary>
        /// Prints the task name, awaits Execute, then prints Success or Fail from its result. If
        /// Execute throws, the exception propagates and neither word is printed.
        /// </summary>
        public async Task<bool> ExecuteWithOutput(ILorvitorCommandContext context)
        {
            context.WriteToConsole("Task: " + Name);

            bool ret = await Execute(context);
            context.WriteToConsole(ret ? "Success" : "Fail");

            return ret;
        }
    }
}
