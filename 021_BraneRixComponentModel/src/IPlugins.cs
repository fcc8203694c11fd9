/*
 * Registry of plugins that is scanned for the application, searched by type or id, and changed by
 * register and unregister, with events around each scan.
 */
#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
	#region Interfaces

	public interface IPlugins
	{
        event EventHandler ScanStarting;
        event EventHandler ScanComplete;

        IPlugin[] Items { get; }

		IPlugin[] FindByType( PluginType type );

		IPlugin Find( string id );
		
		bool Contains( string id );

		void Register( IPlugin plugin );
		bool Unregister( IPlugin plugin );

		void Scan( IApplication application );
	}
	#endregion
}
