namespace Lorvitor.ComponentModel.Extensions
{
    /// <summary>
    /// Contains extensions methods related to classes that implement IEventGroup interface.
    /// </summary>
    public static class EventGroupExtensions
    {
        /// <summary>
        /// <para>
        /// Make an Lorvitor.ComponentModel.FilterManagement.Expression out of event types of specified group.
        /// </para>
        /// </summary>
        /// <param name="eventGroup">
        /// <para>
        /// Event group object.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Expression out of event types.
        /// </para>
        /// </returns>
        public static Expression ToExpression(this IEventGroup eventGroup)
        {
            // ORs the expressions of all event types. A null group or a group with no types gives
            // null.
            Expression result = null;

            if (eventGroup == null)
                return null;

            foreach (var type in eventGroup.Types)
            {
                // The first type seeds the expression, since OR against null is not used.
                if (result == null)
                {
                    result = type.Type;
                    continue;
                }

                result |= type.Type;
            }

            return result;
        }
    }
}
