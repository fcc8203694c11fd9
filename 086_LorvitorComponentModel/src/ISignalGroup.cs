using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a group of signal types with the same name and/or label.
    /// </summary>
    public interface ISignalGroup : IEnumerable<SignalType>
    {
        /// <summary>
        /// Gets or sets the name over the SignalType's this group represents.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the label over the SignalType's this group represents.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Indicates if this group is a global group.
        /// </summary>
        bool IsGlobal { get; }

        /// <summary>
        /// Checks if the unique name of this group matches the id
        /// </summary>
        /// <param name="id">Name to check for</param>
        /// <returns>True if <paramref name="id"/> matches this group</returns>
        bool Matches(string id);

        /// <summary>
        /// Adds the specified SignalType to this group.
        /// </summary>
        /// <param name="type">SignalType to add.</param>
        void AddType(SignalType type);

        /// <summary>
        /// Inserts the specified SignalType at a specific position in this group.
        /// </summary>
        /// <param name="type">SignalType to insert.</param>
        /// <param name="index">Index at which to insert.</param>
        void InsertType(SignalType type, int index);

        /// <summary>
        /// Removes a specific SignalType from the group.
        /// </summary>
        /// <param name="type">SignalType to remove.</param>
        void RemoveType(SignalType type);

        /// <summary>
        /// Clears all the SignalTypes from the group.
        /// </summary>
        void ClearTypes();

        /// <summary>
        /// Moves the specified SignalType one step up in the sorting order.
        /// </summary>
        /// <param name="type">SignalType to move.</param>
        void MoveTypeUp(SignalType type);

        /// <summary>
        /// Moves the specified SignalType one step down in the sorting order.
        /// </summary>
        /// <param name="type">SignalType to move.</param>        
        void MoveTypeDown(SignalType type);

        /// <summary>
        /// Finds a specific type in the group.
        /// </summary>
        SignalType FindType(string fulltype);

        /// <summary>
        /// Checks if the specified type is a member of this group.
        /// </summary>
        /// <param name="type">The SignalType to check.</param>
        /// <returns>True if the type is a member of this group otherwise false.</returns>
        bool Contains(SignalType type);
    }

    /// <summary>
    /// Collection of signal groups, found by id or by a member type. Find and FindFirstGroup return
    /// null when nothing matches.
    /// </summary>
    public interface ISignalGroups : IEnumerable<ISignalGroup>
    {
        /// <summary>
        /// A signal group to the list of groups.
        /// </summary>
        /// <param name="group">Signal group</param>
        void Add(ISignalGroup group);

        /// <summary>
        /// Adds a signal group to the list of groups.
        /// </summary>
        /// <param name="id">Name of group</param>
        /// <param name="name">Alias of group</param>
        /// <returns>Created ISignalGroup</returns>
        ISignalGroup Add(string id, string name);

        /// <summary>
        /// Adds a signal group to the list of groups.
        /// </summary>
        /// <param name="id">Name of group</param>
        /// <param name="name">Alias of group</param>
        /// <param name="types">Signaltype to add to the group</param>
        ISignalGroup Add(string id, string name, SignalType[] types);

        /// <summary>
        /// Removes a signal group from the specified id.
        /// </summary>
        /// <param name="id">Name of signalgroup to remove</param>
        /// <returns>True if group was removed</returns>
        bool Remove(string id);

        /// <summary>
        /// Removes a signal group
        /// </summary>
        /// <param name="group">The group to remove</param>
        /// <returns>True if group was removed</returns>
        bool Remove(ISignalGroup group);

        /// <summary>
        /// Removes a signal group at the specified index.
        /// </summary>
        /// <param name="index">Index to remove from.</param>
        void Remove(int index);

        /// <summary>
        /// Finds a signal group by name/id match.
        /// </summary>
        /// <param name="id">ID/Name of group to find.</param>
        ISignalGroup Find(string id);

        /// <summary>
        /// Finds the first signal group that contains the isgnaltype specified
        /// </summary>
        /// <param name="type">SignalType to match</param>
        /// <returns>The ISignalGroup that contains the specified ISignalType, if not found null</returns>
        ISignalGroup FindFirstGroup(SignalType type);

        /// <summary>
        /// Clear the signal group from all content, i.e. remove all groups
        /// </summary>
        void Clear();
    }
}
