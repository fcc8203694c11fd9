namespace BraneRix.ComponentModel
{
    using BraneRix.Reflection;
    using System.Collections.Generic;
    using System.Collections;

    /// <summary>
    /// Defines a connection between two types of objects.
    /// This information is reflected by ORM framework
    /// when constructing or serializing an object.
    /// </summary>
    public partial class DbRelations
    {
        /// <summary>
        /// Extracts simple one to many relations
        /// </summary>
        public class Many
        {
            /// <summary>
            /// Yields the stored values whose data type matches, skipping entries that hold a null
            /// value; an empty dictionary yields nothing.
            /// </summary>
            public static IEnumerable<IDbSerializable> EnumerateItems(Dictionary<long, ItemWithId> values, int dataType)
            {
                foreach (var kvp in values)
                    if ((kvp.Value.DataType == dataType) && (kvp.Value.Value != null))
                        yield return kvp.Value.Value;
            }

            /// <summary>
            /// Yields every entry except those whose Id is long.MinValue, which this filter treats
            /// as having no id.
            /// </summary>
            public static IEnumerable<ItemWithId> EnumerateItemWithIds(Dictionary<long, ItemWithId> values)
            {
                foreach (var kvp in values)
                    if (kvp.Value.Id != long.MinValue)
                        yield return kvp.Value;
            }
        }
    }
}
