/*
 * Maps comment keys to comment text for one category. Add inserts a new key or overwrites an
 * existing one, and the indexer throws KeyNotFoundException for an unknown key. Keys returns a
 * copied array, so the set may change while that array is being looped over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups {
    /// <summary>
    /// Represents a set of user comments about a report or a custom group
    /// </summary>
    public class ScoringComments : IScoringComments, IComparable<ScoringComments> {
        private Dictionary<string, string> _content;

        public ScoringComments() {
            _content = new Dictionary<string, string>();
        }

        /// <summary>
        /// Copies the pairs, so later changes to either object leave the other unchanged.
        /// </summary>
        public ScoringComments(IScoringComments comments)
            : this() {
            foreach (var key in comments.Keys) {
                _content.Add(key, comments[key]);
            }
        }

        public string[] Keys {
            get { return new List<string>(_content.Keys).ToArray(); }
        }

        public string this[string key] {
            get { return _content[key]; }
        }

        public void Add(string key, string comment) {
            _content[key] = comment;
        }

        /// <summary>
        /// Lists only the comment texts, one per line in dictionary order, without their keys.
        /// </summary>
        public override string ToString() {
            var buffer = new StringBuilder();
            foreach (var comment in _content.Values) {
                buffer.AppendLine(comment);
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Zero means equal counts, the same keys and texts that compare equal under
        /// culture-sensitive comparison. When the key sets differ, both directions return -1: {a}
        /// against {b} and {b} against {a} each give -1.
        /// </summary>
        public int CompareTo(ScoringComments other) {
            // Have to rely on the result of the comparison since 
            // _content.Keys is not exposing IndexOf or equivalent
            int cmp = _content.Count;
            cmp = cmp.CompareTo(other._content.Count);
            if (cmp == 0) {
                foreach (var key in _content.Keys) {
                    if (!other._content.ContainsKey(key)) {
                        cmp = -1;
                        break;
                    }
                    cmp = _content[key].CompareTo(other._content[key]);
                    if (cmp != 0) {
                        break;
                    }
                }                
            }
            return cmp;
        }
    }
}
