/*
 * Keeps a list of alias categories with unique IDs and moves their aliases to and from data stores
 * as flat Info rows. Load clears everything, then adds rows from the optional global store first,
 * marking them as defaults, and then rows from the local store into the same categories. Because
 * an AliasingCategory ignores an alias whose source type and alias type it already holds, a global
 * entry wins over a local entry with the same key. Save writes only non-default aliases, so global
 * entries never end up in the local store. Each Load may also bind the shared static Mapper to
 * this manager.
 */
namespace BraneRix.DataEngine.Aliasing
{
    using BraneRix.ComponentModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    public class AliasingManager : IAliasingManager
    {
        /// <summary>
        /// Categories keep insertion order, and their IDs stay unique because both AddCategory
        /// overloads call Find first.
        /// </summary>
        private readonly List<IAliasingCategory> _categories;
        private readonly ILogger _logger;

        /// <summary>
        /// Shared by every manager instance. It starts with a null manager, so IsInitialized is
        /// false and every Map call returns its input unchanged until some manager's Load replaces
        /// it.
        /// </summary>
        public static AliasingMapper Mapper = new AliasingMapper(null);

        public AliasingManager()
        {
            _categories = new List<IAliasingCategory>();
        }

        public AliasingManager(ILogger logger)
            : this()
        {
            _logger = logger;
        }

        #region IAliasingManager Members

        /// <summary>
        /// Returns a copy of the list, so adding to or removing from the array leaves the manager
        /// unchanged, but the category objects in it are the live ones.
        /// </summary>
        public IAliasingCategory[] Categories
        {
            get
            {
                IAliasingCategory[] ret = new IAliasingCategory[_categories.Count];
                _categories.CopyTo(ret);
                return ret;
            }
        }

        /// <summary>
        /// Acts as get-or-create: calling it twice with the same ID returns the same category
        /// object.
        /// </summary>
        public IAliasingCategory AddCategory(string id)
        {
            IAliasingCategory category = Find(id);

            if( category == null )
            {
                category = new AliasingCategory(id);
                _categories.Add(category);
            }

            return category;
        }

        /// <summary>
        /// Unlike the string overload, a duplicate ID is an error here and raises ArgumentException
        /// rather than returning the existing category.
        /// </summary>
        public void AddCategory(IAliasingCategory category)
        {
            if( Find(category.ID) == null )
            {
                _categories.Add(category);
            }
            else
            {
                throw new ArgumentException(ResourceStrings.LocalizedString02());
            }
        }

        /// <summary>
        /// Find returns null for an unknown ID, and the overload below returns false for null, so
        /// an unknown ID gives false instead of throwing.
        /// </summary>
        public bool RemoveCategory(string id)
        {
            return RemoveCategory(Find(id));
        }

        public bool RemoveCategory(IAliasingCategory category)
        {
            return category != null && _categories.Remove(category);
        }

        public void RemoveCategory(int index)
        {
            _categories.RemoveAt(index);
        }

        /// <summary>
        /// Uses string equality, so the match is case-sensitive and ordinal.
        /// </summary>
        public IAliasingCategory Find(string id)
        {
            return _categories.Find(b => b.ID == id);
        }

        /// <summary>
        /// Logging is optional; without a logger nothing is recorded.
        /// </summary>
        private void LogError(Exception ex)
        {
            if (_logger != null)
            {
                _logger.Error(ex.Message, "Exception", ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// Writes all non-global aliases to the data.
        /// </summary>
        /// <param name="localData">The data to write to.</param>
        public void Save(IData localData, IData globalData)
        {
            // With no local store nothing is written and the existing rows are kept; globalData is
            // not read here.
            if( localData == null ) return;

            List<Info> infos = new List<Info>();
            foreach( IAliasingCategory category in _categories )
            {
                // IsDefault is set by Load on aliases from the global store, so this keeps them
                // out of the local rows. The alias type is stored as its enum name so that Load
                // can parse it back.
                infos.AddRange(category.Aliases.Where(a=>!a.IsDefault).Select(
                    b => new Info
                        {
                            AliasType = b.AliasType.ToString(),
                            Category = category.ID,
                            Label = b.MarkerLabel,
                            Location = b.Location,
                            SourceType = b.SourceType,
                            Type = b.MarkerType
                        }));
            }

            // Deleting before writing replaces the whole table, so a category left with no
            // non-default aliases disappears from the store.
            localData.DeleteAll<Info>();
            localData.Write(infos);
        }

        /// <summary>
        /// Clears out all categories and aliases and creates a new set from the data contained in the given data.
        /// </summary>
        /// <param name="localData"></param>
        /// <param name="globalData"></param>
        public void Load(IData localData, IData globalData)
        {
            // Clearing happens before the null check, so Load with no local store leaves the
            // manager empty.
            _categories.Clear();
            if( localData == null ) return;

            if (globalData != null)
            {
                // Load from the database
                var globalSelections = globalData.All<Info>().ConvertTo<Info>();
                foreach (var b in globalSelections)
                {
                    // The first row that names a category creates it, and later rows reuse it.
                    IAliasingCategory category = Find(b.Category) ?? AddCategory(b.Category);
                    // Enum.Parse throws on alias type text that matches no AliasTypes name, which
                    // ends Load with the categories only partly filled.
                    var alias = new Alias(b.SourceType, b.Label, b.Type, b.Location, (AliasTypes)System.Enum.Parse(typeof(AliasTypes), b.AliasType));
                    // Marks the alias as coming from the global store so Save skips it.
                    alias.IsDefault = true;

                    // Dropped by the category if it already holds an alias with the same source
                    // type and alias type.
                    category.AddAlias(alias);
                }
            }

            var tags = localData.All<Info>().ConvertTo<Info>();

            foreach ( var b in tags )
            {
                IAliasingCategory category = Find(b.Category) ?? AddCategory(b.Category);
                // Local rows come after global ones, so a local alias with the same key as a
                // global one is ignored, and for repeated local rows only the first is kept.
                category.AddAlias(new Alias(b.SourceType, b.Label, b.Type, b.Location, (AliasTypes)System.Enum.Parse(typeof(AliasTypes), b.AliasType)));
            }

            // The Mapper is replaced only when it has no manager. The first manager to load stays
            // bound, and later managers' loads do not rebind it.
            LoadMapper(this);
        }

        private static void LoadMapper(AliasingManager manager)
        {
            if (Mapper == null || !Mapper.IsInitialized)
            {
                Mapper = new AliasingMapper(manager);
            }
        }

        public void Clear()
        {
            _categories.Clear();
        }

        /// <summary>
        /// One row per alias, holding the category ID and the alias fields as plain strings.
        /// </summary>
        public class Info : IDbSerializable
        {
            public Info()
            {
                
            }

            private string _category;
            public string Category { get { return _category; } set { _category = value; } }

            private string _sourceType;
            public string SourceType { get { return _sourceType; } set { _sourceType = value; } }

            private string _label;
            public string Label { get { return _label; } set { _label = value; } }

            private string _type;
            public string Type { get { return _type; } set { _type = value; } }

            private string _location;
            public string Location { get { return _location; } set { _location = value; } }

            private string _aliasType;
            public string AliasType { get { return _aliasType; } set { _aliasType = value; } }

            DbSchema IDbSerializable.GetSchema()
            {
                DbSchema imports = new DbSchema("Aliasing", "Mapping");
                imports.AddField("Category", FieldType.String, true);
                imports.AddField("SourceType", FieldType.String, true);
                imports.AddField("Label", FieldType.String);
                imports.AddField("Type", FieldType.String);
                imports.AddField("Location", FieldType.String);
                imports.AddField("AliasType", FieldType.String);
                return imports;
            }

            void IDbSerializable.WriteTo(Record record)
            {
                record["Category"] = _category;
                record["SourceType"] = _sourceType;
                record["Label"] = _label;
                record["Type"] = _type;
                record["Location"] = _location;
                record["AliasType"] = _aliasType;
            }

            /// <summary>
            /// A column value that is not a string reads as null through the as casts.
            /// </summary>
            void IDbSerializable.ReadFrom(Record record)
            {
                _category = record["Category"] as string;
                _sourceType = record["SourceType"] as string;
                _label = record["Label"] as string;
                _type = record["Type"] as string;
                _location = record["Location"] as string;
                _aliasType = record["AliasType"] as string;
            }
        }

    }
}
