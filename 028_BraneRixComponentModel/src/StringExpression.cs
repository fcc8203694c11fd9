/*
 * Base for string expressions that keeps the raw text plus an interned lower-case key. Value
 * equality ignores case, while Equals also requires a matching IsInverted.
 */
namespace BraneRix.ComponentModel
{
  using System;

  /// <summary>
  /// This is a string expression: strings combined with '|', '&amp;' and '~'. For example, 'cpap | belt' or 'pdf &amp; ~obstructive'.
  /// </summary>
  public abstract class StringExpression : Expression
  {
    private string _key;
    private string value;

    #region Methods

    protected StringExpression(string value)
    {
      Value = value;
      // Value is dereferenced here, so a null argument throws NullReferenceException. An empty
      // string makes both IsEmpty and MatchesAlways true.
      _key = string.Intern(Value.ToLower());
    }

    public static implicit operator string(StringExpression src)
    {
      return src.value;
    }

    public override bool Equals(object obj)
    {
      StringExpression se = obj as StringExpression;

      // When obj is not a StringExpression, ValueEquals returns false first, so the short-circuit
      // keeps se.IsInverted from being read on null.
      return (ValueEquals(se) && (IsInverted == se.IsInverted));
    }

    public override int GetHashCode()
    {
      return value.ToLower().GetHashCode();
    }

    public override string ToString()
    {
      return AsExpressionString(value);
    }

    #endregion

    #region Properties

    internal string Value
    {
      get { return value; }
      private set { this.value = value; }
    }

    public bool IsEmpty
    {
      get { return string.IsNullOrEmpty(value); }
    }

    protected bool ValueEquals(StringExpression expression)
    {
      return expression != null && _key.Equals(expression._key);
    }

    #endregion

    #region Expression

    public override bool MatchesAlways
    {
      get { return this.value == string.Empty; }
    }

    public override bool Matches(Marker marker)
    {
      return Matches(marker.Key);
    }

    #endregion
  }
}
