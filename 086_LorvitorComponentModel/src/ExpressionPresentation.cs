/*
 * Pairs an expression-to-text function with an operator-to-text delegate so that LabelFor can
 * render any expression.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class ExpressionPresentation
    {
        public ExpressionPresentation(Func<Expression, string> expressionAsString, OperatorAsStringDelegate operatorAsString)
        {
            ExpressionAsString = expressionAsString;
            OperatorAsString = operatorAsString;
        }

        public string LabelFor(Expression expression)
        {
            // An ExpressionSet gets both functions, so its operators are rendered by
            // OperatorAsString. Any other expression uses only ExpressionAsString.
            return expression is ExpressionSet exprSet ? exprSet.ToString(ExpressionAsString, OperatorAsString) : expression.ToString(ExpressionAsString);
        }

        public Func<Expression, string> ExpressionAsString { get; private set; }

        public OperatorAsStringDelegate OperatorAsString { get; private set; }
    }
}
