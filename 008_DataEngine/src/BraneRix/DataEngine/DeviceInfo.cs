/*
 * Holds the identifying details of a recording device and a list of attached secondary devices,
 * and moves them to and from an IData store. Save writes each scalar, and each secondary device
 * under indexed keys, into a "DeviceInfo" property group. Load reads the same keys back, adds
 * legacy oximeter serials, and then adds up to ten indexed secondary devices. The copy constructor
 * and the OtherDevices interface property both feed that one list, which OximeterSerial searches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
  public class DeviceInfo : IDeviceInfo
  {
    /// <summary>
    /// A plain holder for one secondary device; all three values start null and nothing here checks
    /// them.
    /// </summary>
    public class OtherDeviceInfo : IOtherDeviceInfo
    {
      public OtherDeviceInfo() { }

      private string _deviceID;
      public string DeviceID
      {
        get { return _deviceID; }
        set { _deviceID = value; }
      }

      private string _deviceSerial;
      public string DeviceSerial
      {
        get { return _deviceSerial; }
        set { _deviceSerial = value; }
      }

      private string _bda;
      public string DeviceBDA
      {
        get { return _bda; }
        set { _bda = value; }
      }
    }

    private string _name;
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private DeviceCategory _category;
    public DeviceCategory Category
    {
      get { return _category; }
      set { _category = value; }
    }

    private string _version;
    public string Version
    {
      get { return _version; }
      set { _version = value; }
    }

    private string _fwVersion;
    public string FirwareVersion
    {
      get { return _fwVersion; }
      set { _fwVersion = value; }
    }

    private string _notes;
    public string Notes
    {
      get { return _notes; }
      set { _notes = value; }
    }

    private string _serial;
    public string Serial
    {
      get { return _serial; }
      set { _serial = value; }
    }

    /// <summary>
    /// Shared by Save, Load, AddOtherDevice, the copy constructor and both interface accessors; the
    /// code here only appends to it, so insertion order is the order that is saved and searched.
    /// </summary>
    private List<IOtherDeviceInfo> _others = new List<IOtherDeviceInfo>();

    private IOtherDeviceInfo[] GetOtherDevices()
    {
      return _others.ToArray();
    }

    private void SetOtherDevices(IOtherDeviceInfo[] b)
    {
      _others.AddRange(b);
    }

    public void AddOtherDevice(IOtherDeviceInfo info)
    {
      _others.Add(info);
    }
    /// <summary>
    /// The three strings are stored as given, nulls included.
    /// </summary>
    public void AddOtherDevice(string deviceID, string deviceSerial, string bda)
    {
      _others.Add(new OtherDeviceInfo { DeviceID = deviceID, DeviceSerial = deviceSerial, DeviceBDA = bda });
    }

    private string _encryption;
    public string Encryption
    {
      get { return _encryption; }
      set { _encryption = value; }
    }

    private string _licensee;
    public string Licensee
    {
      get { return _licensee; }
      set { _licensee = value; }
    }

    private bool _isLicensed;
    public bool IsLicensed
    {
      get { return _isLicensed; }
      set { _isLicensed = value; }
    }

    public DeviceInfo()
    { }

    /// <summary>
    /// Copies every field except Key. other.OtherDevices is appended through AddRange, which throws
    /// ArgumentNullException if it is null.
    /// </summary>
    public DeviceInfo(IDeviceInfo other)
    {
      Name = other.Name;
      Category = other.Category;
      Version = other.Version;
      FirwareVersion = other.FirwareVersion;
      Notes = other.Notes;
      Serial = other.Serial;
      SetOtherDevices(other.OtherDevices);
      Encryption = other.Encryption;
      Licensee = other.Licensee;
      IsLicensed = other.IsLicensed;
    }

    /// <summary>
    /// Joins Name, the category label, Serial and firmware version with ", ", skipping empty values
    /// and an Undefined category. Example: Name "A", Undefined, Serial "123" and empty firmware
    /// give "A, 123, ", and the final Trim cuts that to "A, 123". Trim also strips commas or spaces
    /// at the outer ends of the values themselves.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      if (!string.IsNullOrEmpty(Name))
      {
        sb.Append(Name);
        sb.Append(", ");
      }
      if (Category != DeviceCategory.Undefined)
      {
        sb.Append(BraneRix.ComponentModel.DeviceUtilities.GetDeviceCategoryString(Category));
        sb.Append(", ");
      }
      if (!string.IsNullOrEmpty(Serial))
      {
        sb.Append(Serial);
        sb.Append(", ");
      }
      if (!string.IsNullOrEmpty(FirwareVersion))
      {
        sb.Append(FirwareVersion);
        sb.Append(", ");
      }
      return sb.ToString().Trim(' ', ',');
    }

    #region - Methods -
    /// <summary>
    /// Does nothing for a null store and does not write Key. Category is written as its enum name
    /// so that Load can read it back with Enum.Parse. The key "IsLicsensed" is spelled the same way
    /// in Load, so the two must change together.
    /// </summary>
    public void Save(IData data)
    {
      if (data == null) return;

      Properties properties = new Properties("DeviceInfo");
      properties.Add("Name", FieldType.String, Name);
      properties.Add("Category", FieldType.String, Category.ToString());
      properties.Add("Version", FieldType.String, Version);
      properties.Add("FirmwareVersion", FieldType.String, FirwareVersion);
      properties.Add("Notes", FieldType.String, Notes);
      properties.Add("Serial", FieldType.String, Serial);
      properties.Add("Encryption", FieldType.String, Encryption);
      properties.Add("Licensee", FieldType.String, Licensee);
      properties.Add("IsLicsensed", FieldType.Boolean, IsLicensed);
      // Indexes start at 0 and follow list order: two entries give OtherDeviceID_0 and
      // OtherDeviceID_1, with matching serial and BDA keys.
      var i = 0;
      foreach (var o in _others)
      {
        properties.Add("OtherDeviceID_" + i, FieldType.String, o.DeviceID);
        properties.Add("OtherDeviceSerial_" + i, FieldType.String, o.DeviceSerial);
        properties.Add("OtherDeviceBDA_" + i, FieldType.String, o.DeviceBDA);
        ++i;
      }
      properties.Save(data);
    }

    /// <summary>
    /// A value is assigned only when its key exists with the expected type, so missing keys leave
    /// current values unchanged. Enum.Parse throws if the stored category is not a DeviceCategory
    /// name. Entries read here are added to whatever list the object already holds.
    /// </summary>
    public void Load(IData data)
    {
      if (data == null) return;

      Properties properties = Properties.Load(data, "DeviceInfo");
      if (properties.ValueExists("Name", FieldType.String)) { Name = (string)properties["Name"]; }
      if (properties.ValueExists("Category", FieldType.String)) { Category = (DeviceCategory)System.Enum.Parse(typeof(DeviceCategory), (string)properties["Category"]); }
      if (properties.ValueExists("Version", FieldType.String)) { Version = (string)properties["Version"]; }
      if (properties.ValueExists("FirmwareVersion", FieldType.String)) { FirwareVersion = (string)properties["FirmwareVersion"]; }
      if (properties.ValueExists("Notes", FieldType.String)) { Notes = (string)properties["Notes"]; }
      if (properties.ValueExists("Serial", FieldType.String)) { Serial = (string)properties["Serial"]; }

      // Each flat legacy serial key becomes a list entry with an ID that OximeterSerial matches.
      // Because these entries are added before the indexed ones, OximeterSerial finds them first.
      if (properties.ValueExists("LegacyOximeterSerial", FieldType.String))
      {
        var oximeter_info = new OtherDeviceInfo();
        oximeter_info.DeviceID = "SpO2";
        oximeter_info.DeviceSerial = (string)properties["LegacyOximeterSerial"];
        this.AddOtherDevice(oximeter_info);
      }

      if (properties.ValueExists("LEGACY_OximeterSerial", FieldType.String))
      {
        var oximeter_info = new OtherDeviceInfo();
        oximeter_info.DeviceID = "OXI";
        oximeter_info.DeviceSerial = (string)properties["LEGACY_OximeterSerial"];
        this.AddOtherDevice(oximeter_info);
      }

      if (properties.ValueExists("Encryption", FieldType.String)) { Encryption = (string)properties["Encryption"]; }
      if (properties.ValueExists("Licensee", FieldType.String)) { Licensee = (string)properties["Licensee"]; }
      if (properties.ValueExists("IsLicsensed", FieldType.Boolean)) { IsLicensed = (bool)properties["IsLicsensed"]; }

      // Reads at most indexes 0 to 9 and stops at the first index that lacks its ID or serial; the
      // BDA is optional. Example: if only indexes 0 and 1 exist, two entries are added and the
      // check at index 2 ends the loop.
      var v = 0;
      while (v < 10)
      {
        string dev_id_property = "OtherDeviceID_" + v;
        string dev_sr_property = "OtherDeviceSerial_" + v;
        string dev_bda_property = "OtherDeviceBDA_" + v;
        if (!properties.ValueExists(dev_id_property) || !properties.ValueExists(dev_sr_property)) { break; }
        var info = new OtherDeviceInfo();
        if (properties.ValueExists(dev_id_property)) { info.DeviceID = (string)properties[dev_id_property]; }
        if (properties.ValueExists(dev_sr_property)) { info.DeviceSerial = (string)properties[dev_sr_property]; }
        if (properties.ValueExists(dev_bda_property)) { info.DeviceBDA = (string)properties[dev_bda_property]; }
        this.AddOtherDevice(info);
        ++v;
      }
    }
    #endregion

    #region - Public Properties -
    private string _key;
    public string Key
    {
      get { return _key; }
      set { _key = value; }
    }

    /// <summary>
    /// The getter returns a new array, so changing it leaves the list alone; the setter appends to
    /// the list rather than replacing it.
    /// </summary>
    IOtherDeviceInfo[] IDeviceInfo.OtherDevices
    {
      get { return _others.ToArray(); }
      set { _others.AddRange(value); }
    }

    /// <summary>
    /// Returns the serial of the first entry whose ID is "SpO2" or "OXI", which are the IDs Load
    /// gives legacy keys. Returns an empty string, not null, when no entry matches.
    /// </summary>
    public string OximeterSerial
    {
      get
      {
        foreach (IOtherDeviceInfo info in _others)
          if (info.DeviceID == "SpO2" || info.DeviceID == "OXI")
            return info.DeviceSerial;
        return string.Empty;
      }
    }
    #endregion
  }
}
