/*
 * Abstract base for derived-signal plugins. Subclasses supply identity, category, derive type, the
 * IsAutomatic flag and the factory that creates the signal. The base fixes the plugin type and
 * needs no license. It defaults to no advanced properties and an empty description, and keeps a
 * settable status.
 */
using System;

namespace Lorvitor.ComponentModel
{
  public abstract class DerivedSignalPlugin : IDerivedSignalPlugin
  {
    private PluginStatus _status;

    protected DerivedSignalPlugin()
    {
    }

    public abstract string Category { get; }

    public abstract DeriveType DerivedType  { get; }

    public abstract ISignal CreateSignal();

    public abstract bool IsAutomatic  { get; }

    public abstract Version Version  { get; }

    public abstract string ID  { get; }

    public abstract string Name { get; }

    public override string ToString()
    {
      return Name;
    }

    #region IPlugin properties

    public virtual bool HasAdvancedProperties => false;

    public PluginType Type => PluginType.DerivedSignal;

    public virtual string Description => string.Empty;

    public LicensingStatus Licensing => LicensingStatus.NoneRequired;

    public PluginStatus Status {
      get { return _status; }
      set { _status = value; }
    }

    #endregion

  }
}
