/*
 * Translates marker keys, signal types and signal labels through the aliases of a named category
 * in the manager it was given. Each method returns its input unchanged when there is no manager,
 * automatic aliasing is turned off in settings, no category has that name, or no usable alias
 * matches.
 */
namespace BraneRix.DataEngine.Aliasing
{
    using BraneRix.ComponentModel;
    using System;
    using System.Linq;

    public class AliasingMapper
    {
        private IAliasingManager _manager;

        public AliasingMapper(IAliasingManager manager)
        {
            _manager = manager;
        }

        public bool IsInitialized
        {
            get { return _manager != null; }
        }

        /// <summary>
        /// The type is looked up as a Marker alias and the location as a Signal alias, and each
        /// part is replaced on its own. For example, with only a location alias whose Type is set,
        /// the new key keeps the original type and takes its location from parsing that Type. A
        /// location alias with an empty Type leaves the location as it was.
        /// </summary>
        public MarkerKey MapMarkerKey(MarkerKey key, string categoryName)
        {
            if( _manager == null || !Constants.Settings.ApplyAliasingAutomatically )
                return key;

            IAliasingCategory category = _manager.Categories.FirstOrDefault(b => b.ID == categoryName);
            if( category == null )
                return key;

            Alias typeAlias = category.Find(key.Type.ToString(), AliasTypes.Marker);
            Alias locationAlias = category.Find(key.Location.ToString(), AliasTypes.Signal);

            if( typeAlias == null && locationAlias == null )
                return key;

            return new MarkerKey(
                typeAlias == null ? key.Type : typeAlias.MarkerType,
                locationAlias == null || String.IsNullOrEmpty(locationAlias.Type) ? key.Location : SignalType.Parse(locationAlias.Type));
        }

        public BraneRix.ComponentModel.SignalType MapSignalType(BraneRix.ComponentModel.SignalType type, string categoryName)
        {
            if( _manager == null || !Constants.Settings.ApplyAliasingAutomatically )
                return type;

            IAliasingCategory category = _manager.Categories.FirstOrDefault(b => b.ID == categoryName);
            if( category == null )
                return type;

            Alias typeAlias = category.Find(type.ToString(), AliasTypes.Signal);
            if( typeAlias == null || String.IsNullOrEmpty(typeAlias.Type) )
                return type;

            return BraneRix.ComponentModel.SignalType.Parse(typeAlias.Type);
        }

        /// <summary>
        /// The label is replaced only when the matching signal alias has a non-empty Type, the same
        /// test MapSignalType uses, so an alias that has a label but no type leaves the label
        /// unchanged.
        /// </summary>
        public string MapSignalLabel(BraneRix.ComponentModel.SignalType type, string label, string categoryName)
        {
            if( _manager == null || !Constants.Settings.ApplyAliasingAutomatically )
                return label;

            IAliasingCategory category = _manager.Categories.FirstOrDefault(b => b.ID == categoryName);
            if( category == null )
                return label;

            Alias typeAlias = category.Find(type.ToString(), AliasTypes.Signal);
            if( typeAlias == null || String.IsNullOrEmpty(typeAlias.Type) )
                return label;

            return typeAlias.Label;
        }
    }
}
