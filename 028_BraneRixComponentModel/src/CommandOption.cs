/*
 * A named option paired with its description lines; params lets callers pass the lines one by one,
 * and the array is stored as passed.
 */
namespace BraneRix.ComponentModel
{
    public class CommandOption
    {
        public CommandOption(string name, params string[] descriptionLines)
        {
            this.Name = name;
            this.DescriptionLines = descriptionLines;
        }

        public string Name { get; private set; }
        public string[] DescriptionLines { get; private set; }
    }
}
