/*
 * Holds an ordered list of parts, each an operator plus a child expression, and evaluates them
 * left to right with no precedence between and and or. Matching, MatchesAlways and ToString all
 * walk this same list. Clone deep-copies the parts, and CreateGroup rebuilds the set from each
 * child's Group. FlattenedAND exposes the leaves of chains made only of And parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
	public class ExpressionSet : Expression
	{
		private readonly List<ExpressionSetPart> _parts;

		#region ctor / .properties

		/// <summary>
		/// With no parts, Matches and MatchesAlways return true and ToString gives
		/// Strings.GeneralEvent.
		/// </summary>
		internal ExpressionSet()
		{
			_parts = new List<ExpressionSetPart>();
		}

		/// <summary>
		/// Takes the given list as its own storage; Clone passes a freshly built list.
		/// </summary>
		private ExpressionSet(List<ExpressionSetPart> parts)
		{
			_parts = parts;
		}

		/// <summary>
		/// The first part must carry And. Evaluation starts from true and skips an Or part while
		/// the result is true, so a leading Or part would never be evaluated.
		/// </summary>
		public ExpressionSet(Expression initial) : this()
		{
			Add(new ExpressionSetPart(OperatorType.And, initial));
		}

		public void And(Expression other)
		{
			Add(new ExpressionSetPart(OperatorType.And, other));
		}

		public void Or(Expression other)
		{
			Add(new ExpressionSetPart(OperatorType.Or, other));
		}

		private void Add(ExpressionSetPart part)
		{
			_parts.Add(part);
		}

		internal bool IsEmpty
		{
			get { return _parts.Count == 0; }
		}

		/// <summary>
		/// Expands only when this set is not inverted and every part is And, recursing into
		/// non-inverted child sets; otherwise it yields the set itself. E.g. a &amp; (b &amp; c)
		/// yields a, b and c, while a | b yields one set.
		/// </summary>
		public IEnumerable<Expression> FlattenedAND
		{
			get
			{
				if ((this.IsInverted == false) && _parts.All(p => p.Operator == OperatorType.And))
				{
					foreach (var part in _parts) {
						var ss = part.Expression as ExpressionSet;
						
						if (part.Operator == OperatorType.And) {
							if ((ss != null) && (ss.IsInverted == false)) {
								foreach (var s in ss.FlattenedAND) {
									yield return s;
								}
							}
							else {
								yield return part.Expression;								
							}
						}
						else {
							if ((ss != null) && (ss.IsInverted == true)) {
								foreach (var s in ss.FlattenedAND) {
									yield return s;
								}
							}
							else {
								yield return part.Expression;								
							}
						}
					}
				}
				else {
					yield return this;
				}
			}
		}

		#endregion

		#region ToString

		private static Func<Expression, string> s_defaultExpressionAsString = (p) => p.ToString();
		private static OperatorAsStringDelegate s_defaultOperatorAsString = (p) => p.ToString().ToLower();

		public override string ToString()
		{
			return ToString(s_defaultExpressionAsString);
		}

		public override string ToString(Func<Expression, string> asString)
		{
			return ToString(asString, s_defaultOperatorAsString);
		}

		/// <summary>
		/// The first part's operator is not printed, and each later part adds " op expr". The whole
		/// text is parenthesised and prefixed when inverted; e.g. a &amp; b with the defaults gives
		/// "(a and b)".
		/// </summary>
		public string ToString(Func<Expression, string> expressionAsString, OperatorAsStringDelegate operatorAsString)
		{
			if (_parts.Count == 0)
				return Strings.GeneralEvent;

			var value = new StringBuilder();

			foreach (var part in _parts)
			{
				if (value.Length == 0)
					value.Append(expressionAsString(part.Expression));
				else
					value.Append(String.Format(" {0} {1}", operatorAsString(part.Operator), expressionAsString(part.Expression)));
			}

			return AsExpressionString(String.Format("({0})", value));
		}

		#endregion

		#region Matches

		#region Marker / Key

		/// <summary>
		/// For markers and marker keys, inversion negates the evaluated result.
		/// </summary>
		public override bool Matches(Marker marker)
		{
			var matches = Matches(p => p.Expression.Matches(marker));
			return IsInverted ? !matches : matches;
		}

		public override bool Matches(MarkerKey key)
		{
			var matches = Matches(p => p.Expression.Matches(key));
			return IsInverted ? !matches : matches;
		}

		/// <summary>
		/// For type names, marker types and signal types, an inverted set returns true without
		/// evaluating its parts.
		/// </summary>
		public override bool Matches(TypeName typeName)
		{
			return IsInverted || Matches(p => p.Expression.Matches(typeName));
		}

		public override bool Matches(MarkerType type)
		{
			return IsInverted || Matches(p => p.Expression.Matches(type));
		}

		public override bool Matches(SignalType signalType)
		{
			return IsInverted || Matches(p => p.Expression.Matches(signalType));
		}

		#endregion

		public override Expression Clone()
		{
			return new ExpressionSet(_parts.Select(p => p.Clone()).ToList()) {IsInverted = IsInverted};
		}

		/// <summary>
		/// Uses the same left-to-right short-circuit rule as the private Matches below.
		/// </summary>
		public override bool MatchesAlways
		{
			get
			{
				var current = true;

				foreach (var part in _parts)
				{
					// short circuit resolution
					if ((current == false) && (part.Operator == OperatorType.And))
						continue;

					if ((current == true) && (part.Operator == OperatorType.Or))
						continue;

					// assign
					current = part.Expression.MatchesAlways;
				}

				return current;
			}
		}

		#region implementation

		/// <summary>
		/// An And part is skipped once the running result is false and an Or part once it is true;
		/// otherwise the result is replaced by that part's value. So parts [a, or b, and c]
		/// evaluate as (a or b) and c.
		/// </summary>
		private bool Matches(Func<ExpressionSetPart, bool> processor)
		{
			var current = true;

			foreach (var part in _parts)
			{
				// short circuit resolution
				if ((current == false) && (part.Operator == OperatorType.And))
					continue;

				if ((current == true) && (part.Operator == OperatorType.Or))
					continue;

				// assign
				current = processor(part);
			}

			return current;
		}

		#endregion

		#endregion

		#region Grouping

		#region implementation

		/// <summary>
		/// Always returns a set, even when empty, so RepresentsGroup is true for every
		/// ExpressionSet. Each child is replaced by its Group, which is the child itself when it
		/// has no grouped form.
		/// </summary>
		internal override Expression CreateGroup()
		{
			var setOfGroups = new ExpressionSet();

			foreach (var part in _parts)
			{
				if (part.Operator == OperatorType.And)
				{
					setOfGroups.And(part.Expression.Group);
				}
				else
				{
					setOfGroups.Or(part.Expression.Group);
				}
			}

			return setOfGroups;
		}

		#endregion

		#endregion

		#region ExpressionSetPart

		/// <summary>
		/// Immutable pairing of an operator and an expression; Clone also clones the child
		/// expression.
		/// </summary>
		public class ExpressionSetPart
		{
			private OperatorType _operator;
			private Expression _expression;

			public ExpressionSetPart(OperatorType op, Expression expression)
			{
				Operator = op;
				Expression = expression;
			}

			public OperatorType Operator
			{
				get { return _operator; }
				private set { _operator = value; }
			}

			public Expression Expression
			{
				get { return _expression; }
				private set { _expression = value; }
			}

			#region implemenation

			internal ExpressionSetPart Clone()
			{
				return new ExpressionSetPart(Operator, Expression.Clone());
			}

			#endregion
		}

		#endregion
	}
}
