/*
 * Filters the loaded plugins once, at construction, to those implementing ITaskWindowPlugin and
 * keeps them in an array in their original order; Plugins returns that array itself, and Find
 * looks one up by ID, ignoring case under the current culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Registry of the task window plugins among the loaded plugins, found by ID.
    /// </summary>
    public class TaskWindowPlugins : ITaskWindowPlugins
    {
        private readonly ITaskWindowPlugin[] _plugins;

        public TaskWindowPlugins(IEnumerable<IPlugin> plugins)
        {
            _plugins = plugins.OfType<ITaskWindowPlugin>().ToArray();
        }

        public ITaskWindowPlugin[] Plugins
        {
            get { return _plugins; }
        }

        public ITaskWindowPlugin Find(string id)
        {
            // When IDs repeat, the first match wins; when nothing matches, the result is null.
            return _plugins.FirstOrDefault(plugin => string.Compare(id, plugin.ID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }
    }
}
