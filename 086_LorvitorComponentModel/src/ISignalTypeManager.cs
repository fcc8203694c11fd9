/*
 * Keeps the list of signal types and their groups, creating, adding, removing and finding types by
 * full type or by main type, sub type and reference.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Provides information on signal naming and grouping.
    /// </summary>
    public interface ISignalTypeManager
    {
        SignalType[] Types { get; }

        ISignalGroups Groups { get; }

        string[] MainTypes { get; }

        /// <summary>
        /// CreateType and AddType come in the same full-type and three-part overloads.
        /// </summary>
        SignalType CreateType(string fullType);

        SignalType CreateType(string mainType, string subType, string reference);

        SignalType AddType();

        SignalType AddType(string fullType);

        SignalType AddType(string mainType, string subType, string reference);

        void AddType(SignalType type);

        bool RemoveType(string fullType);

        bool RemoveType(SignalType type);

        void RemoveType(int index);

        SignalType FindType(string fullType);

        SignalType[] FindFromMainType(string mainType);

        string[] FindSubTypes(string mainType);

        /// <summary>
        /// Loads types and groups together from the given list and groups.
        /// </summary>
        void Load(List<SignalType> signaltypes, ISignalGroups signalGroup);
    }
}
