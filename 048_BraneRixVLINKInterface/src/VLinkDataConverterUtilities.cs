/*
 * Keeps one shared list of the four known converters, created on first use, and looks them up by
 * ID or by label. Every lookup compares with current-culture, case-insensitive rules.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.VLINKInterface
{
    static class VLinkDataConverterUtilities
    {
        static List<VLinkDataConverter> _converters;

        /// <summary>
        /// Builds the list only once. The order matters, because index 0, the text converter, is
        /// the default that LabelFromID uses.
        /// </summary>
        static void Initialize()
        {
            if(_converters == null)
            {
                _converters = new List<VLinkDataConverter>();
                _converters.Add(new VLinkTextConverter());
                _converters.Add(new VLinkDate1Converter());
                _converters.Add(new VLinkDate2Converter());
                _converters.Add(new VLinkGenderConverter());
            }
        }

        internal static VLinkDataConverter[] GetConverters()
        {
            Initialize();
            // Returns a copy of the list, so callers cannot change the shared registry.
            return _converters.ToArray();
        }

        internal static VLinkDataConverter GetConverter(string id)
        {
            Initialize();
            // Returns null when no converter has the given ID.
            return _converters.Find(c => string.Compare(id, c.ID, StringComparison.CurrentCultureIgnoreCase) == 0);
        }

        internal static string IDFromLabel(string label)
        {
            // A null or empty label maps to an empty ID, not to a default converter.
            if(string.IsNullOrEmpty(label))
                return string.Empty;

            Initialize();
            var c = _converters.Find(x => string.Compare(label, x.Label, StringComparison.CurrentCultureIgnoreCase) == 0);
            if(c != null)
                return c.ID;

            return string.Empty;

        }

        internal static string LabelFromID(string id)
        {
            Initialize();
            // An empty ID falls back to the first converter's label (text). An ID that matches
            // nothing gives an empty string.
            if(string.IsNullOrEmpty(id))
                return _converters[0].Label;

            var c = _converters.Find(x => string.Compare(id, x.ID, StringComparison.CurrentCultureIgnoreCase) == 0);
            if(c != null)
                return c.Label;

            return string.Empty;
        }

    }
}
