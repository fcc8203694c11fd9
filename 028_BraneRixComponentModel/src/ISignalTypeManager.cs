namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Holds the extra signal types and the groups. A full type is made up of a main type, a sub
    /// type and a reference.
    /// </summary>
    public interface ISignalTypeManager
    {
        /// <summary>
        /// Return all additional signal _types.
        /// </summary>
        SignalType[] Types { get; }

        /// <summary>
        /// Returns the signal group collection
        /// </summary>
        ISignalGroups Groups { get; }

        /// <summary>
        /// Gets all predefinded main _types.
        /// </summary>
        string[] MainTypes { get; }

        

        //create type
        SignalType CreateType(string fullType);
        /// <summary>
        /// Builds a type without registering it; the AddType overloads register one.
        /// </summary>
        SignalType CreateType(string mainType, string subType, string reference);
        
        
        //add type
        SignalType AddType();
        /// <summary>
        /// The overload with no arguments adds a blank type.
        /// </summary>
        SignalType AddType(string fullType);
        SignalType AddType(string mainType, string subType, string reference);
        void AddType(SignalType type);
        

        //remove type
        bool RemoveType(string fullType);
        /// <summary>
        /// Removal comes in three forms: by full type string, by object, or by index.
        /// </summary>
        bool RemoveType(SignalType type);
        void RemoveType(int index);

        //find type
        SignalType FindType(string fullType);

        /// <summary>
        /// Returns every registered type that has the given main type.
        /// </summary>
        SignalType[] FindFromMainType(string mainType);

        /// <summary>
        /// Lists the sub types used under the given main type.
        /// </summary>
        string[] FindSubTypes(string mainType);

        /// <summary>
        /// Types and groups are saved to a local and a global store; SaveComplete is raised once
        /// saving is done.
        /// </summary>
        void Save(IData localData, IData globalData);
        void Load(IData localData, IData globalData);

        /// <summary>
        /// Raised after Save, so that dependants can reload.
        /// </summary>
        event System.EventHandler SaveComplete;

        /// <summary>
        /// Removes every registered type.
        /// </summary>
        void Clear();
    }
}
