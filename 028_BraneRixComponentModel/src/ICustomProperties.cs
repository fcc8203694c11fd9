#region References

using System;

#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A keyed set of typed values; indexing an ID that is not present should be guarded with
    /// ValueExists first.
    /// </summary>
    public interface ICustomProperties
    {
        /// <summary>
        /// Returns the value with identified by the given propertyID.
        /// </summary>
        /// <param name="propertyID"></param>
        /// <returns></returns>
        Object this[string propertyID] { get; }

        /// <summary>
        /// Returns an array of all the property IDs.
        /// </summary>
        string[] PropertyIDs { get; }

        /// <summary>
        /// Adds a property.
        /// </summary>
        /// <param name="propertyID"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        void Add(string propertyID, FieldType type, Object value);

        /// <summary>
        /// Removes the property identified by the given name.
        /// </summary>
        /// <param name="name"></param>
        void Remove(string name);

        /// <summary>
        /// returns true if a value exists.
        /// </summary>
        /// <param name="propertyID"></param>
        /// <returns></returns>
        bool ValueExists(string propertyID);
    }
}
