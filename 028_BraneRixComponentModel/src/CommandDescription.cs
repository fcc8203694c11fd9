/*
 * Holds the help text for one command: its argument, summary, full description, example, argument
 * summary and options. Every property except ArgumentSummary can be set only through a
 * constructor.
 */
namespace BraneRix.ComponentModel
{
    public class CommandDescription
    {
        public CommandDescription(string parameter, string summary, string fullDescription, string example, string argumentsSummary, params CommandOption[] options)
        {
            this.Argument = parameter;
            this.Summary = summary;
            this.FullDescription = fullDescription;
            this.Example = example;
            this.ArgumentSummary = argumentsSummary;
            this.Options = options;
        }
        /// <summary>
        /// This constructor fills every text field with an empty string and passes a zero-length
        /// option array, so none of these fields is null.
        /// </summary>
        public CommandDescription(string parameter)
            : this(parameter, string.Empty, string.Empty, string.Empty, string.Empty, new CommandOption[0])
        {
        }

        public string Argument { get; private set; }
        public string Summary { get; private set; }
        public string FullDescription { get; private set; }
        public string Example { get; private set; }
        public CommandOption[] Options { get; private set; }
        public string ArgumentSummary { get; set; }
    }
}
