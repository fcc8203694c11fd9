using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// An ordered list of parts, each joined by AND or OR, evaluated left to right without
    /// precedence. An empty set stands for "all markers".
    /// </summary>
    public class ExpressionSet : Expression
    {
        internal ExpressionSet()
        {
            _parts = new List<ExpressionSetPart>();
        }

        private ExpressionSet(List<ExpressionSetPart> parts)
        {
            _parts = parts;
        }

        public ExpressionSet(Expression initial)
            : this()
        {
            // The first part's operator is never printed. During matching it is skipped only if an
            // earlier part exists, so And is given as a harmless default.
            AddPart(new ExpressionSetPart(OperatorType.And, initial));
        }

        public void And(Expression other)
        {
            AddPart(new ExpressionSetPart(OperatorType.And, other));
        }

        public void Or(Expression other)
        {
            AddPart(new ExpressionSetPart(OperatorType.Or, other));
        }

        private void AddPart(ExpressionSetPart part)
        {
            _parts.Add(part);
        }

        internal bool IsEmpty { get { return _parts.Count == 0; } }

        /// <summary>
        /// Flatten the | into as few & as possible.
        /// Does not flatten (A & B) | (C & D)
        /// Flattens (A|B) & (C|D) like you would expect.
        /// </summary>
        public IEnumerable<Expression> FlattenedAND
        {
            get
            {
                // Any OR in the set, or an inverted set, prevents the set from being split.
                bool onlyAnd = true;
                foreach (var part in _parts)
                    if (part.Operator == OperatorType.Or) onlyAnd = false;

                if (onlyAnd && !IsInverted)
                    foreach (var part in _parts)
                        yield return part.Expression;
                else
                    yield return this;
            }
        }

        /// <summary>Converts the expression set into a string using the default string representation of each part</summary>
        public override String ToString()
        {
            return ToString(expression => expression.ToString());
        }


        /// <summary>Converts the expression set into a string, writing operators in lower case</summary>
        /// <param name="asString">Converts an expression to a string</param>
        public override string ToString(Func<Expression, string> asString)
        {
            return ToString(asString, OperatorType => OperatorType.ToString().ToLower());
        }


        /// <summary>Converts the Expression into a readable string representing that expression.</summary>
        /// <returns>A string that represents the expression</returns>
        public string ToString(Func<Expression, string> expressionAsString, OperatorAsStringDelegate operatorAsString)
        {
            // An empty set prints as the general event label, which matches its meaning of "all".
            if (_parts.Count == 0)
                return Strings.GeneralEvent;

            StringBuilder builder = new StringBuilder();
            foreach (ExpressionSetPart part in _parts)
            {
                if (builder.Length == 0)
                    builder.Append(expressionAsString(part.Expression));
                else
                    builder.Append($" {operatorAsString(part.Operator)} {expressionAsString(part.Expression)}");
            }

            return AsExpressionString($"({builder})");
        }

        /// <param name="marker">The marker to check for matches.</param>
        /// <returns>True if the expression matches the marker.</returns>
        public override bool Matches(Marker marker)
        {
            var matches = Matches(part => part.Expression.Matches(marker));
            return IsInverted ? !matches : matches;
        }

        /// <param name="key">The type name to check for matches.</param>
        /// <returns>True if the expression contains the type name.</returns>
        public override bool Matches(MarkerKey key)
        {
            var matches = Matches(part => part.Expression.Matches(key));
            return IsInverted ? !matches : matches;
        }

        /// <param name="typeName">The type name to check for matches.</param>
        /// <returns>True if the expression is inverted or matches the type name.</returns>
        public override bool Matches(TypeName typeName)
        {
            // An inverted set counts as a match here, because a negated filter cannot rule out a
            // type on its own.
            return IsInverted || Matches(part => part.Expression.Matches(typeName));
        }

        /// <param name="type">The type name to check for matches.</param>
        /// <returns>True if the expression is inverted or matches the type name.</returns>
        public override bool Matches(MarkerType type)
        {
            return IsInverted || Matches(part => part.Expression.Matches(type));
        }


        /// <param name="signalType">The signal type to check for matches.</param>
        /// <returns>True if the expression is inverted or matches the signal type.</returns>
        public override bool Matches(SignalType signalType)
        {
            return IsInverted || Matches(part => part.Expression.Matches(signalType));
        }

        /// <summary>Create a shallow copy of the expression set</summary>
        /// <returns>A copy of the expression set</returns>
        public override Expression Clone()
        {
            // Parts are cloned recursively, so later changes to either copy do not affect the
            // other.
            return new ExpressionSet(_parts.Select(part => part.Clone()).ToList())
            {
                IsInverted = IsInverted
            };
        }

        /// <summary>True if the expression always matches anything (assuming no forking points).</summary>
        public override bool MatchesAlways
        {
            get
            {
                bool matches = true;
                foreach (ExpressionSetPart part in _parts)
                {
                    // Evaluation skips each part whose operator cannot change the result.
                    // For example, with a | b, a matching a skips b.
                    if ((!matches && part.Operator == OperatorType.And)
                        || (matches && part.Operator == OperatorType.Or))
                        continue;

                    matches = part.Expression.MatchesAlways;
                }

                return matches;
            }
        }

        /// <summary>
        /// Evaluates the parts from left to right. Skips an And part once a previous part failed,
        /// and an Or part once a previous part matched.
        /// </summary>
        /// <param name="partMatch">Checks whether a single part matches</param>
        /// <returns>True if the expression set was deemed to match</returns>
        private bool Matches(Func<ExpressionSetPart, bool> partMatch)
        {
            bool matches = true;
            foreach (ExpressionSetPart part in _parts)
            {
                if ((!matches && part.Operator == OperatorType.And)
                    || (matches && part.Operator == OperatorType.Or))
                    continue;

                matches = partMatch(part);
            }
            return matches;
        }

        /// <summary>
        /// Convert to Group by converting each part to its group
        /// </summary>
        internal override Expression AsGroup()
        {
            // The set is rebuilt with each part replaced by its group form, keeping operators and
            // order. The inversion flag is not carried over.
            ExpressionSet exprGroup = new ExpressionSet();
            foreach (var part in _parts)
            {
                if (part.Operator == OperatorType.And)
                {
                    exprGroup.And(part.Expression.Group);
                }
                else
                {
                    exprGroup.Or(part.Expression.Group);
                }
            }
            return exprGroup;
        }

        /// <summary>
        /// One operand of the set together with the operator that joins it to the previous
        /// operands.
        /// </summary>
        public class ExpressionSetPart
        {
            public ExpressionSetPart(OperatorType op, Expression expression)
            {
                Operator = op;
                Expression = expression;
            }

            public OperatorType Operator { get; private set; }

            public Expression Expression { get; private set; }

            internal ExpressionSetPart Clone()
            {
                return new ExpressionSetPart(Operator, Expression.Clone());
            }
        }

        private readonly List<ExpressionSetPart> _parts;
    }
}
