/*
 * Holds a count for a pair of expressions and renders the pair as "from < to", writing "none" for
 * a missing side. The parameterless ToString uses each expression's own text. The overload lets
 * the caller decide how each expression is written.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics
{
    public class KappaComparisonCount
    {
        private readonly Expression m_From;
        private readonly Expression m_To;
        private readonly int m_Value;

        public KappaComparisonCount(Expression from, Expression to, int value)
        {
            m_From = from;
            m_To = to;
            m_Value = value;
        }

        public override string ToString()
        {
            return ToString(e => e.ToString());
        }


        public string ToString(Func<Expression, string> representer)
        {
            var from = m_From == null ? "none" : m_From.ToString(representer);
            var to = m_To == null ? "none" : m_To.ToString(representer);

            return string.Format(@"{0} < {1}", from, to);
        }

        public int Value { get { return m_Value; } }
    }
}
