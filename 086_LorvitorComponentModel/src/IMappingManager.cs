namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Manages list of recording-style mappings. 
    /// Mappings makes it possible to modify signal and marker identifiers when exporting recordings 
    /// except for file format that are categorized as proprietary.
    /// </summary>
    public interface IMappingManager
    {
        /// <summary>
        /// All mapping categories.
        /// </summary>
        IMappingCategory[] Categories { get; }

        /// <summary>
        /// Creates a category with the given ID and adds it.
        /// </summary>
        IMappingCategory AddCategory(string id);
        void AddCategory(IMappingCategory category);

        /// <summary>
        /// Removes a category by ID; returns false if it was not found.
        /// </summary>
        bool RemoveCategory(string id);
        bool RemoveCategory(IMappingCategory category);
        void RemoveCategory(int index);

        /// <summary>
        /// Finds a category by ID.
        /// </summary>
        IMappingCategory FindCategory(string id);

        void Clear();
        void Save();

        /// <summary>
        /// Deletes a single mapping from storage.
        /// </summary>
        void Delete(MappingItem mapping);

        void Load();
    }
}
