using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagementFW.Mapping
{
    /// <summary>
    /// One named set of channel and marker mappings (for example one file format's names), with a
    /// record of what was added, edited and removed since the last save, which MappingManager.Save
    /// writes through its provider and then clears.
    /// </summary>
    public class MappingCategory : IMappingCategory
    {
        private readonly List<MappingItem> _mappings = new List<MappingItem>();

        public MappingCategory(string id)
        {
            ID = id;
        }

        public string ID { get; }

        public MappingItem[] Mappings => _mappings.ToArray();

        public List<MappingItem> ToAdd { get; } = new List<MappingItem>();

        public List<MappingItem> ToEdit { get; } = new List<MappingItem>();

        public List<MappingItem> ToRemove { get; } = new List<MappingItem>();

        public MappingItem AddMarkerMapping(string sourceType, string newLabel, string newType)
        {
            return AddMarkerMapping(sourceType, newLabel, newType, string.Empty);
        }

        public MappingItem AddMarkerMapping(string sourceType, string newLabel, string newType, string location)
        {
            var mapping = new MappingItem(sourceType, newLabel, newType, location, MappingType.Marker);
            AddMapping(mapping);
            return mapping;
        }

        public MappingItem AddSignalMapping(string sourceType, string newLabel, string newType)
        {
            return AddSignalMapping(sourceType, newLabel, newType, string.Empty);
        }

        public MappingItem AddSignalMapping(string sourceType, string newLabel, string newType, string unit)
        {
            var mapping = new MappingItem(sourceType, newLabel, newType, string.Empty, MappingType.Signal, unit);
            AddMapping(mapping);
            return mapping;
        }

        /// <summary>
        /// The mapping joins this category (its Category becomes this ID, which is how the
        /// provider stores it) and counts as added.
        /// </summary>
        public void AddMapping(MappingItem mapping)
        {
            mapping.Category = ID;
            _mappings.Add(mapping);
            ToAdd.Add(mapping);
        }

        /// <summary>
        /// A mapping added since the last save is written as added anyway; others count as edited once.
        /// </summary>
        public void EditMapping(MappingItem mapping)
        {
            if (!ToAdd.Contains(mapping) && !ToEdit.Contains(mapping))
            {
                ToEdit.Add(mapping);
            }
        }

        public bool RemoveMapping(string sourceType, MappingType mappingType)
        {
            return RemoveMapping(Find(sourceType, mappingType));
        }

        /// <summary>
        /// A mapping added since the last save is just forgotten; a stored one is to be deleted.
        /// </summary>
        public bool RemoveMapping(MappingItem mapping)
        {
            if (mapping == null || !_mappings.Remove(mapping))
            {
                return false;
            }

            if (!ToAdd.Remove(mapping))
            {
                ToEdit.Remove(mapping);
                ToRemove.Add(mapping);
            }
            return true;
        }

        public void RemoveMapping(int index)
        {
            RemoveMapping(_mappings[index]);
        }

        /// <summary>
        /// The mapping of a source name (ignoring case) of the given kind; a user's own mapping
        /// comes before a default one (IsDefault) for the same name. Null when there is none.
        /// </summary>
        public MappingItem Find(string sourceType, MappingType mappingType)
        {
            return _mappings.Where(m => m.MappingType == mappingType && string.Equals(m.SourceType, sourceType, StringComparison.OrdinalIgnoreCase))
                .OrderBy(m => m.IsDefault).FirstOrDefault();
        }

        /// <summary>
        /// The other way: the mapping whose new label (ignoring case) and new type give the alias
        /// and signal type, so the source name can be found again.
        /// </summary>
        public MappingItem FindReverse(string alias, SignalType signalType, MappingType mappingType)
        {
            return _mappings.Where(m => m.MappingType == mappingType && string.Equals(m.Label, alias, StringComparison.OrdinalIgnoreCase)
                    && Equals(SignalType.Parse(m.DestinationType), signalType))
                .OrderBy(m => m.IsDefault).FirstOrDefault();
        }

        public void ClearChangeTracker()
        {
            ToAdd.Clear();
            ToEdit.Clear();
            ToRemove.Clear();
        }
    }
}
