namespace BraneRix.DataEngine.Aliasing
{
    using BraneRix.ComponentModel;
    using BraneRix.SignalProcessing;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;
    using Strings = Lorvitor.CommonStrings.Strings;

    /// <summary>
    /// Holds the aliases of one category, at most one per pair of source type and alias type; the
    /// same source type may have both a marker alias and a signal alias.
    /// </summary>
    public class AliasingCategory : IAliasingCategory, IPersistsXML
    {
        private string _categoryId;
        private readonly List<BraneRix.ComponentModel.Alias> _aliases;
        private AliasUpdateHandler _aliasesUpdated;

        /// <summary>
        /// Raised when an Alias is added to this category.
        /// </summary>
        public event AliasUpdateHandler AliasUpdated
        {
            add { _aliasesUpdated += value; }
            remove { _aliasesUpdated -= value; }
        }

        public AliasingCategory(string id)
        {
            _categoryId = id;
            _aliases = new List<BraneRix.ComponentModel.Alias>();
        }

        #region IAliasingCategory Members

        public string ID
        {
            get { return _categoryId; }
        }

        /// <summary>
        /// Gets an array containing all of the Aliases for this category.
        /// </summary>
        public BraneRix.ComponentModel.Alias[] Aliases
        {
            get
            {
                // Returns a copy, so callers cannot add or remove aliases behind the duplicate
                // check or without raising AliasUpdated.
                BraneRix.ComponentModel.Alias[] ret = new BraneRix.ComponentModel.Alias[_aliases.Count];
                _aliases.CopyTo(ret);
                return ret;
            }
        }

        /// <summary>
        /// Adds a new alias for the source types.  Assumes the location is blank.
        /// </summary>
        /// <param name="sourceType"></param>
        /// <param name="newLabel"></param>
        /// <param name="newType"></param>
        public BraneRix.ComponentModel.Alias AddAlias(string sourceType, string newLabel, string newType, AliasTypes aliasType)
        {
            return AddAlias(sourceType, newLabel, newType, string.Empty, aliasType);
        }

        /// <summary>
        /// Adds a new Alias to the Category.
        /// </summary>
        /// <param name="sourceType">The original type we are mapping.</param>
        /// <param name="newType">The mapped type.</param>
        /// <param name="location">The location to use.</param>
        public BraneRix.ComponentModel.Alias AddAlias(string sourceType, string newLabel, string newType, string location, AliasTypes aliasType)
        {
            // If an alias for this source type and alias type already exists, it is returned
            // unchanged and the new label, type and location are ignored.
            BraneRix.ComponentModel.Alias alias = Find(sourceType, aliasType);

            if( alias == null )
            {
                alias = new BraneRix.ComponentModel.Alias(sourceType, newLabel, newType, location, aliasType);
                AddAlias(alias);
            }

            return alias;
        }

        /// <summary>
        /// Adds an existing alias.
        /// </summary>
        /// <param name="alias"></param>
        public void AddAlias(BraneRix.ComponentModel.Alias alias)
        {
            // Duplicates are dropped silently and raise no AliasUpdated; only an alias actually
            // added is announced.
            if( Find(alias.SourceType, alias.AliasType) == null )
            {
                _aliases.Add(alias);
                if (_aliasesUpdated != null)
                {
                    _aliasesUpdated(this, new AliasEventArgs(alias));
                }
            }
        }

        /// <summary>
        /// Removes the given Alias.
        /// </summary>
        /// <param name="sourceType">The source type of the SignalAlias to remove.</param>
        public bool RemoveAlias(string sourceType, AliasTypes aliasType)
        {
            // Find returns null for an unknown source type, which the overload below turns into
            // false.
            return RemoveAlias(Find(sourceType, aliasType));
        }

        /// <summary>
        /// Removes the given SignalAlias.
        /// </summary>
        /// <param name="alias"></param>
        public bool RemoveAlias(BraneRix.ComponentModel.Alias alias)
        {
            return alias != null && _aliases.Remove(alias);
        }

        public void RemoveAlias(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside the list, and raises no
            // event.
            _aliases.RemoveAt(index);
        }

        public BraneRix.ComponentModel.Alias Find(string sourceType, AliasTypes aliasType)
        {
            // Matching is exact and case-sensitive on the source type.
            return _aliases.Find(b => b.SourceType == sourceType && b.AliasType == aliasType);
        }

        /// <summary>
        /// Gets this categories ID.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _categoryId;
        }

        #endregion

        #region IPersistsXML Members
        void IPersistsXML.Save(XmlWriter writer)
        {
        }

        void IPersistsXML.Load(XmlNode node)
        {
            // Throws NullReferenceException if the node has no ID child element.
            _categoryId = node[Strings.ID].InnerText;

            BraneRix.ComponentModel.Alias alias;
            XmlNodeList nodes = node.SelectNodes("Item");
            foreach( XmlNode itemNode in nodes )
            {
                // Items without a source type are skipped. Unlike AddAlias, this neither checks
                // for duplicates nor raises AliasUpdated, and it adds to any aliases already held.
                alias = new BraneRix.ComponentModel.Alias();
                (alias as IPersistsXML).Load(itemNode);

                if( !string.IsNullOrEmpty(alias.SourceType) )
                    _aliases.Add(alias);
            }
        }

        bool IPersistsXML.IsDirty
        {
            get
            {
                // The category has no dirty state of its own; it is dirty only when one of its
                // aliases is.
                foreach (BraneRix.ComponentModel.Alias alias in _aliases)
                {
                    if ((alias as IPersistsXML).IsDirty)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion
    }
}
