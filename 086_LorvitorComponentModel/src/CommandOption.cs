/*
 * Pairs an option name with its description lines; if no lines are passed, DescriptionLines is an
 * empty array.
 */
namespace Lorvitor.ComponentModel
{
  public class CommandOption
  {
    public CommandOption(string name, params string[] descriptionLines)
    {
      Name = name;
      DescriptionLines = descriptionLines;
    }

    public string Name { get; private set; }
    public string[] DescriptionLines { get; private set; }
  }
}
