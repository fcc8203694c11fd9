namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a manager of event classes used by the application: 
    /// event groups -> classes -> types -> properties
    /// </summary>
    public interface IEventManager
    {
        /// <summary>
        /// Full set of event classes
        /// </summary>
        IEventClasses Classes { get; }

        /// <summary>
        /// Full set of event types
        /// </summary>
        IEventTypes Types { get; }

        /// <summary>
        /// Event groups used by the application
        /// </summary>
        IEventGroups Groups { get; }

        /// <summary>
        /// Load the event data from storage
        /// </summary>
        void Load();
    }
}
