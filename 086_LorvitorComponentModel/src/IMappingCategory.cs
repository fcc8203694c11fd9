namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a set of mappings in a category
    /// </summary>
    public interface IMappingCategory
    {
        /// <summary>
        /// Unique identifier of the category of mapping items.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets the mappings contained in this category
        /// </summary>
        MappingItem[] Mappings { get; }

        /// <summary>
        /// Adds a new item to be mapped to be a marker
        /// </summary>
        /// <param name="sourceType">The thing to be mapped, for instance the Comments variable in BiOM</param>
        /// <param name="newLabel">temporarily visible label to be used for the marker</param>
        /// <param name="newType">temporarily used type to be used for the marker</param>
        MappingItem AddMarkerMapping(string sourceType, string newLabel, string newType);

        /// <summary>
        /// Adds a new item to be mapping to be a marker at a p-channel
        /// </summary>
        /// <param name="sourceType">The thing to be mapped, for instance the Comments variable in BiOM</param>
        /// <param name="newLabel">temporarily visible label to be used for the marker</param>
        /// <param name="newType">temporarily used type to be used for the marker</param>
        /// <param name="location">if the mapping is for marker, this can define where the mapping should be valid (at which channel)</param>
        MappingItem AddMarkerMapping(string sourceType, string newLabel, string newType, string location);

        /// <summary>
        /// Adds a new item to be mapping to be a signal
        /// </summary>
        /// <param name="sourceType">The thing to be mapped, for instance the signal name in BiOM</param>
        /// <param name="newLabel">temporarily visible label to be used for the signal</param>
        /// <param name="newType">temporarily used type to be used for the signal (for instance Flow, not Thermistor)</param>
        MappingItem AddSignalMapping(string sourceType, string newLabel, string newType);

        /// <summary>
        /// Adds a new item to be mapping to be a signal
        /// </summary>
        /// <param name="sourceType">The thing to be mapped, for instance the signal name in BiOM</param>
        /// <param name="newLabel">temporarily visible label to be used for the signal</param>
        /// <param name="newType">temporarily used type to be used for the signal (for instance Flow, not Thermistor)</param>
        /// <param name="unit">(optional) new unit that overrides the original unit of this signal</param>
        MappingItem AddSignalMapping(string sourceType, string newLabel, string newType, string unit);

        /// <summary>
        /// Adds a mapping and records it in ToAdd.
        /// </summary>
        void AddMapping(MappingItem mapping);

        /// <summary>
        /// Updates a mapping and records it in ToEdit.
        /// </summary>
        void EditMapping(MappingItem mapping);

        /// <summary>
        /// Removes a mapping by source and kind; returns false if none matched.
        /// </summary>
        bool RemoveMapping(string sourceType, MappingType mappingType);

        bool RemoveMapping(MappingItem mapping);

        /// <summary>
        /// Removes the mapping at index in Mappings.
        /// </summary>
        void RemoveMapping(int index);

        /// <summary>
        /// Finds a mapping from its source name and kind.
        /// </summary>
        MappingItem Find(string sourceType, MappingType mappingType);

        /// <summary>
        /// Finds a mapping from its target alias and signal type, the reverse of Find.
        /// </summary>
        MappingItem FindReverse(string alias, SignalType signalType, MappingType mappingType);

        /// <summary>
        /// Mappings added since the last ClearChangeTracker.
        /// </summary>
        System.Collections.Generic.List<MappingItem> ToAdd { get; }

        System.Collections.Generic.List<MappingItem> ToEdit { get; }

        /// <summary>
        /// Mappings removed since the last ClearChangeTracker.
        /// </summary>
        System.Collections.Generic.List<MappingItem> ToRemove { get; }

        /// <summary>
        /// Empties ToAdd, ToEdit and ToRemove once changes are saved.
        /// </summary>
        void ClearChangeTracker();

    }
}
