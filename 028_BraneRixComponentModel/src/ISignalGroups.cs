using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A collecton of signal groups.
    /// </summary>
    public interface ISignalGroups : IEnumerable<ISignalGroup>
    {
        /// <summary>
        /// Adds the signal group.
        /// </summary>
        /// <param name="group"></param>
        void Add(ISignalGroup group);

        /// <summary>
        /// Adds the intialised signal group.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        ISignalGroup Add(string id, string name);

        /// <summary>
        /// Adds the named signal group, with specified signal types.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="types">The signal types.</param>
        /// <returns></returns>
        ISignalGroup Add(string id, string name, SignalType[] types);

        /// <summary>
        /// Removes the named signal group.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        bool Remove(string id);

        /// <summary>
        /// Removes the signal group.
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        bool Remove(ISignalGroup group);

        /// <summary>
        /// Removes the signal group at the specified index.
        /// </summary>
        /// <param name="index"></param>
        void Remove(int index);

        /// <summary>
        /// Finds the named signal group.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        ISignalGroup Find(string id);

        /// <summary>
        /// Finds the signal group that contains the type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        ISignalGroup FindFirstGroup(SignalType type);

        /// <summary>
        /// Clears all references to signal groups from this signal group collection.
        /// </summary>
        void Clear();
    }
}
