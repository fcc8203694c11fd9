/*
 * Base for boolean filter expressions over markers, marker keys, signal types, type names and
 * marker types, carrying an inversion flag. The !, & and | operators build new trees: ! clones its
 * operand and flips IsInverted, while & and | wrap both operands in an ExpressionSet unless one is
 * an empty set. Grouping asks subclasses for a grouped form through CreateGroup and falls back to
 * the expression itself. ExpressionPresentation turns expressions into labels, using the
 * operator-aware ToString when given an ExpressionSet.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
	public abstract class Expression
	{
		private bool _isInverted;

		protected Expression()
		{

		}

		public bool IsInverted
		{
			get { return _isInverted; }
			protected set { _isInverted = value; }
		}

		public virtual string ToString(Func<Expression, string> asString)
		{
			if (IsInverted)
				return String.Format("{0} {1}", Strings.Non, asString(this));

			return asString(this);
		}

		public abstract bool Matches(Marker marker);
		public abstract bool Matches(MarkerKey key);
		public abstract bool Matches(SignalType signalType);
		public abstract bool Matches(TypeName typeName);
		public abstract bool Matches(MarkerType type);

		/// <summary>
		/// The operand is left unchanged; applying ! twice gives a clone with the original
		/// inversion.
		/// </summary>
		public static Expression operator !(Expression expression)
		{
			var expr = expression.Clone();
			expr.IsInverted = !expression.IsInverted;
			return expr;
		}

		#region And / || / All

		public abstract bool MatchesAlways { get; }

		/// <summary>
		/// An empty ExpressionSet acts as a neutral operand, so All &amp; x returns x itself, not a
		/// copy.
		/// </summary>
		public static Expression operator &(Expression first, Expression second)
		{
			// optimisations to cover first and/or second being empty
			var emptyFirst = first as ExpressionSet;
			if (emptyFirst != null && emptyFirst.IsEmpty)
				return second;

			var emptySecond = second as ExpressionSet;
			if (emptySecond != null && emptySecond.IsEmpty)
				return first;

			// add the AND to the chain
			var set = new ExpressionSet(first);
			set.And(second);
			return set;
		}

		public static Expression operator |(Expression first, Expression second)
		{
			// optimisations to cover first and/or second being empty
			var emptyFirst = first as ExpressionSet;
			if (emptyFirst != null && emptyFirst.IsEmpty)
				return second;

			var emptySecond = second as ExpressionSet;
			if (emptySecond != null && emptySecond.IsEmpty)
				return first;

			// add the OR to the chain
			var set = new ExpressionSet(first);
			set.Or(second);
			return set;
		}

		/// <summary>
		/// Each read returns a new empty set, which matches everything and prints as
		/// Strings.GeneralEvent.
		/// </summary>
		public static Expression All
		{
			get { return new ExpressionSet(); }
		}

		#endregion

		#region Grouping

		/// <summary>
		/// Calls CreateGroup on every read; the base returns null, so only overriding subclasses
		/// report true.
		/// </summary>
		public bool RepresentsGroup
		{
			get { return CreateGroup() != null; }
		}

		public Expression Group
		{
			get { return CreateGroup() ?? this; }
		}

		internal virtual Expression CreateGroup()
		{
			return null;
		}

		#endregion

		public abstract Expression Clone();

		/// <summary>
		/// Prefixes Strings.Non when inverted, as ToString(Func) does, for subclasses that build
		/// their own text.
		/// </summary>
		protected string AsExpressionString(string str)
		{
			if (IsInverted)
				return String.Format("{0} {1}", Strings.Non, str);

			return str;
		}
	}

	public class ExpressionPresentation
	{
		private Func<BraneRix.ComponentModel.Expression, string> _expressionAsString;
		private OperatorAsStringDelegate _operatorAsString;

		public ExpressionPresentation(Func<Expression, string> expressionAsString, OperatorAsStringDelegate operatorAsString)
		{
			ExpressionAsString = expressionAsString;
			OperatorAsString = operatorAsString;
		}

		public string LabelFor(Expression expression)
		{
			var set = expression as ExpressionSet;
			return set == null
				? expression.ToString(ExpressionAsString)
				: set.ToString(ExpressionAsString, OperatorAsString);
		}

		public Func<Expression, string> ExpressionAsString
		{
			get { return _expressionAsString; }
			private set { _expressionAsString = value; }
		}

		public OperatorAsStringDelegate OperatorAsString
		{
			get { return _operatorAsString; }
			private set { _operatorAsString = value; }
		}
	}
}
