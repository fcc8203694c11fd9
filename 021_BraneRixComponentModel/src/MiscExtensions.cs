/*
 * Turns an array of event types into a marker-type expression by collecting each element's Type
 * and passing the array to the MarkerType ToExpression overload.
 */
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public static class MiscExtensions
    {
        public static Expression ToExpression(this IEventType[] infos)
        {
            List<MarkerType> items = new List<MarkerType>();
            foreach (IEventType info in infos)
                items.Add(info.Type);
            return items.ToArray().ToExpression();
        }
    }
}
