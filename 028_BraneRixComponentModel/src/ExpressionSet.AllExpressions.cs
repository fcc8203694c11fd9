/*
 * Yields the member expressions of a set joined only by AND, or the whole set as one expression
 * when any part uses OR.
 */
namespace BraneRix.ComponentModel
{
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Sets of expressions joined by bool operators AND and OR.
    /// </summary>
    public partial class ExpressionSet : Expression
    {
        private IEnumerable<Expression> AllExpressions
        {
            get
            {
                bool noOrs = true;
                // One OR part is enough to keep the set whole.
                foreach (ExpressionSetPart set in Sets) if (set.Operator == BoolOperator.OR) noOrs = false;
                if (noOrs)
                    foreach (var exp in _expressions)
                        yield return exp.Expression;
                else
                    yield return this;
            }
        }
    }
}
