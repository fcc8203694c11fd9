/*
 * Maps comment keys to comment text within one category. Add overwrites an existing key, and the
 * copy constructor duplicates every entry into its own dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ScoringEngine.Groups {
    public class ScoringComments : IComparable<ScoringComments>, IScoringComments {
        private Dictionary<string, string> comments;

        public ScoringComments() { comments = new Dictionary<string, string>(); }

        public ScoringComments(IScoringComments comments)
            : this() {
            foreach (string key in comments.Keys) {
                this.comments.Add(key, comments[key]);
            }
        }

        public string[] Keys {
            get { return new List<string>(comments.Keys).ToArray(); }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an absent key.
        /// </summary>
        public string this[string key] {
            get { return comments[key]; }
        }

        public void Add(string key, string comment) { 
            comments[key] = comment; 
        }

        /// <summary>
        /// Converts to a new-line delimited list of string comments
        /// </summary>
        public override string ToString() {
            var sb = new StringBuilder();
            foreach (var comment in comments.Values)
                sb.AppendLine(comment);

            return sb.ToString();
        }

        /// <summary>
        /// Compares entry counts first, then walks this instance's keys. It returns -1 as soon as
        /// one of them is missing from other; otherwise it returns the first nonzero
        /// culture-sensitive comparison of the texts.
        /// </summary>
        public int CompareTo(ScoringComments other) {
            var c = comments.Count.CompareTo(other.comments.Count);
            if (c == 0) {
                foreach (var key in comments.Keys) {
                    if (!other.comments.ContainsKey(key)) { return -1; }
                    c = comments[key].CompareTo(other.comments[key]);
                    if (c != 0) break;
                }
            }
            return c;
        }
    }
}
