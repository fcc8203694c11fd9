/*
 * Translates channel description strings from older files into SignalType values through a fixed
 * table. The static constructor fills the table once, before the first call to MapType. MapType
 * then returns the stored entry for an exact key match, or otherwise parses the given string
 * itself. All keys and values come from StringTable, and most values use the three-argument
 * SignalType.Parse with an empty last argument.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
    /// <summary>
    /// Some older Brarovan file version had complex channel descriptions like "ECG/Ekg/Ecg/Chest/Piezo/".<para/>
    /// Find out how to convert from those to new, standard roles.<para/>
    /// Unfortunately, no general rule on which term maps to what in the rather weird historic setup exists... :-/
    /// </summary>
    public class EBMLegacyPatchMap
    {
        /// <summary>
        /// The table is keyed by the exact legacy description. The default string comparer is
        /// ordinal and case-sensitive, so a description differing only in letter case or
        /// surrounding spaces is not found and falls through to plain parsing in MapType.
        /// </summary>
        private static readonly Dictionary<string, SignalType> signalTypeMapping;

        /// <summary>
        /// The runtime runs this once, before MapType first touches the table, and serialises its
        /// execution; nothing writes the table afterwards, so concurrent MapType calls only read
        /// it. If a Lookup or Parse here throws, every later use of the class fails with
        /// TypeInitializationException.
        /// </summary>
        static EBMLegacyPatchMap()
        {
            // This unfortunately is where further support for BRAROVAN signals needs to go!!
            signalTypeMapping = new Dictionary<string, SignalType>();
            // Entries use the indexer rather than Add, so a repeated key keeps the later value
            // instead of throwing. These first two share their first and third Parse arguments and
            // differ only in the second; they are the only entries here whose third argument is
            // not empty.
            signalTypeMapping[StringTable.Lookup(-1892565539)] = SignalType.Parse(StringTable.Lookup(-1892565591), StringTable.Lookup(-1892565581), StringTable.Lookup(-1892565570));
            signalTypeMapping[StringTable.Lookup(-1892565625)] = SignalType.Parse(StringTable.Lookup(-1892565591), StringTable.Lookup(-1892565613), StringTable.Lookup(-1892565570));
            // Two different keys map to the same one-argument result, so several descriptions
            // collapse onto one type.
            signalTypeMapping[StringTable.Lookup(-1892565601)] = SignalType.Parse(StringTable.Lookup(-1892565655));
            signalTypeMapping[StringTable.Lookup(-1892565635)] = SignalType.Parse(StringTable.Lookup(-1892565655));
            // This entry and the next three share the first argument and vary the second, with an
            // empty third argument.
            signalTypeMapping[StringTable.Lookup(-1892565679)] = SignalType.Parse(StringTable.Lookup(-1892565724), StringTable.Lookup(-1892565705), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565759)] = SignalType.Parse(StringTable.Lookup(-1892565724), StringTable.Lookup(-1892565735), string.Empty);

            signalTypeMapping[StringTable.Lookup(-1892565784)] = SignalType.Parse(StringTable.Lookup(-1892565724), StringTable.Lookup(-1892565823), string.Empty);
            // Five keys all yield the same pair of arguments. The same first argument returns at
            // the end of the table with other second arguments.
            signalTypeMapping[StringTable.Lookup(-1892565807)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892565840), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565881)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892565840), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565865)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892565840), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565911)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892565840), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565892)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892565840), string.Empty);
            // In this group of five, the first and last produce one pair, the second and third
            // another, and the middle entry uses the one-argument form.
            signalTypeMapping[StringTable.Lookup(-1892565924)] = SignalType.Parse(StringTable.Lookup(-1892565970), StringTable.Lookup(-1892566014), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565995)] = SignalType.Parse(StringTable.Lookup(-1892565970), StringTable.Lookup(-1892565016), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892564996)] = SignalType.Parse(StringTable.Lookup(-1892565970), StringTable.Lookup(-1892565016), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565041)] = SignalType.Parse(StringTable.Lookup(-1892565087));
            signalTypeMapping[StringTable.Lookup(-1892565069)] = SignalType.Parse(StringTable.Lookup(-1892565970), StringTable.Lookup(-1892566014), string.Empty);
            // The lookup passed to Parse here is also used as a key a few entries down. MapType
            // performs a single lookup and never re-maps its result, so the two entries do not
            // chain.
            signalTypeMapping[StringTable.Lookup(-1892565117)] = SignalType.Parse(StringTable.Lookup(-1892565100));
            // Two pairs of keys, each pair sharing one single-argument result, are followed by
            // three keys that share another.
            signalTypeMapping[StringTable.Lookup(-1892565147)] = SignalType.Parse(StringTable.Lookup(-1892565134));
            signalTypeMapping[StringTable.Lookup(-1892565173)] = SignalType.Parse(StringTable.Lookup(-1892565134));
            signalTypeMapping[StringTable.Lookup(-1892565161)] = SignalType.Parse(StringTable.Lookup(-1892565213));
            signalTypeMapping[StringTable.Lookup(-1892565189)] = SignalType.Parse(StringTable.Lookup(-1892565213));
            signalTypeMapping[StringTable.Lookup(-1892565242)] = SignalType.Parse(StringTable.Lookup(-1892565230));
            signalTypeMapping[StringTable.Lookup(-1892565100)] = SignalType.Parse(StringTable.Lookup(-1892565230));
            signalTypeMapping[StringTable.Lookup(-1892565275)] = SignalType.Parse(StringTable.Lookup(-1892565230));
            // Two first arguments follow, each with a shared second argument on two keys and a
            // different one on a third. The second argument of the earlier group of five reappears
            // here.
            signalTypeMapping[StringTable.Lookup(-1892565262)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565331)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565370)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565386)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892565840), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565413)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892565840), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892565450)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892565488), string.Empty);
            // One key maps to the bare one-argument form, and the next to the same first argument
            // plus a second part.
            signalTypeMapping[StringTable.Lookup(-1892568602)] = SignalType.Parse(StringTable.Lookup(-1892568590));
            signalTypeMapping[StringTable.Lookup(-1892568637)] = SignalType.Parse(StringTable.Lookup(-1892568590), StringTable.Lookup(-1892568617), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568664)] = SignalType.Parse(StringTable.Lookup(-1892568641), StringTable.Lookup(-1892565287), string.Empty);
            // These four entries share one second argument across three different first arguments.
            signalTypeMapping[StringTable.Lookup(-1892568680)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892568715), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568759)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892568715), string.Empty);

            signalTypeMapping[StringTable.Lookup(-1892568795)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892568715), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568770)] = SignalType.Parse(StringTable.Lookup(-1892568809), StringTable.Lookup(-1892568715), string.Empty);
            // Up to the repeated pair below, eight entries share one second argument under several
            // first arguments, and two in the middle use a different shared pair.
            signalTypeMapping[StringTable.Lookup(-1892568857)] = SignalType.Parse(StringTable.Lookup(-1892568846), StringTable.Lookup(-1892568890), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568878)] = SignalType.Parse(StringTable.Lookup(-1892568846), StringTable.Lookup(-1892568890), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568922)] = SignalType.Parse(StringTable.Lookup(-1892568902), StringTable.Lookup(-1892568890), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568946)] = SignalType.Parse(StringTable.Lookup(-1892568929), StringTable.Lookup(-1892568975), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892569024)] = SignalType.Parse(StringTable.Lookup(-1892568929), StringTable.Lookup(-1892568975), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892569007)] = SignalType.Parse(StringTable.Lookup(-1892568995), StringTable.Lookup(-1892568890), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892569038)] = SignalType.Parse(StringTable.Lookup(-1892569027), StringTable.Lookup(-1892568890), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892569080)] = SignalType.Parse(StringTable.Lookup(-1892568846), StringTable.Lookup(-1892568890), string.Empty);
            // This line and the next assign the same value to the same key. The indexer replaces
            // the first assignment, and the table keeps one entry.
            signalTypeMapping[StringTable.Lookup(-1892569060)] = SignalType.Parse(StringTable.Lookup(-1892568902), StringTable.Lookup(-1892568890), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892569060)] = SignalType.Parse(StringTable.Lookup(-1892568902), StringTable.Lookup(-1892568890), string.Empty);
            // Three keys share a second argument under two first arguments, followed by a lone
            // pair.
            signalTypeMapping[StringTable.Lookup(-1892568080)] = SignalType.Parse(StringTable.Lookup(-1892568070), StringTable.Lookup(-1892568118), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568108)] = SignalType.Parse(StringTable.Lookup(-1892568070), StringTable.Lookup(-1892568118), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568155)] = SignalType.Parse(StringTable.Lookup(-1892568190), StringTable.Lookup(-1892568118), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568162)] = SignalType.Parse(StringTable.Lookup(-1892568204), StringTable.Lookup(-1892568247), string.Empty);
            // A one-argument form is followed by three two-part forms with the same first
            // argument; the same pattern repeats after the next entry.
            signalTypeMapping[StringTable.Lookup(-1892568233)] = SignalType.Parse(StringTable.Lookup(-1892568283));
            signalTypeMapping[StringTable.Lookup(-1892568265)] = SignalType.Parse(StringTable.Lookup(-1892568283), StringTable.Lookup(-1892568313), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568305)] = SignalType.Parse(StringTable.Lookup(-1892568283), StringTable.Lookup(-1892568289), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568345)] = SignalType.Parse(StringTable.Lookup(-1892568283), StringTable.Lookup(-1892568329), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568321)] = SignalType.Parse(StringTable.Lookup(-1892568370));
            signalTypeMapping[StringTable.Lookup(-1892568415)] = SignalType.Parse(StringTable.Lookup(-1892568404));
            signalTypeMapping[StringTable.Lookup(-1892568393)] = SignalType.Parse(StringTable.Lookup(-1892568404), StringTable.Lookup(-1892568441), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568430)] = SignalType.Parse(StringTable.Lookup(-1892568404), StringTable.Lookup(-1892568478), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568467)] = SignalType.Parse(StringTable.Lookup(-1892568404), StringTable.Lookup(-1892568512), string.Empty);
            // Fifteen entries form five triples. Each triple keeps one first argument, uses one
            // second argument for its first key, and uses another second argument, shared by all
            // triples, for its other two keys.
            signalTypeMapping[StringTable.Lookup(-1892568498)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568527)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892568557)] = SignalType.Parse(StringTable.Lookup(-1892565307), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567558)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567591)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567625)] = SignalType.Parse(StringTable.Lookup(-1892565429), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567654)] = SignalType.Parse(StringTable.Lookup(-1892568590), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567686)] = SignalType.Parse(StringTable.Lookup(-1892568590), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567719)] = SignalType.Parse(StringTable.Lookup(-1892568590), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567747)] = SignalType.Parse(StringTable.Lookup(-1892568641), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567835)] = SignalType.Parse(StringTable.Lookup(-1892568641), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567860)] = SignalType.Parse(StringTable.Lookup(-1892568641), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567880)] = SignalType.Parse(StringTable.Lookup(-1892567907), StringTable.Lookup(-1892565287), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567949)] = SignalType.Parse(StringTable.Lookup(-1892567907), StringTable.Lookup(-1892565346), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567977)] = SignalType.Parse(StringTable.Lookup(-1892567907), StringTable.Lookup(-1892565346), string.Empty);
            // Four keys sit under one first argument, each with its own second argument. The two
            // blocks that follow do the same with three keys each; the last one reuses the first
            // argument of the five-key group above.
            signalTypeMapping[StringTable.Lookup(-1892568064)] = SignalType.Parse(StringTable.Lookup(-1892568040), StringTable.Lookup(-1892567071), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567047)] = SignalType.Parse(StringTable.Lookup(-1892568040), StringTable.Lookup(-1892567089), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567131)] = SignalType.Parse(StringTable.Lookup(-1892568040), StringTable.Lookup(-1892567108), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567149)] = SignalType.Parse(StringTable.Lookup(-1892568040), StringTable.Lookup(-1892567187), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567225)] = SignalType.Parse(StringTable.Lookup(-1892567202), StringTable.Lookup(-1892567245), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567235)] = SignalType.Parse(StringTable.Lookup(-1892567202), StringTable.Lookup(-1892567271), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567320)] = SignalType.Parse(StringTable.Lookup(-1892567202), StringTable.Lookup(-1892567355), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567339)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892567364), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567403)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892567429), string.Empty);
            signalTypeMapping[StringTable.Lookup(-1892567469)] = SignalType.Parse(StringTable.Lookup(-1892565796), StringTable.Lookup(-1892567490), string.Empty);
        }

        /// <summary>
        /// Returns the tabulated type for a known legacy description, otherwise whatever
        /// SignalType.Parse makes of the string as given. A null argument makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static SignalType MapType(String baseType)
        {
            // The check and the read below both hash the key. They always agree, because nothing
            // modifies the table after the static constructor.
            if (!signalTypeMapping.ContainsKey(baseType))
            {
                // Descriptions not in the table, including ones already in standard form, go to
                // Parse unchanged, so any failure for an unrecognised string comes from Parse
                // itself.
                return SignalType.Parse(baseType);
            }
            // This is the entry built once in the static constructor; every call with this key
            // receives that same stored value.
            return signalTypeMapping[baseType];
        }
    }
}
