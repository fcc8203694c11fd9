/*
 * Translates marker keys, marker text, signal types, channel names and labels through alias
 * mappings held by an IMappingManager and grouped into categories that are matched by ID without
 * regard to case. A shared instance is set once through InitializeStaticInstance and read through
 * Instance. Each mapping method first checks that a manager exists and that automatic aliasing is
 * switched on in the settings. If either check fails, or no category matches, the method returns
 * its input unchanged or returns null. Only MapMarkerTypToPreferredSignal works through the event
 * and signal type managers instead of the mapping manager.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.DataEngine.Mapping
{
    public class SignalMarkerMapper
    {
        private readonly IMappingManager _manager;
        private readonly IEventManager _eventManager;
        private readonly ISignalTypeManager _signalTypeManager;
        /// <summary>
        /// Set only by InitializeStaticInstance and stays null until then.
        /// </summary>
        private static SignalMarkerMapper _instance;

        /// <summary>
        /// Must be called before any call to SignalMarkerMapper.Instance
        /// </summary>
        /// <param name="mappingManager"></param>
        /// <param name="eventManager"></param>
        /// <param name="signalTypeManager"></param>
        public static void InitializeStaticInstance(IMappingManager mappingManager, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            // Replaces any earlier shared instance, so later reads of Instance see the new one.
            _instance = new SignalMarkerMapper(mappingManager, eventManager, signalTypeManager);
        }

        /// <summary>
        /// With no shared instance, each read builds a new mapper with no managers. IsInitialized
        /// is then false, and every mapping method except MapMarkerTypToPreferredSignal returns its
        /// input or null.
        /// </summary>
        public static SignalMarkerMapper Instance => _instance ?? new SignalMarkerMapper(null, null, null);

        public SignalMarkerMapper(IMappingManager manager, IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            _manager = manager;
            _eventManager = eventManager;
            _signalTypeManager = signalTypeManager;
        }

        /// <summary>
        /// Only the mapping manager is checked here; the event and signal type managers may still
        /// be null.
        /// </summary>
        public bool IsInitialized => _manager != null;

        public MarkerKey MapMarkerKey(MarkerKey key, string categoryName)
        {
            // With aliasing off or no manager, the key passes through untouched.
            if (_manager == null || !Constants.Settings.ApplyAliasingAutomatically)
                return key;

            // Uses the first category whose ID equals categoryName, ignoring case.
            IMappingCategory category = _manager.Categories.FirstOrDefault(x => string.Equals(categoryName, x.ID, StringComparison.OrdinalIgnoreCase));
            if (category == null)
                return key;

            // Type and location are looked up separately: the type among Marker items and the
            // location among Signal items, each by its ToString text.
            MappingItem markerMappingItem = category.Find(key.Type.ToString(), MappingType.Marker);
            MappingItem locationMappingItem = category.Find(key.Location.ToString(), MappingType.Signal);

            if (markerMappingItem == null && locationMappingItem == null)
                return key;

            // Each part falls back on its own. With only a location item that has a
            // DestinationType, the result keeps key.Type and takes the parsed location. A location
            // item with an empty DestinationType leaves key.Location as it was.
            return new MarkerKey(markerMappingItem == null ? key.Type : markerMappingItem.MarkerType, 
                (locationMappingItem == null || string.IsNullOrEmpty(locationMappingItem.DestinationType)) ? key.Location : SignalType.Parse(locationMappingItem.DestinationType));
        }

        public MarkerType MapTextToMarkerType(string categoryName, string lookupText)
        {
            if (_manager == null || !Constants.Settings.ApplyAliasingAutomatically)
                return null;

            IMappingCategory category = _manager.Categories.FirstOrDefault(x => string.Equals(categoryName, x.ID, StringComparison.OrdinalIgnoreCase));
            if (category == null)
                return null;

            // Looks up the raw text among Marker items; every path without a match returns null,
            // so null means no mapping rather than an empty type.
            MappingItem markerMappingItem = category.Find(lookupText, MappingType.Marker);

            if (markerMappingItem == null)
                return null;

            return markerMappingItem.MarkerType;
        }

        public SignalType MapSignalType(SignalType type, string categoryName)
        {
            if (_manager == null || !Constants.Settings.ApplyAliasingAutomatically)
                return type;

            IMappingCategory category = _manager.Categories.FirstOrDefault(x => string.Equals(categoryName, x.ID, StringComparison.OrdinalIgnoreCase));
            if (category == null)
                return type;

            MappingItem mappingItem = category.Find(type.ToString(), MappingType.Signal);
            // An item without a DestinationType counts as no mapping, so the original type is
            // returned.
            if (mappingItem == null || mappingItem.DestinationType.IsNullOrWhiteSpace())
                return type;

            return SignalType.Parse(mappingItem.DestinationType);
        }

        /// <summary>
        /// Returns null if no mapping exist, otherwise the mapping item
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public MappingItem MapChannelToAlias(string channelName, string categoryName)
        {
            if (_manager == null || !Constants.Settings.ApplyAliasingAutomatically)
                return null;

            IMappingCategory category = _manager.Categories.FirstOrDefault(x => string.Equals(categoryName, x.ID, StringComparison.OrdinalIgnoreCase));
            if (category == null)
                return null;

            // Returns the item itself, not its destination, so the caller chooses between
            // DestinationType and Label.
            return category.Find(channelName, MappingType.Signal);
        }

        /// <summary>
        /// Returns the original label if no mapping exist, otherwise the mapped signal label
        /// </summary>
        /// <param name="type"></param>
        /// <param name="label"></param>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public string MapSignalLabel(SignalType type, string label, string categoryName)
        {
            if (_manager == null || !Constants.Settings.ApplyAliasingAutomatically)
                return label;

            IMappingCategory category = _manager.Categories.FirstOrDefault(x => string.Equals(categoryName, x.ID, StringComparison.OrdinalIgnoreCase));
            if (category == null)
                return label;

            // The lookup key is the type's text, not the label; only the item's Label replaces the
            // input label.
            MappingItem mappingItem = category.Find(type.ToString(), MappingType.Signal);
            if (mappingItem == null || mappingItem.Label.IsNullOrWhiteSpace())
                return label;

            return mappingItem.Label;
        }

        /// <summary>
        /// Returns original label if there is no mapping, otherwise source type.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public string MapChannelToAlias(IChannelTemplate channel, string categoryName)
        {
            if (_manager == null || !Constants.Settings.ApplyAliasingAutomatically)
            {
                return channel.Label;
            }

            IMappingCategory category = _manager.Categories.FirstOrDefault(x => string.Equals(categoryName, x.ID, StringComparison.OrdinalIgnoreCase));
            if (category == null)
            {
                return channel.Label;
            }

            // Searches in reverse, from a mapped label and type back to the item, and returns its
            // SourceType. This is the opposite direction from MapSignalLabel.
            MappingItem mappingItem = category.FindReverse(channel.Label, channel.Type, MappingType.Signal);
            if (mappingItem == null || mappingItem.SourceType.IsNullOrWhiteSpace())
            {
                return channel.Label;
            }

            return mappingItem.SourceType;
        }

        public SignalType MapMarkerTypToPreferredSignal(MarkerType markerType, ISignals signals)
        {
            // Event types are looked up by the marker's name, and only the first match is used.
            IEventType[] markerTypes = _eventManager.Types.Find((string)(StringExpression)markerType.Name);
            if (markerTypes != null && markerTypes.Length > 0)
            {
                IEventType markerTypeInfo = markerTypes.First();
                // Without a location group there is no preferred signal, and the method falls
                // through to null.
                if (markerTypeInfo != null && !string.IsNullOrEmpty(markerTypeInfo.LocationGroup))
                {
                    // Get preferred type
                    ISignalGroup signalGroup = _signalTypeManager.Groups.Find(markerTypeInfo.LocationGroup);
                    // The signal set is indexed by group; the signal found there supplies the
                    // preferred type, otherwise null is returned.
                    ISignal signal = signals[signalGroup];
                    if (signal != null)
                        return signal.Info.Type;
                }
            }
            return null;
        }
    }
}
