/*
 * Enumerable set of workflow task plugins, built by filtering a general plugin array. The
 * constructor is private, so FilterFrom is the only way to obtain an instance, and the class
 * offers no way to add or remove plugins afterwards. Find returns the first plugin whose ID
 * matches, ignoring case under the current culture, or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public class WorkflowTaskPlugins : IEnumerable<IWorkflowTaskPlugin>
    {
        /// <summary>
        /// This initial list is replaced by the one the constructor receives.
        /// </summary>
        private List<IWorkflowTaskPlugin> _plugins = new List<IWorkflowTaskPlugin>();

        public static WorkflowTaskPlugins FilterFrom(Lorvitor.ComponentModel.IPlugin[] plugins)
        {
            List<IWorkflowTaskPlugin> list = new List<IWorkflowTaskPlugin>();

            // A null array gives an empty collection rather than an exception.
            if (plugins != null)
            {
                foreach (Lorvitor.ComponentModel.IPlugin plugin in plugins)
                {
                    // Plugins of other types are skipped, and input order is kept.
                    if (plugin is IWorkflowTaskPlugin)
                        list.Add(plugin as IWorkflowTaskPlugin);
                }
            }

            return new WorkflowTaskPlugins(list);
        }

        private WorkflowTaskPlugins(List<IWorkflowTaskPlugin> plugins)
        {
            _plugins = plugins;
        }
        
        public IWorkflowTaskPlugin Find(string id)
        {
            // List.Find returns the first match, so with duplicate IDs the earlier plugin wins;
            // for example, Find("foo") matches an ID of "FOO", and a null id matches only a plugin
            // whose ID is null.
            return _plugins.Find(plugin => string.Compare(id, plugin.ID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        public IEnumerator<IWorkflowTaskPlugin> GetEnumerator()
        {
            return _plugins.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _plugins.GetEnumerator();
        }
    }
}
