namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for the Event Manager
    /// </summary>
    public interface IEventManager
    {
        /// <summary>
        /// Event classes, types and groups depend on each other and are loaded as one unit.
        /// </summary>
        IEventClasses Classes { get; }
        IEventTypes Types { get; }
        IEventGroups Groups { get; }

        void Load(IData localData,
                  IData globalData);
    }
}
