/*
 * Creates an instance of the given type when the attribute is built and keeps its ID if it is an
 * IPlugin. IsValid reports whether a non-empty ID was obtained.
 */
using System;

namespace BraneRix.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginComponentAttribute : Attribute
    {
        public PluginComponentAttribute(Type type)
        {
            var instance = Activator.CreateInstance(type);

            if (instance is IPlugin)
            {
                _pluginId = ((IPlugin)instance).ID;
            }
        }

        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(_pluginId); }
        }

        public string PluginId
        {
            get { return _pluginId; }
        }

        private string _pluginId;
    }
}
