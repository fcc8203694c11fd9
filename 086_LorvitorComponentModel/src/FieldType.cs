/*
 * Storage types for schema fields, with alias names that share the values of the main ones, and a
 * mapping to the CLR type used to hold each.
 */
using System;

namespace Lorvitor.ComponentModel
{
  public enum FieldType
  {
    Bool,
    Byte,
    Long,
    Double,
    Ticks,
    Text,
    Blob,
    String = Text, Integer = Long, Int16 = Long, Int32 = Long, Boolean = Bool, Date = Ticks, DateTime = Ticks, Flag = Bool, SmallBlob = Blob,
    Varchar = Text,
    /// <summary>
    /// Takes the value after Varchar, which equals Blob, so it behaves as Blob everywhere.
    /// </summary>
    TimeSpan
  };

  public static class FieldTypeExtensions
  {
    public static Type ToNativeType(this FieldType fieldType)
    {
      var t = typeof (string);
      // Any value outside the named ones falls back to string.
      switch (fieldType)
      {
        case FieldType.Bool:
          t = typeof(Boolean);
          break;
        case FieldType.Byte:
          t = typeof(Byte);
          break;
        case FieldType.Long:
          t = typeof(Int64);
          break;
        case FieldType.Double:
          t = typeof(Double);
          break;
        case FieldType.Ticks:
          t = typeof(Int64);
          break;
        case FieldType.Text:
          t = typeof(String);
          break;
        case FieldType.Blob:
          t = typeof(Byte[]);
          break;
      }
      return t;
    }
  }
}
