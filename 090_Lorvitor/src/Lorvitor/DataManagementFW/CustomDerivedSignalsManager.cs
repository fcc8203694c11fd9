/*
 * Builds derived signals for the data engine. The constructor keeps only the plugins that
 * implement ICustomDerivedSignalPlugin. Custom signals are created by looking up a plugin by ID,
 * and baseline and rereference signals are built directly. Every factory adds the source signals
 * first and calls Initialize last.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using System.Collections.Generic;

namespace Lorvitor.DataManagementFW
{
    public class CustomDerivedSignalsManager: ICustomDerivedSignalsManager
    {
        readonly List<ICustomDerivedSignalPlugin> plugins = new List<ICustomDerivedSignalPlugin>();

        public CustomDerivedSignalsManager( IPlugin [] plugins )
        {
            this.plugins.Clear();
            foreach ( var plugin in plugins )
            {
                // Plugins of other kinds are skipped, so an array with no matching plugin leaves
                // the list empty.
                if ( plugin is ICustomDerivedSignalPlugin )
                {
                    this.plugins.Add( plugin as ICustomDerivedSignalPlugin );
                }
            }
        }

        public ICustomDerivedSignalPlugin [] CustomDerivedSignals
        {
            // ToArray returns a copy, so callers cannot change the manager's plugin list.
            get { return plugins.ToArray(); }
        }

        public ICustomDerivedSignalPlugin FindSignal(string id)
        {
            // The ID match is an exact, case-sensitive string comparison. If two plugins share an
            // ID, the one earlier in the constructor's array wins, and null is returned when there
            // is no match.
            return plugins.Find( (p) => p.ID == id );

        }

        public ISignal CreateSignal( string id, PropertyBag properties, ISignal source )
        {
            ICustomDerivedSignalPlugin plugin = FindSignal( id );
            if ( plugin == null )
            {
                return null;
            }
            
            // The plugin's result must be a CustomDerivedSignal, otherwise the cast throws.
            // Properties are assigned and the source is added before Initialize runs.
            var customSignal = (CustomDerivedSignal)plugin.CreateSignal();
            customSignal.Properties = properties;
            customSignal.Add( source );
            customSignal.Initialize();

            return customSignal;
        }

        public ISignal CreateSignal( ICustomDerivedSignalPlugin info, PropertyBag properties, ISignal source )
        {
            // Only the plugin's ID is used, so with duplicate IDs the earlier plugin creates the
            // signal, not necessarily info itself.
            return CreateSignal( info.ID, properties, source );
        }

        public ISignal CreateBaselineSignal( string newSignalType, string newLabel, params ISignal [ ] signals )
        {
            // The type string goes through SignalType.Parse. The signals are added in argument
            // order, and an empty argument list gives a baseline signal with no sources.
            var res = new BaselineSignal( SignalType.Parse( newSignalType ), newLabel );

            foreach ( var id in signals )
            {
                res.Add( id );
            }

            res.Initialize();

            return res;
        }

        public ISignal CreateRereferencesSignal( string newLabel, ISignal source, ISignal reference )
        {
            var res = new RereferenceSignal( newLabel );

            // The source is added before the reference, and Initialize is called only after both
            // are added.
            res.Add( source );
            res.Add( reference );

            res.Initialize();

            return res;
        }
    }
}
