/*
 * A signal location named either by a signal type or by a signal group, convertible to and from
 * filter strings such as "SignalGroup:Temp". When both names are set, the type wins in Type and in
 * AsFilterDefinition, while DescribesGroup still reports true.
 */
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel
{
  public class SignalLocation : IFilterDef
  {
    public string TypeName { get; set; }

    public string GroupName { get; set; }

    public LocationType Type
    {
      get
      {
        if ( !string.IsNullOrEmpty( TypeName ) )
          return LocationType.Type;

        if ( !string.IsNullOrEmpty( GroupName ) )
          return LocationType.Group;

        return LocationType.Empty;
      }
    }

    public bool DescribesGroup => !string.IsNullOrEmpty( GroupName );

    public static SignalLocation FromType( string type )
    {
      return new SignalLocation { TypeName = type };
    }

    public static SignalLocation FromGroup( string group )
    {
      return new SignalLocation { GroupName = group };
    }

    public static SignalLocation FromFilterDefinition( string definition )
    {
      // The pattern is not anchored, so text before the prefix is ignored. The signal group
      // captures the rest of the string: "SignalType:Pressure" gives FromType("Pressure"). A
      // string without either prefix and a colon yields null.
      var pattern = string.Format( "(?<locationType>{0}|{1})\\:(?<signal>.+)", Schema.SignalType, Schema.SignalGroup );
      var match = Regex.Match( definition, pattern );

      if ( !match.Success )
        return null;

      switch ( match.Groups[ "locationType" ].Value )
      {
        case Schema.SignalType:
          return SignalLocation.FromType( match.Groups[ "signal" ].Value );

        case Schema.SignalGroup:
          return SignalLocation.FromGroup( match.Groups[ "signal" ].Value );

        default: 
          return null;
      }
    }

    public string AsFilterDefinition()
    {
      if ( !string.IsNullOrEmpty( TypeName ) )
        return string.Format( "{0}:{1}", Schema.SignalType, TypeName );

      if ( !string.IsNullOrEmpty( GroupName ) )
        return string.Format( "{0}:{1}", Schema.SignalGroup, GroupName );

      // A location with neither name produces an empty string, which FromFilterDefinition would
      // turn back into null.
      return string.Empty;
    }

    public enum LocationType
    {
      Empty = 0,
      Type = 1,
      Group = 2
    }

    public static class Schema
    {
      public const string SignalType = "SignalType";
      public const string SignalGroup = "SignalGroup";
    }
  }
}
