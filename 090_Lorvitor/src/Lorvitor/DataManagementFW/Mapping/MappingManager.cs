/*
 * Keeps an in-memory list of mapping categories read from a mappings provider and writes changes
 * back to that provider. Load rebuilds the list by grouping provider items by their category id,
 * then sets up a shared signal marker mapper that uses this manager. Edits collect in each
 * category's change lists and in a queue of removed categories. Save turns adds and edits into
 * provider saves and removals into deletes, then empties those lists. The provider sits in a
 * static field, so the most recently built manager's provider serves every instance.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.DataManagementFW.EventTypes;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Mapping;
using BraneRix.DataEngine.Resources;
using BraneRix.DataEngine.SignalTyping;

namespace Lorvitor.DataManagementFW.Mapping
{
    public class MappingManager : IMappingManager
    {
        private readonly List<IMappingCategory> _categories;
        /// <summary>
        /// Static, so the constructor replaces the provider for every existing manager as well.
        /// </summary>
        private static IMappingsProvider mappingProvider;
        /// <summary>
        /// Removed categories wait here until Save deletes all of their mappings from the provider.
        /// </summary>
        private readonly List<IMappingCategory> _categoriesToDelete = new List<IMappingCategory>();

        public MappingManager( IMappingsProvider settingsProvider )
        {
            mappingProvider = settingsProvider;
            _categories = new List<IMappingCategory>();
        }

        public IMappingCategory[] Categories
        {
            get
            {
                // Returns a copy, so callers and Save's loop do not see later changes to the list.
                var result = new IMappingCategory[_categories.Count];
                _categories.CopyTo( result );
                return result;
            }
        }

        /// <summary>
        /// Returns the existing category if the id is already present, otherwise creates and adds
        /// one, so repeated calls with one id give the same object.
        /// </summary>
        public IMappingCategory AddCategory( string id )
        {
            var oldCat = FindCategory( id );
            if (oldCat == null)
            {
                oldCat = new MappingCategory( id );
                _categories.Add( oldCat );
            }
            return oldCat;
        }

        /// <summary>
        /// Unlike the string overload, a duplicate id throws an ArgumentException rather than
        /// returning the existing category.
        /// </summary>
        public void AddCategory( IMappingCategory category )
        {
            if (FindCategory( category.ID ) == null)
                _categories.Add( category );
            else
                throw new ArgumentException( Exceptions.AliasingCategoryAlreadyExists );
        }

        public bool RemoveCategory( string id )
        {
            return RemoveCategory( FindCategory( id ) );
        }

        public bool RemoveCategory( IMappingCategory category )
        {
            if (category == null)
                return false;
            // The category is queued before removal is attempted, so it is queued even when Remove
            // returns false.
            _categoriesToDelete.Add( category );
            return _categories.Remove( category );
        }

        public void RemoveCategory( int index )
        {
            // An index outside the list makes the indexer throw before anything is queued.
            _categoriesToDelete.Add( _categories[index] );
            _categories.RemoveAt( index );
        }

        public IMappingCategory FindCategory( string id )
        {
            return _categories.Find( category => category.ID == id );
        }

        public void Save()
        {
            var categories = Categories;
            foreach (var category in categories)
            {
                foreach (var cm in category.ToAdd)
                {
                    // Added and edited mappings both go through SaveMapping.
                    Save( category.ID, cm );
                }
                foreach (var cm in category.ToEdit)
                {
                    Save( category.ID, cm );
                }
                foreach (var cm in category.ToRemove)
                {
                    Delete( cm );
                }
                category.ClearChangeTracker();
            }
            // Runs after the per-category pass, so removed categories lose every mapping they
            // still hold.
            foreach (var category in _categoriesToDelete)
            {
                foreach (var mapping in category.Mappings)
                {
                    Delete(mapping);
                }
            }
            _categoriesToDelete.Clear();
        }

        public void Save( string category, MappingItem mapping )
        {
            mappingProvider.SaveMapping( mapping );
        }

        public void Delete( MappingItem mapping )
        {
            mappingProvider.DeleteMapping( mapping );
        }

        public void Load()
        {
            _categories.Clear();

            foreach (var item in mappingProvider.GetMappings())
            {
                // A category is created the first time its id appears among the provider's items.
                var category = FindCategory( item.Category ) ?? AddCategory( item.Category );
                category.AddMapping( new MappingItem( item.Id, item.SourceType, item.Label, item.DestinationType, item.Location, item.MappingType, item.Unit )
                {
                    IsDefault = item.IsDefault
                } );
            }

            var eventManager = new EventManager();
            eventManager.Load();

            var typeManager =
                new SignalTypeManager(
                    SignalTypeDataManager.LoadSignalTypes(null),
                    SignalTypeDataManager.LoadSignalGroups(null));

            SignalMarkerMapper.InitializeStaticInstance( this, eventManager, typeManager );
            // Clears the change tracking left over from the rebuild, so the next Save begins from
            // the loaded state.
            ClearAllChanges();
        }

        private void ClearAllChanges()
        {
            foreach (var category in _categories)
            {
                category.ClearChangeTracker();
            }
            _categoriesToDelete.Clear();
        }

        public void Clear()
        {
            // Leaves the deletion queue untouched, so a later Save still deletes the mappings of
            // categories removed earlier.
            _categories.Clear();
        }
    }
}
