using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagementFW.Mapping
{
    /// <summary>
    /// A set of helper methods for mapping manager functionality.
    /// </summary>
    public static class MappingsExt
    {
        /// <summary>
        /// Returns the first IMappingCategory found with the given id value
        /// </summary>
        public static IMappingCategory Find( this List<IMappingCategory> categories, string id )
        {
            // Ids are compared with ==, which is case-sensitive and ordinal. The first match wins,
            // and null is returned when nothing matches.
            return categories.Find( category => category.ID == id );
        }

        /// <summary>
        /// Adds a new category to the list unless one with the given id already exists.
        /// </summary>
        public static IMappingCategory AddCategory( this List<IMappingCategory> categories, string id )
        {
            // Calls the Find extension above, not List.Find, because a string is passed.
            var oldCat = categories.Find( id );
            if (oldCat == null)
            {
                oldCat = new MappingCategory( id );
                categories.Add( oldCat );
            }
            return oldCat;
        }        
    }
}
