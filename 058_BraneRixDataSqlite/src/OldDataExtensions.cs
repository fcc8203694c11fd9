using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Data.Sqlite
{
    /// <summary>
    /// The old-API IData members that OverridableData calls on its two stores, over the newer
    /// Lorvitor.ComponentModel.IData that the stores implement.
    /// </summary>
    internal static class OldDataExtensions
    {
        internal static T[] AllItems<T>(this IData data) where T : IDbSerializable
        {
            return data.All<T>().ConvertTo<T>();
        }

        internal static T[] NonMatchingItems<T>(this IData data, IEnumerable<T> items) where T : IDbSerializable
        {
            return data.NonMatching(items).ConvertTo<T>();
        }

        internal static T[] ConvertTo<T>(this IData data, IEnumerable<Record> records) where T : IDbSerializable
        {
            return records.ConvertTo<T>();
        }

        /// <summary>
        /// Closes every open connection of the store: all threads' connections of an AdoData.
        /// </summary>
        internal static void CloseAll(this IData data)
        {
            (data as AdoData)?.CloseConnectionsAndCommands();
            (data as OverridableData)?.CloseAll();
        }

        /// <summary>
        /// The newer stores keep no separate "active" connection to close, so Close closes them all.
        /// </summary>
        internal static void Close(this IData data)
        {
            CloseAll(data);
        }
    }
}
