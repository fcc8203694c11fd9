using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Extensions for the manager interfaces to make common operations easier to perform.
    /// </summary>
    static public class ManagerExtensions
    {
        /// <summary>
        /// Gets the label for a signal group interface using its name.
        /// </summary>
        /// <param name="definition">The definition of a signal group in the manager.</param>
        /// <returns>The label if the signal group is found. Otherwise returns the specified definition.</returns>
        static public string GetSignalGroupLabel(this ISignalTypeManager manager, string definition)
        {
            // Matches the group by Name. If no group matches, the definition itself is returned.
            var group = manager.Groups.FirstOrDefault(g=>g.Name == definition);
            if (group == null)
            {
                return definition;
            }
            return group.Label;
        }

        /// <summary>
        /// Gets the label for a single filter using its definition.
        /// </summary>
        /// <param name="definition">The definition of a filter item.</param>
        /// <returns>The label of the filter matching the definition, if the manager is not null and the item is found.</returns>
        static public string GetFilterLabel(this IEventManager manager, string definition)
        {
            // A definition without the "type:value" form yields no label, so the result is an
            // empty string.
            return GetFilterLabel(manager, new List<string>() { definition });
        }

        /// <summary>
        /// Gets the labels for multiple filters using their definitions.
        /// </summary>
        /// <param name="definitions">A list of available filter definitions.</param>
        /// <returns>A string of filter labels, combined with the or logic word,
        /// notated by Lorvitor.CommonStrings.Strings.or"/>.</returns>
        static public string GetFilterLabel(this IEventManager manager, IEnumerable<string> definitions)
        {
            List<string> labels = new List<string>();

            // Add a label for each definition
            foreach (string definition in definitions)
            {
                string label = null;

                // Determine if this definition is a filter or a raw label
                Match values = Regex.Match(definition, @"(?<type>\w+):(?<value>.+)");
                if (values.Success)
                {
                    // Type Filter...
                    string type = values.Groups["type"].Value;
                    // With no manager, the raw value text is used as the label.
                    if (manager == null)
                    {
                        label = values.Groups["value"].Value;
                    }
                    else
                    {
                        // ...of marker group...
                        if (type == "MarkerGroup")
                        {
                            // A known type whose entry is not found adds no label, as does any
                            // type other than MarkerGroup and MarkerType.
                            IEventClass eventClass = manager.Classes.Find(MarkerType.Parse(values.Groups["value"].Value));
                            if(eventClass != null)
                            {
                                label = eventClass.Label;
                            }
                        }
                        // ...or type
                        else if (type == "MarkerType")
                        {
                            IEventType eventType = manager.Types[MarkerType.Parse(values.Groups["value"].Value)];
                            if(eventType != null)
                            {
                                label = eventType.Properties.Label;
                            }
                        }
                    }
                }

                // If a valid label was parsed, add it to the list
                if (label != null)
                {
                    labels.Add(label);
                }
            }

            // Return all labels, combined with the "or" word
            return string.Join(string.Format(" {0} ", Strings.or), labels);
        }
    }
}
