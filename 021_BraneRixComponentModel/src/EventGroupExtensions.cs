namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Extensions to EventGroup
    /// </summary>
    public static class EventGroupExtensions
    {
        /// <summary>
        /// Create a OR parameter expressiom from an IEventGroup&lt;IEventType&gt;
        /// </summary>
        /// <param name="eventGroup"></param>
        /// <returns></returns>
        public static Expression ToExpression(this IEventGroup eventGroup)
        {
            // A null group gives a null expression rather than throwing, and so does a group with
            // no types.
            if (eventGroup == null)
            {
                return null;
            }

            Expression expression = null;
            foreach (var type in eventGroup.Types)
            {
                if (expression == null)
                {
                    expression = type.Type;
                }
                else
                {
                    // Folds all types left to right into one OR expression: A | B | C.
                    expression = ((Expression)expression | (Expression)type.Type);
                }
            }
            return expression;
        }
    }
}
