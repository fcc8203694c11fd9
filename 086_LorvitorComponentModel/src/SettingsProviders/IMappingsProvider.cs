/*
 * Declares listing, saving and deleting mapping items, where deletion accepts either an integer id
 * or the item.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface IMappingsProvider
    {
        IEnumerable<MappingItem> GetMappings();
        void SaveMapping(MappingItem mapping);
        void DeleteMapping(int id);
        void DeleteMapping(MappingItem mapping);
    }
}
