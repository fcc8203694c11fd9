/*
 * Gathers the string names used by the licensing types. LicensingGroup is the group passed when
 * building a DbSchema, Db holds the record field names, and Xml holds the element and attribute
 * names.
 */
namespace BraneRix.Licensing
{
  public static class Schema
  {
    /// <summary>
    /// Group name passed to DbSchema by Option, PluginProperty and Upgrade.
    /// </summary>
    public const string LicensingGroup = "licensing";

    /// <summary>
    /// Snake_case keys used to index Record objects in WriteTo and ReadFrom. Renaming one changes
    /// where stored data is looked up, so existing records would no longer match.
    /// </summary>
    public static class Db
    {
      public const string AllowAll = "allow_all_assemblies";
      public const string Company = "company";
      public const string Content = "content";
      public const string CpuId = "cpu_id";
      public const string CreatedAt = "created_at";
      public const string Excluded = "excluded";
      public const string ExpirationDate = "expiration_date";
      public const string HarddriveSerial = "harddrive_serial";
      public const string Identifier = "identifier";
      public const string MacAddress = "mac_address";
      public const string Name = "name";
      public const string Reference = "reference";
      public const string SignatureContent = "signature_content";
      public const string SignatureIsMaster = "signature_is_master";
      public const string SuperproOwner = "superpro_owner";
      public const string SuperproLabel = "superpro_label";
      public const string SuperproSerial = "superpro_serial";
      public const string UserName = "user_name";
      public const string Value = "value";
      public const string VersionFrom = "version_from";
      public const string VersionUpTo = "version_upto";
    }

    /// <summary>
    /// Hyphenated element and attribute names for the XML form. The writers create nodes with these
    /// names and the readers select nodes by them, so both sides depend on the same values.
    /// </summary>
    public static class Xml
    {
      public const string Address = "address";
      public const string All = "all";
      public const string AllowAll = "allow-all";
      public const string Assemblies = "assemblies";
      public const string Assembly = "assembly";
      public const string Company = "company";
      public const string Cpu = "cpu";
      public const string Date = "date";
      public const string Expiration = "expiration";
      public const string From = "from";
      public const string Guid = "guid";
      public const string HardDrive = "hard-drive";
      public const string ID = "id";
      public const string Info = "info";
      public const string Key = "key";
      public const string Keys = "keys";
      public const string Mac = "mac";
      public const string Name = "name";
      public const string Owner = "owner";
      public const string Option = "option";
      public const string Options = "options";
      public const string PC = "pc";
      public const string Plugin = "plugin";
      public const string Plugins = "plugins";
      public const string Processors = "processors";
      public const string Properties = "properties";
      public const string Property = "property";
      public const string Reference = "reference";
      public const string Serial = "serial";
      public const string SerialLabel = "serial-label";
      public const string SuperProDongle = "superpro-dongle";
      public const string UpTo = "upto";
      public const string UserName = "user-name";
      public const string Value = "value";
      public const string Versions = "versions";
    }
  }
}
