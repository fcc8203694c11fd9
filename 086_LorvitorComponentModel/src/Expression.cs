using System.Diagnostics.CodeAnalysis;
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    /// <summary> Abstract class for expressions, which can be combined. Expressions are used in
    /// <see cref="Lorvitor.Data.RecordingAccessor"/> to locate events within a recording</summary>
    /// <example> <code>IRecording recording = scanner.LoadAsync().Result;
    /// var expression1 = new Lorvitor.ComponentModel.TypeExpression("example.apple.type");
    /// var markers = recording.Accessor.GetMarkers(expression1);</code></example>
    public abstract class Expression
    {
        /// <summary>Inverted is true for an exression preceded by the NOT operator(!)</summary>
        public bool IsInverted { get; protected set; }

        /// <summary>Converts the Expression into a string. Inverted expressions start with the NOT label</summary>
        /// <returns>A string that represents the expression</returns>
        public virtual String ToString(Func<Expression, string> asString)
        {
            // Inverted expressions are prefixed with the localized NOT label.
            return IsInverted ?
                $"{Strings.Non} {(asString(this))}" :
                asString(this);
        }

        /// <summary>The expression always matches anything</summary>
        public abstract bool MatchesAlways { get; }

        /// <param name="marker">The marker to check for matches.</param>
        /// <returns>True if the expression matches the marker.</returns>
        public abstract bool Matches(Marker marker);

        /// <param name="key">The type name to check for matches.</param>
        /// <returns>True if the expression matches the type name.</returns>
        public abstract bool Matches(MarkerKey key);

        /// <param name="signalType">The signal type to check for matches.</param>
        /// <returns>True if the expression matches the signal type.</returns>
        public abstract bool Matches(SignalType signalType);

        /// <param name="typeName">The type name to check for matches.</param>
        /// <returns>True if the expression matches the type name.</returns>
        public abstract bool Matches(TypeName typeName);

        /// <param name="type">The type name to check for matches.</param>
        /// <returns>True if the expression matches the type name.</returns>
        public abstract bool Matches(MarkerType type);

        /// <summary>The NOT operator ! to invert.</summary>
        /// <param name="expression">The expression to invert.</param>
        /// <returns>The inverted expression, equivalent to pressing !.</returns>
        public static Expression operator !(Expression expression)
        {
            // Negation works on a clone, so the operand keeps its own inversion. Applying it twice
            // restores the original flag.
            Expression copy = expression.Clone();
            copy.IsInverted = !expression.IsInverted;

            return copy;
        }

        /// <summary>The AND operator &amp;.</summary>
        /// <param name="first">The left expression.</param>
        /// <param name="second">The right expression.</param>
        /// <returns>An ExpressionSet consisting of both the left and right operand 
        /// and the AND operator.</returns>
        public static Expression operator &(Expression first, Expression second)
        {
            // An empty set means "all", so combining with it returns the other operand unchanged.
            // This is true for OR as well, even though "all" OR x would logically be all.
            if (first is ExpressionSet && ((ExpressionSet)first).IsEmpty) return second;
            if (second is ExpressionSet && ((ExpressionSet)second).IsEmpty) return first;

            // Chaining grows the set from the left. For example, (a & b) | c builds a set whose
            // first part is the inner set, and the parts are then evaluated left to right without
            // operator precedence.
            var set = new ExpressionSet(first);
            set.And(second);
            return set;
        }

        /// <summary>The OR operator |.</summary>
        /// <param name="first">The left expression.</param>
        /// <param name="second">The right expression.</param>
        /// <returns>An ExpressionSet consisting of both the left and right operand 
        /// and the OR operator.</returns>
        public static Expression operator |(Expression first, Expression second)
        {
            if (first is ExpressionSet && ((ExpressionSet)first).IsEmpty) return second;
            if (second is ExpressionSet && ((ExpressionSet)second).IsEmpty) return first;

            var set = new ExpressionSet(first);
            set.Or(second);
            return set;
        }

        /// <summary>Create a shallow copy of the expression</summary>
        /// <returns>A copy of the expression</returns>
        public abstract Expression Clone();

        /// <summary>Gets an expression used to test if all Markers match the expression</summary>
        public static Expression All => new ExpressionSet();
        // Same as FullTypes.Position.Supine/NonSupine.
        public static Expression Supine => FullTypes.Position.Supine;
        public static Expression NonSupine => FullTypes.Position.NonSupine;

        /// <returns>True if the expression can be represented as a group</returns>
        public bool RepresentsGroup { get { return AsGroup() is Expression; } }

        /// Represents group of the expression
        public Expression Group
        {
            get
            {
                // Falls back to the expression itself when it has no group form.
                return AsGroup() ?? this;
            }
        }

        /// <summary>
        /// Convert to Group. returns null if expression is already a group
        /// Overriden by ExpressionSet.
        /// </summary>
        /// <returns>Expression group or Null if the expression is already a group.</returns>
        internal virtual Expression AsGroup()
        {
            // The base expression has no group form, so RepresentsGroup is false here.
            return null;
        }

        /// <summary>Prefixes the string with the NOT label if the expression is inverted</summary>
        /// <param name="str">String representation of the expression</param>
        /// <returns>String representation of the expression</returns>
        protected string AsExpressionString(string str)
        {
            return IsInverted ?
                $"{Strings.Non} {str}" :
                str;
        }
    }
}
