/*
 * Abstract base for decrypter plugins. Subclasses supply the identity members and the factory that
 * builds a decrypter for a vendor identifier and a method number. The base fixes the plugin type
 * and an empty default description, and keeps a settable status in a field.
 */
using System;
using System.ComponentModel;

namespace Lorvitor.ComponentModel
{
  public abstract class DataDecrypterPlugin : IDataDecrypterPlugin
  {
    private PluginStatus _status;

    #region Constructors

    protected DataDecrypterPlugin()
    {
    }

    #endregion

    #region Public calls

    public abstract IDataDecrypter CreateDataDecrypter(string vendorID, int method);

    public abstract string ID { get; }

    public abstract string Name { get; }

    public abstract Version Version { get; }

    #endregion
    #region IPlugin properties

    public virtual string Description => string.Empty;

    public LicensingStatus Licensing
    {
      get
      {
        try
        {
          return LicensingStatus.HasValidLicense;
        }
        catch (LicenseException)
        {
          return LicensingStatus.LicenseIsInvalid;
        }
      }
    }

    public PluginType Type => PluginType.DataDecrypter;

    public PluginStatus Status {
      get { return _status; }
      set { _status = value; }
    }

    #endregion

    /// <summary>
    /// Returns Name, so lists of plugins show their display name.
    /// </summary>
    public override string ToString()
    {
      return Name;
    }
  }
}
