/*
 * Holds an ID and a step, serialized under one-letter JSON property names.
 */
using System.Reflection;
using Newtonsoft.Json;

namespace Lorvitor.ComponentModel
{
    [Obfuscation(Exclude = true)]
    public class BioCalData
    {
        [JsonProperty(PropertyName = "g")]
        public string ID { get; set; }

        [JsonProperty(PropertyName = "e")]
        public string Step { get; set; }
    }
}
