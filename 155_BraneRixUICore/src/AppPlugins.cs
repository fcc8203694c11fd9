/*
 * Keeps the application's in-memory list of plugins, along with the routines that fill it, query
 * it and empty it. Scan raises ScanStarting, loads plugins through PluginLoader and drops any
 * whose ID is in the semicolon-separated exclude setting. It then registers every IAppAddin in the
 * list with the application and raises ScanComplete. Register adds a single plugin only after a
 * license check. Unregister awaits each unregisterable add-in and then clears the list.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using log4net;
using Lorvitor.ApplicationModel;
using BraneRix.Licensing;

namespace BraneRix.UI.Core
{
	public class AppPlugins : IAppPlugins, IPlugins
	{
		#region Fields
		static ILog _logger = LogManager.GetLogger(typeof( AppPlugins ) );

		public PluginLoader.PluginLoadedEventHandler PluginLoaded;

		List<IPlugin>	_plugins;
		#endregion

		#region Constructors
		public AppPlugins()
		{
			_plugins = new List<IPlugin>();
		}

		public AppPlugins( IEnumerable<IPlugin> plugins )
		{
			_plugins = new List<IPlugin>();
			_plugins.AddRange( plugins );
		}
		#endregion

		#region Public Members
		/// <summary>
		/// Scans for all plugins and registers them with the given application.
		/// </summary>
		/// <param name="application">The application with which to register the plugin.</param>
		public void Scan( IApplication application )
		{
			if( ScanStarting != null )
				ScanStarting( this, EventArgs.Empty );

			List<string> excludePlugins = new List<string>();
			string excludes = string.Empty;
			if( application.Settings != null )
				excludes = application.Settings.PluginExcludes;

			if( !string.IsNullOrEmpty( excludes ) )
			{
				// Empty entries are dropped, so "a;;b;" yields the two IDs a and b.
				string[] excludeArray = excludes.Split( new [] {';'}, StringSplitOptions.RemoveEmptyEntries );
				if( excludeArray.Length > 0 )
					excludePlugins.AddRange( excludeArray );
			}

	        var plugins = Lorvitor.ComponentModel.PluginLoader.LoadPlugins( PluginLoaded, null );

	        foreach (IPlugin plugin in plugins)
	        {
		        try
		        {
			        // This match is exact and case-sensitive, unlike Find, which ignores case.
			        if (excludePlugins.Contains(plugin.ID))
				        continue;

			        _plugins.Add(plugin);
		        }
		        catch (Exception ex)
		        {
			        _logger.Error("Error when adding plugin", ex);
		        }
	        }

			// Every add-in in the list is registered, including ones passed to the constructor or
			// added earlier. An add-in whose Register throws is marked LoadFailed but stays in the
			// list.
			var appPlugins = _plugins.OfType<IAppAddin>();
			foreach( IAppAddin plugin in appPlugins )
			{
				try
				{
					plugin.Register( application );
				}
				catch{ ((IPlugin)plugin).Status = PluginStatus.LoadFailed; }
			}

			if( ScanComplete != null )
				ScanComplete( this, EventArgs.Empty );
		}

		public IPlugin[] Items
		{
			get
			{
				// Returns a copy, so callers cannot change the internal list through it.
				return _plugins.ToArray();
			}
		}

		public IPlugin[] FindByType( PluginType type )
		{
			return _plugins.Where( plugin => plugin.Type == type ).ToArray();
		}

		public IPlugin Find( string id )
		{
			// The comparison uses the current culture and ignores case, so "abc" and "ABC" find
			// the same plugin.
			return _plugins.Find( plugin => string.Compare( id, plugin.ID, StringComparison.CurrentCultureIgnoreCase ) == 0 );
		}

		public void Register( IPlugin plugin ) 
		{
			if (plugin != null && !string.IsNullOrEmpty(plugin.ID))
			{
				// Plugins that fail the license check are ignored without any error, as are null
				// plugins and plugins with no ID.
				if( BasicLicenseProvider.ValidateLicenseFor( plugin ) )
				{
					_plugins.Add(plugin);
				}

			}
		} 

		public async Task Unregister()
		{
	        foreach (IPlugin plugin in _plugins)
	        {
		        if (plugin is IUnregisterableAppAddin unregisterable)
		        {
					await unregisterable.Unregister();
		        }
	        }

	        // The list is cleared only after every unregisterable add-in has finished; an
	        // exception from one of them skips the clear.
	        _plugins.Clear();
        }

		public bool Contains( string id )
		{
			return Find( id ) != null;
		}
		#endregion

		public event EventHandler ScanStarting;

		public event EventHandler ScanComplete;
	}
}
