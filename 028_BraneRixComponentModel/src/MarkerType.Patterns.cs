namespace BraneRix.ComponentModel
{
    // The rest of the partial MarkerType: the patterns its code uses. The separator follows the
    // names and MarkerType's own comment ("Foo Bar Baz" is name "foo", classification "bar baz");
    // the filter definition "Key:definition" follows the twin Lorvitor.ComponentModel.MarkerType.
    public partial class MarkerType
    {
        private const string SpaceSeperator = " ";
        private const string SpaceSeperatedPair = "{0} {1}";
        private const string RangePattern = @"(?<rangeKey>\w+):(?<rangeDef>.+)";
        private const string RangeSerializeFormat = "{0}:{1}";
    }
}
