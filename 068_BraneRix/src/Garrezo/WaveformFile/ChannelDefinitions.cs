/*
 * Maps channel ids to their definitions. Adding an id that already exists overwrites the old
 * definition, and looking up an unknown id returns null instead of throwing.
 */
using System.Collections.Generic;

namespace Garrezo.WaveformFile
{
    //
    // This class maintains channel definitions in a dictionary
    //
    public class ChannelDefinitions
    {
        private readonly Dictionary<long, ChannelDefinition> _chanDefs = new Dictionary<long,ChannelDefinition>();

        public ChannelDefinitions()
        {
        }

        public void AddChannelDef(
            long id,
            ChannelDefinition def
            )
        {
            _chanDefs[id] = def;
        }

        public IEnumerable<long> ChannelIds
        {
            // Returns the dictionary's live key collection, so it shows later additions. Calling
            // AddChannelDef while this is being enumerated makes the enumeration throw.
            get { return _chanDefs.Keys; }
        }

        public ChannelDefinition GetChannelDef(
            long id
            )
        {
            if (!_chanDefs.ContainsKey(id))
                return null;
            return _chanDefs[id];
        }
    }
}
