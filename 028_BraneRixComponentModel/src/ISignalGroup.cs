using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// An interface for a signal group object
    /// </summary>
    public interface ISignalGroup : IEnumerable<SignalType>
    {
        /// <summary>
        /// Gets and sets the name of this signal group.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets and sets the text label used in the subject info page of the signal group.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Gets or sets a boolean indicating this group is a global group or not.
        /// </summary>
        bool IsGlobal { get; }

        /// <summary>
        /// Tests if the ID of this group matches the input parameter.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        bool Matches(string id);

        /// <summary>
        /// Adds the signal type to this group.
        /// </summary>
        /// <param name="type"></param>
        void AddType(SignalType type);

        /// <summary>
        /// Inserts the signal type at the assigned location within the group.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="index"></param>
        void InsertType(SignalType type, int index);

        /// <summary>
        /// Removes the type from this group.
        /// </summary>
        /// <param name="type"></param>
        void RemoveType(SignalType type);

        /// <summary>
        /// Removes all types from this group.
        /// </summary>
        void ClearTypes();

        /// <summary>
        /// Moves the type in the group one position up.
        /// </summary>
        /// <param name="type"></param>
        void MoveTypeUp(SignalType type);

        /// <summary>
        /// Moves the type in the group one position down.
        /// </summary>
        /// <param name="type"></param>
        void MoveTypeDown(SignalType type);

        /// <summary>
        /// Tries to the find a signal type that corresponds to the passed signal type name.
        /// </summary>
        /// <param name="fulltype"></param>
        /// <returns></returns>
        SignalType FindType(string fulltype);

        /// <summary>
        /// Checks if the group contains the signal type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        bool Contains(SignalType type);
    }
}
