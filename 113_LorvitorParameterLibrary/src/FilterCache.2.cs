using System.Collections.Generic;
using System.Linq;

// The other half of FilterCache (113's name for 007's FilterParameters: an Expression with a test on
// a double): Combine, the one member the built files call, taken over from 007's
// FilterParameters.ToDefinition. Empty parts are dropped, so no stray ", " separators appear.
internal sealed partial class FilterCache
{
    internal static string Combine(IEnumerable<string> definitions)
    {
        return string.Join(", ", definitions.Where(definition => !string.IsNullOrEmpty(definition)));
    }
}
