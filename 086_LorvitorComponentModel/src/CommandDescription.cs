/*
 * Describes one command for help output: its argument, summary, full description, example,
 * argument summary and options. The one-argument constructor sets every text to an empty string,
 * and Options becomes an empty array because no options are passed.
 */
namespace Lorvitor.ComponentModel
{
  public class CommandDescription
  {
    public CommandDescription(string parameter, string summary, string fullDescription, string example, string argumentsSummary, params CommandOption[] options)
    {
      Argument = parameter;
      Summary = summary;
      FullDescription = fullDescription;
      Example = example;
      ArgumentSummary = argumentsSummary;
      Options = options;
    }

    public CommandDescription(string parameter) : this(parameter, string.Empty, string.Empty, string.Empty, string.Empty)
    {
    }

    public string Argument { get; private set; }
    public string Summary { get; private set; }
    public string FullDescription { get; private set; }
    public string Example { get; private set; }
    public CommandOption[] Options { get; private set; }
    /// <summary>
    /// This is the only property with a public setter, so it can be changed after construction.
    /// </summary>
    public string ArgumentSummary { get; set; }
  }
}
