/*
 * Turns signal-group and event filter definition strings into display labels using the managers'
 * lookup tables. GetSignalGroupLabel finds a group by Name and falls back to the raw definition.
 * GetFilterLabel parses each "type:value" definition, resolves it to a marker group or marker type
 * label, and joins the results with a localized "or" separator. The single-string overload wraps
 * its argument in an array and delegates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Extensions for managers
    /// </summary>
    public static class ManagerExtensions
    {
        /// <summary>
        /// Get the label of a signal group as defined by a definition
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="definition"></param>
        /// <returns></returns>
        public static string GetSignalGroupLabel(this ISignalTypeManager manager, string definition)
        {
            // The comparison is exact and case-sensitive, and the first group with that Name wins.
            ISignalGroup group = manager.Groups.FirstOrDefault(g => g.Name == definition);

            if (group == null)
            {
                return definition;
            }
            else
            {
                return group.Label;
            }
        }

        /// <summary>
        /// Get the label for filter string
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="definition"></param>
        /// <returns></returns>
        public static string GetFilterLabel(this IEventManager manager, string definition)
        { 
           return GetFilterLabel(manager,new string[] { definition });
        }

        /// <summary>
        /// Get the label for filter string
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="definitions"></param>
        /// <returns></returns>
        public static string GetFilterLabel(this IEventManager manager, IEnumerable<string> definitions)
        {
            List<string> labels = new List<string>();
            foreach (var definition in definitions)
            {
                string path = null;
                // The match is not anchored and \w+ stops at the first colon. For
                // "MarkerGroup:A:B", type is "MarkerGroup" and value is "A:B".
                var match = Regex.Match(definition, @"(?<type>\w+):(?<value>.+)");
                if (match.Success)
                {
                    var type = match.Groups["type"].Value;
                    // Without a manager, the raw value text becomes the label with no lookup.
                    if (manager == null)
                    {
                        path = match.Groups["value"].Value;
                    }
                    else if (type == "MarkerGroup")
                    {
                        // If Find returns null, this definition adds no label.
                        var _class = manager.Classes.Find(MarkerType.Parse(match.Groups["value"].Value));
                        if (_class != null)
                        {
                            path = _class.Label;
                        }
                    }
                    else if (type == "MarkerType")
                    {
                        var _type = manager.Types[MarkerType.Parse(match.Groups["value"].Value)];
                        if (_type != null)
                            path = _type.Properties.Label;
                    }
                }
                // Definitions that fail the pattern, use another type or don't resolve are
                // skipped, so the result can be an empty string.
                if (path != null)
                {
                    labels.Add(path);
                }
            }

            // For labels "A" and "B" this gives "A or B" with the localized word, and a single
            // label comes back unchanged.
            return string.Join(string.Format(" {0} ", BraneRix.CommonStrings.Strings.@or), labels);
        }
    }
}
