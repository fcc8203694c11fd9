// Written from its callers: the rule view's link marks are in no part. Chosen: the editable value in a rule's text stands
// between '[' and ']'.
namespace Lorvitor.Framework.Associations.Arousals
{
    internal static class Constants
    {
        public const string LinkChar1 = "[";
        public const string LinkChar2 = "]";
    }
}
