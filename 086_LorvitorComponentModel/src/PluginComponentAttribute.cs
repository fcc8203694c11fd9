using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Classes marked with this attribute will be loaded as a plugins.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginComponentAttribute : Attribute
    {
        private string _pluginId;

        /// <summary>
        /// Creates default attribute and sets the type of the class to be loaded as a plugin.
        /// </summary>
        /// <param name="type">Type of the class to be loaded as a plugin.</param>
        public PluginComponentAttribute(Type type)
        {
            // The plugin type is instantiated while the attribute is built, so it needs a public
            // parameterless constructor, and the ID is read from that instance.
            var instance = Activator.CreateInstance(type);
            // A type that is not an IPlugin leaves the ID null, so IsValid reports false.
            if (instance is IPlugin)
            {
                var pluginInstance = instance as IPlugin;
                _pluginId = pluginInstance.ID;
            }
        }

        /// <summary>
        /// Validates correctness of the attribute.
        /// </summary>
        public bool IsValid 
        {
            get
            {
                return !string.IsNullOrEmpty(_pluginId);
            }
        }

        /// <summary>
        /// Gets the plugin ID.
        /// </summary>
        public string PluginId
        {
            get
            {
                return _pluginId;
            }
        }
    }
}
