/*
 * Pairs BioCalData with an integer type, both serialized under one-letter JSON property names.
 */
using System.Reflection;
using Newtonsoft.Json;

namespace Lorvitor.ComponentModel
{
    [Obfuscation(Exclude = true)]
    public class BioCalEntry
    {
        [JsonProperty(PropertyName = "d")]
        public BioCalData Data { get; set; }

        [JsonProperty(PropertyName = "t")]
        public int Type { get; set; }
    }
}
