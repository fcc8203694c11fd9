/*
 * Named key/value bag that stores keys exactly as given, without the cleaning CacheKeyWalker
 * applies. Merge copies every pair of another walker into this one, and for equal keys the
 * incoming value overwrites the existing one.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

sealed class ConfigKeyWalker {
	string Name { get; set; }

	Dictionary<string, object> Values { get; set; }

	public ConfigKeyWalker(string name) {
		this.Name = name;
		this.Values = new Dictionary<string, object>();
	}

	internal string GetName() {
		return this.Name;
	}

	[IndexerName("Item")]
	internal object this[string key] {
		// A missing key throws KeyNotFoundException; HasKey tells whether the read is possible.
		get {
			return this.Values[key];
		}
	}

	internal IEnumerable<string> GetKeys() {
		foreach (string key in this.Values.Keys) {
			yield return key;
		}
	}

	internal bool HasKey(string key) {
		return this.Values.ContainsKey(key);
	}

	internal void Set(string key, object value) {
		this.Values[key] = value;
	}

	internal void Merge(ConfigKeyWalker other) {
		foreach (string text in other.GetKeys()) {
			this.Set(text, other[text]);
		}
	}
}
