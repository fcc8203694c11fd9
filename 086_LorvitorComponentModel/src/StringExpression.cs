/*
 * Wraps a string value as an expression and compares it with other expressions case-insensitively.
 * The value is lower-cased and interned once at construction. Equality also requires the same
 * inversion flag, an empty value matches every marker, and marker matching defers to the key-based
 * overload.
 */
#region

using System;

#endregion

// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel {
  public abstract class StringExpression : Expression {
    private readonly string _compareValue;

    protected StringExpression(string value) {
      Value         = value;
      // The value must be non-null, because ToLower on null throws NullReferenceException.
      // Interning lets equal keys share one string instance.
      _compareValue = string.Intern(Value.ToLower());
    }

    internal string Value { get; }

    public static implicit operator string(StringExpression src) {
      return src.Value;
    }

    public override bool Equals(object obj) {
      var stringExpression = obj as StringExpression;
      return stringExpression != null &&
             ValueEquals(stringExpression) &&
             IsInverted == stringExpression.IsInverted;
    }

    /// <summary>
    /// Hashes the lower-cased value, matching ValueEquals; IsInverted is left out, which still
    /// keeps equal objects' hashes equal.
    /// </summary>
    public override int GetHashCode() {
      return Value.ToLower().GetHashCode();
    }

    public override string ToString()
    {
      return AsExpressionString(Value);
    }

    public bool IsEmpty {
      get { return string.IsNullOrEmpty(Value); }
    }

    protected bool ValueEquals(StringExpression expression) {
      return expression != null &&
             _compareValue.Equals(expression._compareValue);
    }

    /// <summary>
    /// True only for the empty string; a null value is already rejected by the constructor.
    /// </summary>
    public override bool MatchesAlways {
      get { return Value == String.Empty; }
    }

    /// <summary>
    /// Hands the marker's key to the key-based Matches overload.
    /// </summary>
    public override bool Matches(Marker marker) {
      return Matches(marker.Key);
    }
  }
}
