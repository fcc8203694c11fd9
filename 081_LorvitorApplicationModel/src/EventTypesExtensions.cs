using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Lookup is done by the class name, so two classes with the same name find the same types.
    /// </summary>
    static public class EventTypesExtensions
    {
        /// <summary>
        /// Finds the event types using the given event class.
        /// </summary>
        /// <param name="types">The IEventTypes to search.</param>
        /// <param name="eventClass">The IEventClass to search for.</param>
        /// <returns>The list of IEventTypes matching the given class.</returns>
        static public IEventType[] Find(this IEventTypes types, IEventClass eventClass)
        {
            // Matching is done by the class Name, not by the object's identity.
            return types.Find(eventClass.Name);
        }
    }
}
