/*
 * Looks up derived-signal plugins by ID and builds configured derived signals from them, and also
 * constructs two built-in kinds, baseline and re-reference, directly. Each builder attaches its
 * sources before calling Initialize and returns the new signal.
 */
using System.Collections.Generic; 
using BraneRix.ComponentModel; 
using BraneRix.DataEngine.DerivedSignals; 
namespace BraneRix.DataEngine.DerivedSignals { 
public class DerivedSignalsManager : IDerivedSignalsManager { 
private readonly List<IDerivedSignalPlugin> _plugins = new List<IDerivedSignalPlugin>(); 
public DerivedSignalsManager(IPlugin[] plugins) { 
// Only plugins implementing IDerivedSignalPlugin are kept; others are ignored.
this._plugins.Clear(); 
foreach (IPlugin plugin in plugins) { 
if (plugin is IDerivedSignalPlugin) { 
this._plugins.Add(plugin as IDerivedSignalPlugin); 
} 
} 
} 
public IDerivedSignalPlugin[] DerivedSignals { 
get { 
return this._plugins.ToArray(); 
} 
} 
public IDerivedSignalPlugin FindSignal(string id) { 
IDerivedSignalPlugin class_info = this._plugins.Find(delegate(IDerivedSignalPlugin x) { 
// Returns the first plugin whose ID matches exactly (case-sensitive), or null.
return x.ID == id; 
}); 
return class_info; 
} 
public ISignal CreateSignal(string id, PropertyBag properties, ISignal source) { 
IDerivedSignalPlugin class_info = this.FindSignal(id); 
if (class_info == null) { 
return null; 
} 
// The plugin's product is cast to DerivedSignal, so a plugin that returns any other ISignal makes
// this throw InvalidCastException.
DerivedSignal derived_signal = (DerivedSignal)class_info.CreateSignal(); 
// Properties are applied before the source is added and before Initialize, so the settings are in
// place when sessions are created.
derived_signal.Properties = properties; 
(derived_signal as ISourceSignal).Add(source); 
derived_signal.Initialize(); 
return derived_signal; 
} 
public ISignal CreateSignal(IDerivedSignalPlugin info, PropertyBag properties, ISignal source) { 
return this.CreateSignal(info.ID, properties, source); 
} 
public ISignal CreateBaselineSignal(string newSignalType, string newLabel, params ISignal[] signals) { 
BaselineSignal newSignal = new BaselineSignal(SignalType.Parse(newSignalType), newLabel); 
ISourceSignal source_signal = (newSignal as ISourceSignal); 
foreach (ISignal oldSignal in signals) { 
source_signal.Add(oldSignal); 
} 
newSignal.Initialize(); 
return newSignal; 
} 
public ISignal CreateRereferencesSignal(string newLabel, bool strictSignalTypes, ISignal source, ISignal reference) { 
RereferenceSignal newSignal = new RereferenceSignal(newLabel); 
newSignal.StrictSignalTypes = strictSignalTypes; 
ISourceSignal source_signal = (newSignal as ISourceSignal); 
source_signal.Add(source); 
source_signal.Add(reference); 
newSignal.Initialize(); 
return newSignal; 
} 
} 
} 
