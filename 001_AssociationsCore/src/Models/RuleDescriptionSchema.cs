/*
 * Column names and the database group for stored rule descriptions; RuleDescription uses them for
 * its schema, WriteTo and ReadFrom, so renaming one changes which column is read.
 */
namespace Associations.Core.Models
{
    public class RuleDescriptionSchema
    {
        public const string DbGroup = "associations";
        public const string DbParameterDefName = "associationrule";
        public const string UID = "uid";
        public const string Name = "name";
        public const string Enabled = "enabled";
        public const string Type = "type";
        public const string DescriptionTemplate = "descriptiontemplate";
        public const string OrderNumber = "ordernumber";
        public const string Arguments = "arguments";
    }
}
