using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ComponentModel
{
  public static class SettingsPropertiesExtensions
  {
    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>
    public static void SetValue(this SettingsProperties properties, string key, object value)
    {
      // The field type is picked from the runtime type of the boxed value, so an object holding a
      // DateTime is stored as FieldType.Ticks with its Ticks, like the DateTime overload.
      SetValueInternal( properties, key, value is DateTime dateTime ? dateTime.Ticks : value, GetFieldTypeFromObject( value ) );
    }

    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>
    public static void SetValue( this SettingsProperties properties, string key, string value )
    {
      SetValueInternal( properties, key, value, FieldType.Text );
    }

    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>
    public static void SetValue(this SettingsProperties properties, string key, double value )
    {
      SetValueInternal( properties, key, value, FieldType.Double );
    }

    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>
    public static void SetValue( this SettingsProperties properties, string key, int value )
    {
      // An int is stored as FieldType.Long, so reading it back through SettingsValue.Value yields
      // a long; GetIntValue accepts both for that reason.
      SetValueInternal( properties, key, value, FieldType.Long );
    }

    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>

    public static void SetValue( this SettingsProperties properties, string key, long value )
    {
      SetValueInternal( properties, key, value, FieldType.Long );
    }

    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>

    public static void SetValue( this SettingsProperties properties, string key, DateTime value )
    {
      // Stored as Ticks so the value survives the text column unchanged; GetDateTimeValue rebuilds
      // it with DateTimeKind.Unspecified, so the original Kind is lost.
      SetValueInternal( properties, key, value.Ticks, FieldType.Ticks );
    }

    /// <summary>
    /// Setzt einen Wert innerhalb der Liste der lokalen Eigenschaften. Der Name gibt die Kategorie der
    /// Konfiguration an.
    /// </summary>
    /// <param name="key">Eigenschaftsbezeichnung</param>
    /// <param name="value">zu speichernder Wert</param>
    public static void SetValue( this SettingsProperties properties, string key, bool value )
    {
      SetValueInternal( properties, key, value, FieldType.Bool );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>
    public static object GetValue(this SettingsProperties properties, string key, object defaultValue )
    {
      return GetValueInternal( properties, key ) ?? defaultValue;
    }

    // the form the settings plugin calls: null where the key does not exist
    public static object GetValue(this SettingsProperties properties, string key)
    {
      return GetValue( properties, key, null );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>
    public static string GetStringValue(this SettingsProperties properties, string key, string defaultValue )
    {
      object value = GetValueInternal( properties, key );

      // A value stored under another type, for example a number under a text key, falls back to
      // the default instead of being converted.
      if ((value == null) || !(value is string))
        return defaultValue;

      return Convert.ToString( value );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>
    public static string GetStringValueOrDefault( this SettingsProperties properties, string key, string defaultValue )
    {
      var value = GetValueInternal( properties, key ) as string;

      // Only in admin mode is an empty or missing value replaced by the entry from GetDefault;
      // otherwise empty text counts as missing and the caller's default wins.
      if ( string.IsNullOrEmpty( value ) && Constants.Settings.AdminMode )
      {
        var settingsValue = properties.GetDefault( key );

        if ( ( settingsValue == null ) || !( settingsValue.Value is string ) )
          return defaultValue;

        return settingsValue.Value as string;
      }

      if ( string.IsNullOrEmpty( value ) )
        return defaultValue;

      return Convert.ToString( value );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>
    public static double GetDoubleValue(this SettingsProperties properties, string key, double defaultValue )
    {
      object value = GetValueInternal( properties, key );

      if ((value == null) || !(value is double))
        return defaultValue;

      return Convert.ToDouble( value );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>

    public static int GetIntValue(this SettingsProperties properties, string key, int defaultValue )
    {
      object value = GetValueInternal( properties, key );

      if ((value == null) || (!(value is int) && !(value is long)))
        return defaultValue;

      // A stored long outside the int range makes Convert.ToInt32 throw OverflowException rather
      // than return the default.
      return Convert.ToInt32( value );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>
    public static long GetLongValue( this SettingsProperties properties, string key, long defaultValue )
    {
      object value = GetValueInternal( properties, key );

      if ( ( value == null ) || ( !( value is int ) && !( value is long ) ) )
        return defaultValue;

      return Convert.ToInt64( value );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>

    public static DateTime GetDateTimeValue(this SettingsProperties properties, string key, DateTime defaultValue )
    {
      object value = GetValueInternal( properties, key );

      if ((value == null) || (!(value is int) && !(value is long)))
        return defaultValue;

      // The stored number is taken as DateTime ticks; a value outside the valid tick range throws
      // ArgumentOutOfRangeException.
      return new DateTime( Convert.ToInt64( value ), DateTimeKind.Unspecified );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>

    public static bool GetBoolValue(this SettingsProperties properties, string key, bool defaultValue )
    {
      object value = GetValueInternal( properties, key );

      if ((value == null) || !(value is bool))
        return defaultValue;

      return Convert.ToBoolean( value );
    }

    /// <summary>
    /// Liefert den über einen Schlüssel im ausgewählten Bereich gespeicherten Wert ohne weiteren Cast
    /// (Object). Wenn der Schlüssel nicht existiert wird der übergebene Defaultwert zurückgeliefert.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    /// <param name="defaultValue">Defaultwert falls der Schlüssel nicht existiert</param>
    /// <returns>der zuletzt gespeicherte Wert</returns>
    public static T GetEnumValue<T>(this SettingsProperties properties, string key, T defaultValue )
    {
      object value = GetValueInternal( properties, key );
      // Convert.ToInt32 of null gives 0, so this runs before the null check without throwing; a
      // non-numeric string returns the default.
      if ( value is string text && !int.TryParse( text, out _ ) )
        return defaultValue;

      var intValue = Convert.ToInt32( value );

      // Only values that are defined members of T are accepted; undefined numbers, such as
      // combined flags, return the default.
      if ( value != null && Enum.IsDefined( typeof( T ), intValue ) )
        return (T)Enum.Parse( typeof( T ), intValue.ToString() );

      return defaultValue;
    }

    /// <summary>
    /// Löscht den übergebenen Wert aus den Konfigurationen.
    /// </summary>
    /// <param name="key">Schlüsselname</param>
    public static void ResetToDefault(this SettingsProperties properties, string key )
    {
      // An entry that already holds its default is left in place; otherwise the user value is
      // removed so the default applies again.
      if ( properties.IsDefaultValue( key ) )
        return;

      properties.Remove( key );
    }

    /// <summary>
    /// Ermittelt, ob für einen speziellen Parameter Werte vorhanden sind.
    /// </summary>
    public static bool HasValue(this SettingsProperties properties, string key )
    {
      object value = GetValueInternal( properties, key );

      return value != null;
    }

    private static void SetValueInternal( SettingsProperties properties, string key, object value,
                                          FieldType fieldType )
    {
      // Every set adds a new SettingsValue that is not locked and belongs to the properties'
      // category, name and user; how duplicate keys resolve depends on SettingsProperties.Add.
      properties.Add( new SettingsValue( properties.Category, properties.Name,
                                          key, fieldType, value, false, properties.UserName ) );
    }

    private static object GetValueInternal( SettingsProperties properties, string key )
    {
      return properties[ key ]?.Value;
    }

    internal static FieldType GetFieldTypeFromObject( this object value )
    {
      // The order of checks matters only for readability since the types are disjoint;
      // unrecognised types, including null, fall back to Text.
      if ( value is string )
        return FieldType.Text;
      else if ( value is double )
        return FieldType.Double;
      else if ( value is DateTime )
        return FieldType.Ticks;
      else if ( value is int || value is long )
        return FieldType.Long;
      else if ( value is bool )
        return FieldType.Bool;
      else if ( value is byte )
        return FieldType.Byte;

      return FieldType.Text;
    }
  }

  public class SettingsPropertiesManager
  {
    static IData _localData;
    static IData _globalData;
    static Dictionary<string, List<SettingsValue>> _cachedSettings = new Dictionary<string, List<SettingsValue>>();

    public static void SetDatabases( IData localData, IData globalData )
    {
      _localData = localData;
      _globalData = globalData;
    }

    /// <summary>
    /// Global entries form the base and local entries are added after them, so local values are
    /// applied on top of global ones for the same category.
    /// </summary>
    public static SettingsProperties Load( string category, string userName )
    {
      var globalProperties = _globalData?.Filtered<SettingsValue>( SqlPropertiesFilter( category ) ).ConvertTo<SettingsValue>();
      var localProperties = _localData?.Filtered<SettingsValue>( SqlPropertiesFilter( category ) ).ConvertTo<SettingsValue>();

      var properties = new SettingsProperties( category, userName, globalProperties );
      
      // The cache for the category is replaced on every load and holds global plus local entries;
      // it is null when neither database is set.
      _cachedSettings[category] = globalProperties?.ToList();
      
      if (localProperties != null)
      {
        properties.AddRange( localProperties );

        if ( _cachedSettings[ category ] == null )
          _cachedSettings[category] = localProperties.ToList();
        else
          _cachedSettings[ category ].AddRange( localProperties.ToList() );
      }
      
      return properties;
    }

    public static SettingsProperties LoadFromExternal( IData db, string category, string userName )
    {
      var properties = db?.Filtered<SettingsValue>( SqlPropertiesFilter( category ) ).ConvertTo<SettingsValue>();

      return new SettingsProperties( category, userName, properties );
    }

    public static List<string> GetAllCategories()
    {
      var categories = new List<string>();

      if ( _globalData != null )
      {
        // The GROUP BY is appended to the filter text so that one row per category comes back.
        var settings = _globalData.Filtered<SettingsValue>( " category <> '' GROUP BY category" ).ConvertTo<SettingsValue>();
        categories.AddRange( settings.Select( prop => prop.Category ) );
      }

      // Unlike the global database, the local database is required here and a null one throws
      // NullReferenceException.
      var localSettings = _localData.Filtered<SettingsValue>( " category <> '' GROUP BY category" ).ConvertTo<SettingsValue>();

      foreach ( var prop in localSettings.Where( prop => !categories.Contains( prop.Category ) ) )
      {
        categories.Add( prop.Category );
      }

      return categories;
    }

    public static SettingsProperties GetExportableProperties( string category, string userName )
    {
      var properties = _localData.Filtered<SettingsValue>( SqlPropertiesFilter( category ) ).ConvertTo<SettingsValue>();

      // The cache is overwritten with only the local entries, so it no longer holds the global
      // ones loaded by Load.
      _cachedSettings[ category ] = properties.ToList();

      return new SettingsProperties( category, userName, properties );
    }

    /// <summary>
    /// All local rows of the category are deleted first, then only the user-defined values are
    /// written, so values equal to defaults are not kept locally.
    /// </summary>
    public static void Save( SettingsProperties properties )
    {
      _localData.Delete<SettingsValue>( SqlPropertiesFilter( properties.Category ) );
      _localData.Write( properties.GetUserDefinedValues() );
    }
    
    public static void Save( string category, string name, string key, object value, bool locked )
    {
      var settingsValue = new SettingsValue( category, name, key, SettingsPropertiesExtensions.GetFieldTypeFromObject(value), value, locked, Constants.Settings.UserName );

      // Delete before Write replaces an existing row with the same identity instead of adding a
      // second one.
      _localData.Delete( settingsValue );
      _localData.Write( settingsValue );
    }

    private static string SqlPropertiesFilter( string category )
    {
      // Single quotes are doubled so a category name containing a quote stays inside the SQL
      // string literal; a null category gives "category = ''".
      return "category = '" + category?.Replace( "'", "''" ) + "'";
    }

    public static void SaveDirect( IData directData, SettingsProperties properties )
    {
      directData.Delete<SettingsValue>( SqlPropertiesFilter( properties.Category ) );
      // Unlike Save, every entry, including defaults, is written to the target database.
      directData.Write( properties.ToList() );
    }

    public static void SaveDirect( IData directData, string category, string name, string key, object value, bool locked )
    {
      var settingsValue = new SettingsValue( category, name, key, SettingsPropertiesExtensions.GetFieldTypeFromObject(value), value, locked, Constants.Settings.UserName );
      
      SaveDirect( directData, settingsValue );
    }

    public static void SaveDirect( IData directData, SettingsValue settingsValue )
    {
      directData.Delete( settingsValue );
      directData.Write( settingsValue );
    }

    public static SettingsProperties GetImportableItems( IData importDatabase, string category, string userName )
    {
      var properties = importDatabase.Filtered<SettingsValue>( SqlPropertiesFilter( category ) ).ConvertTo<SettingsValue>();

      return new SettingsProperties( category, userName, properties );
    }
    
    public static void SaveToExportDataBase(IData exportDatabase, SettingsProperties properties)
    {
      exportDatabase.Delete<SettingsValue>(SqlPropertiesFilter(properties.Category));
      exportDatabase.Write(properties.ToList());
    }
  }
}
