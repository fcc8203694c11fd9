using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SignalTyping
{
    /// <summary>
    /// Class SignalTypeManager.
    /// </summary>
    /// <seealso cref="Lorvitor.ComponentModel.ISignalTypeManager" />
    public class SignalTypeManager : ISignalTypeManager
    {
        #region Fields
        /// <summary>
        /// The signal types
        /// </summary>
        private readonly List<SignalType> _signalTypes = new List<SignalType>();
        #endregion

        #region Public Interfaces

        /// <summary>
        /// Gets the signal groups.
        /// </summary>
        public ISignalGroups Groups { get; } = new SignalGroups();

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalTypeManager" /> class.
        /// </summary>
        /// <param name="signalTypes">The signal types.</param>
        /// <param name="signalGroups">The signal groups. Must not be null.</param>
        public SignalTypeManager(List<SignalType> signalTypes, ISignalGroups signalGroups)
        {
            // Types go through AddType, so duplicates by full type (case-insensitive) are dropped
            // and the list ends up sorted.
            signalTypes.ForEach(AddType);
            // The passed groups object replaces the default one and is kept by reference, not
            // copied; a null here leaves Groups null and Load would then fail.
            Groups = signalGroups;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalTypeManager"/> class.
        /// </summary>
        public SignalTypeManager()
        {
        }

        /// <summary>
        /// Loads the signal types and signal groups.
        /// </summary>
        /// <param name="signaltypes">The signaltypes.</param>
        /// <param name="signalGroups">The signal groups. Must not be null.</param>
        public void Load(List<SignalType> signaltypes, ISignalGroups signalGroups)
        {
            // Load replaces everything: old types and groups are dropped before the new ones are
            // added.
            _signalTypes.Clear();
            signaltypes.ForEach(AddType);
            // The existing Groups instance is refilled rather than swapped, so holders of a
            // reference to Groups see the new content.
            Groups.Clear();
            foreach (ISignalGroup group in signalGroups)
            {
                Groups.Add(group);
            }
        }

        /// <summary>
        /// Gets the signal types.
        /// </summary>
        /// <value>The types.</value>
        public SignalType[] Types => _signalTypes.ToArray();

        /// <summary>
        /// Gets the signal main types.
        /// </summary>
        /// <value>The types.</value>
        public string[] MainTypes
        {
            get
            {
                List<string> mainTypes = new List<string>();
                // Keeps first-seen order over the sorted type list, so each main type appears
                // once. The lambda reads mainTypes while it grows, which is what filters repeats.
                foreach (SignalType type in _signalTypes.Where(type => !mainTypes.Contains(type.MainType)))
                {
                    mainTypes.Add(type.MainType);
                }
                return mainTypes.ToArray();
            }
        }

        /// <summary>
        /// Creates the type.
        /// </summary>
        /// <param name="fullType">Type of the full.</param>
        /// <returns>SignalType.</returns>
        public SignalType CreateType(string fullType)
        {
            return SignalType.Parse(fullType);
        }

        /// <summary>
        /// Creates a SignalType from three strings: MainType, SubType and Reference
        /// </summary>
        /// <param name="mainType"></param>
        /// <param name="subType"></param>
        /// <param name="reference"></param>
        /// <returns></returns>
        public SignalType CreateType(string mainType, string subType, string reference)
        {
            return SignalType.Parse(mainType, subType, reference);
        }

        /// <summary>
        /// Will add a new type with all properties set to empty.
        /// </summary>
        /// <returns>SignalType.</returns>
        public SignalType AddType()
        {
            // If an empty type is already present, that existing instance is returned and nothing
            // is added.
            return InternalAddType(SignalType.Empty);
        }

        /// <summary>
        /// Will add a new type given a full type string.
        /// </summary>
        /// <param name="fullType">Type of the full.</param>
        /// <returns>SignalType.</returns>
        public SignalType AddType(string fullType)
        {
            return InternalAddType(SignalType.Parse(fullType));
        }

        /// <summary>
        /// Will add a new type from three strings: MainType, SubType and Reference.
        /// </summary>
        /// <param name="mainType">Type of the main.</param>
        /// <param name="subType">Type of the sub.</param>
        /// <param name="refrence">The refrence.</param>
        /// <returns>SignalType.</returns>
        public SignalType AddType(string mainType, string subType, string refrence)
        {
            return InternalAddType(SignalType.Parse(mainType, subType, refrence));
        }

        /// <summary>
        /// Will add a new type.
        /// </summary>
        /// <param name="type">The type.</param>
        public void AddType(SignalType type)
        {
            InternalAddType(type);
        }

        /// <summary>
        /// Will remove a type given its full type string.
        /// </summary>
        /// <param name="fullType">Type of the full.</param>
        /// <returns>true if type was removed, otherwise false.</returns>
        public bool RemoveType(string fullType)
        {
            // A null from FindType makes Remove return false unless the list holds a null entry.
            SignalType type = FindType(fullType);
            return _signalTypes.Remove(type);
        }

        /// <summary>
        /// Removes a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>true if type was removed, otherwise false.</returns>
        public bool RemoveType(SignalType type)
        {
            return _signalTypes.Remove(type);
        }

        /// <summary>
        /// Removes a type with the specific index.
        /// </summary>
        /// <param name="index">Index of the fil in the Types array.</param>
        public void RemoveType(int index)
        {
            // The index refers to the sorted order that Types returns; an out-of-range index
            // throws.
            _signalTypes.RemoveAt(index);
        }

        /// <summary>
        /// Will search for a typeinfo given a full type.
        /// </summary>
        /// <param name="fullType">Type of the full.</param>
        /// <returns>SignalType.</returns>
        public SignalType FindType(string fullType)
        {
            // Matching uses the current culture and ignores case, so the result can depend on the
            // thread culture. Returns null when nothing matches.
            return _signalTypes.Find(type => String.Compare(fullType, type.FullType, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Finds all types given a main type.
        /// </summary>
        /// <param name="maintype">The maintype.</param>
        /// <returns>SignalType[].</returns>
        public SignalType[] FindFromMainType(string maintype)
        {
            return _signalTypes.Where(type => String.Compare(maintype, type.MainType, StringComparison.CurrentCultureIgnoreCase) == 0).ToArray();
        }

        /// <summary>
        /// Will search for all the sub types of a main type.
        /// </summary>
        /// <param name="mainType">The main type.</param>
        /// <returns>System.String[].</returns>
        public string[] FindSubTypes(string mainType)
        {
            SignalType[] types = FindFromMainType(mainType);
            // Sub types are not de-duplicated; two types sharing a sub type with different
            // references give repeated entries.
            return types.Select(t => t.SubType).ToArray();
        }

        #endregion

        #region Internal Interfaces

        /// <summary>
        /// Interns the add type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>SignalType.</returns>
        private SignalType InternalAddType(SignalType type)
        {
            // Adding is idempotent by full type: an existing equal entry wins, and the caller gets
            // that instance instead of the argument.
            SignalType t = FindType(type.FullType);
            if (t != null)
                return t;

            _signalTypes.Add(type);
            // The whole list is re-sorted on every add, which keeps Types, MainTypes and
            // index-based removal in SignalType order.
            _signalTypes.Sort(SignalTypeCompare);
            return type;
        }

        /// <summary>
        /// Signals the type compare.
        /// </summary>
        /// <param name="a">a.</param>
        /// <param name="b">The b.</param>
        /// <returns>System.Int32.</returns>
        private static int SignalTypeCompare(SignalType a, SignalType b)
        {
            return a.CompareTo(b);
        }
        #endregion
    }
}
