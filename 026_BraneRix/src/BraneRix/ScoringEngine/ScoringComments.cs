/*
 * Maps string keys to comment texts. Add inserts or overwrites. ToString writes each comment text
 * on its own line, in the dictionary's enumeration order. CompareTo orders by comment count first,
 * then by text for each key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BraneRix.ComponentModel;
namespace BraneRix.ScoringEngine {
	public class ScoringComments : IScoringComments, IComparable<ScoringComments> {
		#region private attributes
		Dictionary<string, string> comments;
		#endregion
		#region construction and disposition
		public ScoringComments() {
			comments = new Dictionary<string, string>();
		}
		public ScoringComments(IScoringComments comments) : this() {
			foreach ( string key in comments.Keys ) {
				// Add on the dictionary throws on duplicates, but the source keys are already
				// unique.
				this.comments.Add(key, comments[key]);
			}
		}
		#endregion
		#region IScoringComments members
		public string[] Keys { get { return new List<string>(comments.Keys).ToArray(); } }
		/// <summary>
		/// Throws KeyNotFoundException for an unknown key.
		/// </summary>
		public string this[string key] { get { return comments[key]; } }
		public void Add(string key, string comment) {
			comments[key] = comment;
		}
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			foreach ( string comment in comments.Values ) {
				sb.AppendLine(comment);
			}
			return sb.ToString();
		}
		#endregion
		#region IComparable implementation
		public int CompareTo(ScoringComments other) {
			// For example, 2 comments against 3 gives a negative value. With equal counts, any key
			// missing from the other returns -1 at once, and otherwise the first differing text
			// decides.
			int result = comments.Count.CompareTo(other.comments.Count);
			if ( result == 0 ) {
				foreach ( string key in comments.Keys ) {
					if ( !other.comments.ContainsKey(key) ) {
						return -1;
					}
					result = comments[key].CompareTo(other.comments[key]);
					if ( result != 0 ) {
						break;
					}
				}
			}
			return result;
		}
		#endregion
	}
}
