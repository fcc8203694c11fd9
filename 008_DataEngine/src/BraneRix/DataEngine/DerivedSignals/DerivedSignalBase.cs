/*
 * Shared base for signals computed from other signals. It keeps a list of source signals and its
 * own session container, and forwards most descriptive properties (label, type, units, sampling
 * rate, channel, range) to the first source, with fixed fallbacks when the list is empty. Adding a
 * source subscribes to its online-status and session-created events; those handlers run the
 * virtual hooks and then re-raise the event with this signal as sender. Clear and Dispose detach
 * the same handlers, and Dispose also disposes cached derived sessions found on the sources and on
 * this signal. Most reads of the source list are made under a lock on this object.
 */
using System; 
using System.Collections.Generic; 
using System.ComponentModel; 
using BraneRix.ComponentModel; 
using BraneRix.SignalProcessing; 
namespace BraneRix.DataEngine.DerivedSignals { 
public abstract class DerivedSignalBase: IDerivedSignal, ISignal, ISourceSignal, IDisposable { 
#region Fields 
private event EventHandler _LockedChanged; 
private event EventHandler _SessionCreatedHandler; 
private event EventHandler _OnlineStatusChangedHandler; 
private event EventHandler _TimeOffsetChangedHandler; 
/// <summary>
/// Holds this signal's own derived sessions; NumberOfSamples, StartTime and StopTime are read from
/// it rather than from the sources.
/// </summary>
private readonly Sessions _container; 
private readonly List<ISignal> _sources; 
private SourceType _sourceType; 
private bool _signal_locked; 
private PropertyBag _custom_properties; 
private Alias _alias; 
#endregion 
public abstract bool Initialize(); 
public abstract string GetSignalID(); 
protected abstract void PopulateProperties(PropertyBag properties); 
protected abstract void ApplyProperties(PropertyBag properties); 
#region Constructor 
protected DerivedSignalBase() { 
this._container = new Sessions(); 
this._sources = new List<ISignal>(); 
} 
#endregion 
#region Events 
/// <summary> 
/// Occurs when Locked property is changed. 
/// </summary> 
public event EventHandler SignalLockedChanged { 
add { 
this._LockedChanged += value; 
} 
remove { 
this._LockedChanged -= value; 
} 
} 
/// <summary> 
/// Occurs when a child session of a source is created. 
/// </summary> 
public event EventHandler SessionCreated { 
add { 
this._SessionCreatedHandler += value; 
} 
remove { 
this._SessionCreatedHandler -= value; 
} 
} 
/// <summary> 
/// Occurs when a source is online/offline. 
/// 
/// OnlineStatus is determined in the following manner: 
/// Returns ONLINE if any of the source signal is online. 
/// Returns OFFLINE if all source signals are offline. 
/// 
/// </summary> 
public event EventHandler OnlineStatusChanged { 
add { 
this._OnlineStatusChangedHandler += value; 
} 
remove { 
this._OnlineStatusChangedHandler -= value; 
} 
} 
public event EventHandler TimeOffsetChanged { 
add { 
this._TimeOffsetChangedHandler += value; 
} 
remove { 
this._TimeOffsetChangedHandler -= value; 
} 
} 
#endregion 
#region Protected Methods 
protected void SetSourceType(SourceType type) { 
this._sourceType = type; 
} 
/// <summary> 
/// This method is called after a source signal has created a session. 
/// </summary> 
/// <param name="signal"></param> 
protected virtual void OnSessionCreated(ISignal signal) { 
} 
protected virtual void OnOnlineStatusChanged() { 
} 
#endregion 
#region IDerivedSignal Members 
[Browsable(false)] 
public virtual bool Locked { 
get { 
return this._signal_locked; 
} 
set { 
// SignalLockedChanged is raised only when the value actually changes, so assigning the same value
// twice fires no event.
if (this._signal_locked != value) { 
this._signal_locked = value; 
if (this._LockedChanged != null) { 
this._LockedChanged.Invoke(this, EventArgs.Empty); 
} 
} 
} 
} 
[Browsable(false)] 
public PropertyBag Properties { 
get { 
// A new bag is built and filled by the subclass on every read, so edits to a returned bag have no
// effect until it is assigned back through the setter.
PropertyBag properties = new PropertyBag(); 
this.PopulateProperties(properties); 
return properties; 
} 
set { 
// Assigning null is ignored rather than clearing the subclass settings.
if (value != null) { 
this.ApplyProperties(value); 
} 
} 
} 
#region ISignal Members 
[Browsable(false)] 
public virtual string Label { 
get { 
lock (this) { 
// With no sources there is no label to report, so the getter throws instead of returning a
// default.
if (this._sources.Count > 0) { 
return this._sources[0].Label; 
} 
} 
throw new NullReferenceException(ResourceStrings.LocalizedString05()); 
}
set { 
// Derived signals cannot be renamed.
}
} 
[Browsable(false)] 
public virtual string Name { 
get { 
if (this._sources.Count > 0) { 
return this._sources[0].Name; 
} 
// Unlike Label, an empty source list falls back to a fixed name rather than throwing.
return "DerivedSignal"; 
} 
} 
[Browsable(false)] 
public long NumberOfSamples { 
get { 
return this._container.SumSampleCount(); 
} 
} 
ISessions ISignal.Sessions { 
get { 
return this.Sessions; 
} 
} 
[Browsable(false)] 
public virtual Sessions Sessions { 
get { 
return this._container; 
} 
} 
[Browsable(false)] 
public virtual SignalType Type { 
get { 
lock (this) { 
if (this._sources.Count > 0) { 
return this._sources[0].Type; 
} 
} 
return null; 
} 
set { 
// Derived signals cannot be changed.
}
} 
[Browsable(false)] 
public Alias Alias { 
get { 
return this._alias; 
} 
set { 
this._alias = value; 
} 
} 
[Browsable(false)] 
public DateTime StartTime { 
get { 
return this._container.StartTime; 
} 
} 
[Browsable(false)] 
public DateTime StopTime { 
get { 
return this._container.StopTime; 
} 
} 
[Browsable(false)] 
public TimeSpan TimeOffset { 
get { 
TimeSpan time_offset; 
lock (this) { 
// The offset comes from the first source only, and the setter ignores assigned values.
time_offset = this._sources.Count > 0 ? this._sources[0].TimeOffset : TimeSpan.Zero; 
} 
return time_offset; 
} 
set { 
} 
} 
[Browsable(false)] 
public virtual string Units { 
get { 
lock (this) { 
if (this._sources.Count > 0) { 
return this._sources[0].Units; 
} 
} 
throw new NullReferenceException(ResourceStrings.LocalizedString05()); 
} 
} 
#endregion 
#region IDerivedSignal Members 
[Browsable(false)] 
public virtual SourceType SourceType { 
get { 
return this._sourceType; 
} 
} 
public void Add(ISignal signal) { 
lock (this) { 
if (signal == null) { 
return; 
} 
// The subclass hook may return a different signal, and that returned signal is the one stored and
// subscribed to; a null argument is dropped without error.
signal = this.OnSourceAdded(signal); 
this._sources.Add(signal); 
} 
// Subscriptions are made outside the lock, and only Clear or Dispose detach them; until then each
// source's event lists keep a reference to this signal.
signal.OnlineStatusChanged += this.SourceOnlineStatusChanged; 
signal.SessionCreated += this.SourceSessionCreated; 
} 
[Browsable(false)] 
public ISignal[] Sources { 
get { 
ISignal[] sources; 
lock (this) { 
// Returns a copy taken under the lock, so callers can iterate it while sources are added or
// cleared elsewhere.
sources = new ISignal[this._sources.Count]; 
this._sources.CopyTo(sources); 
} 
return sources; 
} 
} 
#endregion 
/// <summary>
/// The list is emptied and handlers attached in Add are detached from the old sources.
/// </summary>
public void Clear() { 
lock (this) { 
foreach (ISignal signal in this._sources) { 
signal.OnlineStatusChanged -= this.SourceOnlineStatusChanged; 
signal.SessionCreated -= this.SourceSessionCreated; 
} 
this._sources.Clear(); 
} 
} 
#endregion 
#region Overridden Methods 
public override string ToString() { 
return this.Label; 
} 
#endregion 
#region ISignal Members 
public virtual double SamplingRate { 
get { 
double srate; 
lock (this) { 
// NaN marks an unknown rate when there are no sources.
srate = this._sources.Count > 0 ? this._sources[0].SamplingRate : Double.NaN; 
} 
return srate; 
} 
} 
[Browsable(false)] 
public int ChannelNumber { 
get { 
lock (this) { 
if (this._sources.Count > 0) { 
return this._sources[0].ChannelNumber; 
} 
} 
return -1; 
} 
} 
[Browsable(false)] 
public bool HasInvalidSamples { 
get { 
bool bvalue; 
lock (this) { 
bvalue = this._sources.Count > 0 && this._sources[0].HasInvalidSamples; 
} 
return bvalue; 
} 
} 
[Browsable(false)] 
public virtual double PhysicalMaximum { 
get { 
double max; 
lock (this) { 
// Without sources the physical range falls back to 1 here and to -1 in PhysicalMinimum.
max = this._sources.Count > 0 ? this._sources[0].PhysicalMaximum : 1; 
} 
return max; 
} 
} 
[Browsable(false)] 
public virtual double PhysicalMinimum { 
get { 
double min; 
lock (this) { 
min = this._sources.Count > 0 ? this._sources[0].PhysicalMinimum : -1; 
} 
return min; 
} 
} 
public string Source { 
get { 
string rtn; 
lock (this) { 
rtn = this._sources.Count > 0 ? this._sources[0].Source : String.Empty; 
} 
return rtn; 
} 
} 
public PropertyBag CustomProperties { 
get { 
PropertyBag bag; 
lock (this) { 
// The bag is created lazily under the lock, so concurrent first reads share one instance.
if (this._custom_properties == null) { 
this._custom_properties = new PropertyBag(); 
} 
bag = this._custom_properties; 
} 
return bag; 
} 
} 
public Version Version { 
get { 
Version v; 
lock (this) { 
v = this._sources.Count > 0 ? this._sources[0].Version : new Version(1, 0, 0); 
} 
return v; 
} 
} 
public virtual bool IsOnline { 
get { 
lock (this) { 
// Online if any source is online, and offline when all are offline or there are none; the setter
// ignores values.
foreach (ISignal signal in this._sources) { 
if (signal.IsOnline) { 
return true; 
} 
} 
} 
return false; 
} 
set { 
}
} 
public virtual bool IsBiPolar { 
get { 
lock (this) { 
// Polarity is inherited only when there is exactly one source; with none or several, the signal
// reports bipolar.
if (this._sources.Count == 1) { 
return this._sources[0].IsBiPolar; 
} 
} 
return true; 
} 
} 
protected virtual ISignal OnSourceAdded(ISignal source) { 
return source; 
} 
#endregion 
#region IDisposable Members 
public virtual void Dispose() { 
lock (this) { 
// Subclass cleanup runs first, while the sources are still attached.
this.OnDispose(); 
// Dispose cached derived sessions 
foreach (ISignal signal in this._sources) { 
signal.OnlineStatusChanged -= this.SourceOnlineStatusChanged; 
signal.SessionCreated -= this.SourceSessionCreated; 
// Dispose cached derived sessions of all source signal 
foreach (ISession child in signal.Sessions.Items) { 
// Cached derived sessions held in the sources' own session lists are disposed as well, not just
// the ones in this signal's container.
if (child is CachedDerivedSession) { 
(child as CachedDerivedSession).Dispose(); 
} 
} 
} 
// Dispose cached derived sessions of this derived signal 
foreach (ISession session in this.Sessions.Items) { 
if (session is CachedDerivedSession) { 
(session as CachedDerivedSession).Dispose(); 
} 
} 
} 
} 
protected virtual void OnDispose() { 
} 
#endregion 
#region Event Handlers 
void SourceOnlineStatusChanged(object sender, EventArgs e) { 
this.OnOnlineStatusChanged(); 
if (this._OnlineStatusChangedHandler != null) { 
this._OnlineStatusChangedHandler.Invoke(this, e); 
} 
} 
void SourceSessionCreated(object sender, EventArgs e) { 
ISignal signal = sender as ISignal; 
// When no sender is given, this signal is passed to OnSessionCreated in place of a source.
if (sender == null) { 
signal = this; 
} 
// The subclass hook runs before outside subscribers are notified, so a subclass can create its own
// sessions first.
this.OnSessionCreated(signal); 
if (this._SessionCreatedHandler != null) { 
this._SessionCreatedHandler.Invoke(this, e); 
} 
} 
#endregion 
protected void RaiseSessionCreatedEvent() { 
if (this._SessionCreatedHandler != null) { 
this._SessionCreatedHandler.Invoke(this, EventArgs.Empty); 
} 
} 
protected void RaiseOnlineStateChanged() { 
if (this._OnlineStatusChangedHandler != null) { 
this._OnlineStatusChangedHandler.Invoke(this, EventArgs.Empty); 
} 
} 
public BraneRix.ComponentModel.DataFormat Format { 
get { 
lock (this) { 
// As with IsBiPolar, the source format is inherited only when there is exactly one source;
// otherwise Int32 is reported.
if (this._sources.Count == 1) { 
return this._sources[0].Format; 
} 
} 
return DataFormat.Int32;
} 
} 
} 
} 
