/*
 * Holds a marker rule's name, description and exclusion flag; the constructor sets all three, and
 * the private setters keep outside code from changing them afterwards.
 */
namespace Lorvitor.ComponentModel.Associations
{
    public class MarkerRuleInfo
    {
        public MarkerRuleInfo(string name, string description, bool isExclusionRule)
        {
            Name = name;
            Description = description;
            IsExclusionRule = isExclusionRule;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool IsExclusionRule { get; private set; }
    }
}
