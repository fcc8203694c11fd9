/*
 * Named bag of key/value pairs whose keys are cleaned on Set so they hold no character that is
 * invalid in a file name, no hyphen and no space. Merge copies another walker's pairs through the
 * same cleaning, and for equal keys the later value overwrites the earlier one.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

sealed class CacheKeyWalker {
	string PathName { get; set; }

	Dictionary<string, object> Values { get; set; }

	public CacheKeyWalker(string name) {
		this.PathName = name;
		this.Values = new Dictionary<string, object>();
	}

	internal string GetName() {
		return this.PathName;
	}

	[IndexerName("Item")]
	internal object this[string key] {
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
		key = CacheKeyWalker.ReplaceInvalidChars(key, string.Empty);
		this.Values[key] = value;
	}

	/// <summary>
	/// Removes each invalid file-name character and each hyphen by replacing it with replacement
	/// (empty when called from Set), then turns spaces into underscores; for example "a-b c"
	/// becomes "ab c" and then "ab_c".
	/// </summary>
	static string ReplaceInvalidChars(string text, string replacement) {
		List<char> list = new List<char>();
		list.AddRange(Path.GetInvalidFileNameChars());
		list.Add('-');
		foreach (char value in list) {
			text = text.Replace(new string(value, 1), replacement);
		}
		return text.Replace(' ', '_');
	}

	internal void Merge(CacheKeyWalker other) {
		foreach (string text in other.GetKeys()) {
			this.Set(text, other[text]);
		}
	}
}
