/*
 * Finds every file matching PluginExtension in the plugin directory, loads each one as an
 * assembly, creates one instance of each of its public non-abstract IPlugin types, and stamps it
 * with a version status. The first non-empty result is cached in a static array, which later calls
 * return without reading the disk again. RegisterPlugins can supply that array instead, but only
 * before anything is cached.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Loads plugins (components with <see cref="PluginComponentAttribute"/> attribute)
    /// from plugins directory using name convention. 
    /// </summary>
    /// <seealso cref="ComponentModelUtilities.PluginsPath"/>
    public class PluginLoader
    {
        static readonly ILog _logger = LogManager.GetLogger(typeof(Utilities));
        /// <summary>
        /// Null until the first load or RegisterPlugins; once set, every LoadPlugins call returns
        /// it.
        /// </summary>
        private static IPlugin[] _plugins = null;

        /// <summary>
        /// Gets/sets plugin file extensions
        /// </summary>
        /// <example>
        /// Example
        /// <code>
        /// PluginExtension = "*.dll"; // for dlls
        /// </code>
        /// </example>
        public static string PluginExtension { get; set; } = "*.dll";

        /// <summary>
        /// Loads plugins of specified type.
        /// </summary>
        /// <param name="type">Type of plugins to return.</param>
        /// <param name="pluginPath">Plugin path to load plugins from.</param>
        /// <returns>List of plugins which were created.</returns>
        public static IPlugin[] LoadPlugins(PluginType type, string pluginPath = null)
        {
            List<IPlugin> outPlugins = new List<IPlugin>();
            // Filters the shared cached set, so it loads from disk only on the first call.
            var loadedPlugins = LoadPlugins(null, pluginPath);
            foreach (var plugin in loadedPlugins)
            {
                if (plugin.Type == type)
                    outPlugins.Add(plugin);
            }
            return outPlugins.ToArray();
        }

        public delegate void PluginLoadedEventHandler(string plugin);
        public static IPlugin[] LoadPlugins(PluginLoadedEventHandler loadedEventHandler, string pluginPath = null)
        {
            // A cache hit ignores both pluginPath and loadedEventHandler.
            if (_plugins != null)
                return _plugins;

            List<string> files = new List<string>();
            List<IPlugin> res = new List<IPlugin>();

            // A null pluginPath falls back to ComponentModelUtilities.PluginsPath; only the
            // top-level directory is searched.
            files.AddRange(Directory.GetFiles(pluginPath ?? ComponentModelUtilities.PluginsPath, PluginExtension));
            foreach (string file in files)
            {
                try
                {
                    PluginStatus status = PluginStatus.OK;

                    Assembly assembly = Assembly.LoadFile(file);
                    var entryAssembly = Assembly.GetEntryAssembly();
                    if(entryAssembly != null)
                    {
                        var versionEntry = entryAssembly.GetName().Version;
                        var versionFile = assembly.GetName().Version;
                        // A mismatch in major or minor version with the entry assembly still loads
                        // the plugins but marks them VersionIncompatibility; with no entry
                        // assembly, the status stays OK.
                        if (versionFile.Major != versionEntry.Major || versionFile.Minor != versionEntry.Minor)
                            status = PluginStatus.VersionIncompatibility;
                    }

                    foreach (Type type in assembly.GetExportedTypes().Where(type => typeof(IPlugin).IsAssignableFrom(type) && !type.IsAbstract))
                    {
                        try
                        {
                            // Needs a public parameterless constructor; a failure for one type is
                            // logged and the other types are still tried.
                            IPlugin instance = Activator.CreateInstance(type) as IPlugin;
                            if (instance != null)
                            {
                                instance.Status = status;
                                res.Add(instance);
                            }

                            if(loadedEventHandler != null)
                                loadedEventHandler.Invoke(instance.Name);
                        }
                        catch (Exception e)
                        {
                            _logger.Error($"Failed to load plugin: {type.Name}", e);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A file that fails to load is logged and skipped.
                    _logger.Error($"Failed to load plugins. File {file}", e);
                }
            }
            _plugins = res.ToArray();
            return _plugins;
        }

        /// <summary>
        /// Must run before any LoadPlugins call has filled the cache; afterwards it throws.
        /// </summary>
        public static void RegisterPlugins(IPlugin[] plugins)
        {
            if(_plugins != null)
                throw new ApplicationException("Plugins have already been set");
            _plugins = plugins;
        }
    }
}
