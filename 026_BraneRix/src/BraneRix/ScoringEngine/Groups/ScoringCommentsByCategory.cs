/*
 * Groups comments by category, each category holding its own ScoringComments map. The internal
 * constructor folds a flat sequence of ScoringComment objects into the map, and the enumerator
 * flattens the map back into new ScoringComment objects. RevisionContent uses these two paths to
 * read and write comments as child records. The public copy constructor copies each category's
 * map, so the copies share no dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ScoringEngine.Groups {
    public class ScoringCommentsByCategory : IComparable<ScoringCommentsByCategory>,
            IEnumerable<ScoringComment>, IScoringCommentsByCategory {
        private Dictionary<ScoringCommentCategory, ScoringComments> comments;

        public ScoringCommentsByCategory(IScoringCommentsByCategory comments) {
            this.comments = new Dictionary<ScoringCommentCategory, ScoringComments>();
            if (comments != null) {
                foreach (var category in comments.Categories) {
                    this.comments.Add(category, new ScoringComments(comments[category]));
                }
            }
        }

        /// <summary>
        /// A later comment with the same category and key overwrites an earlier one.
        /// </summary>
        internal ScoringCommentsByCategory(IEnumerable<ScoringComment> comments) {
            this.comments = new Dictionary<ScoringCommentCategory, ScoringComments>();
            foreach (var comment in comments) {
                if (!this.comments.ContainsKey(comment.Category))
                    this.comments.Add(comment.Category, new ScoringComments());

                this.comments[comment.Category].Add(comment.Key, comment.Content);
            }
        }

        public ScoringCommentsByCategory() {
            comments = new Dictionary<ScoringCommentCategory, ScoringComments>();
        }

        public ScoringCommentCategory[] Categories {
            get {
                return new List<ScoringCommentCategory>(comments.Keys).ToArray();
            }
        }

        /// <summary>
        /// Reading a missing category adds an empty entry for it. A lookup alone therefore grows
        /// Categories and changes the Count that CompareTo checks first; for example, reading
        /// this[X] on a new instance leaves one category.
        /// </summary>
        public IScoringComments this[ScoringCommentCategory category] {
            get {
                if (!comments.ContainsKey(category)) {
                    this.comments[category] = new ScoringComments();
                }
                return comments[category];
            }
        }

        /// <summary>
        /// Uses the same scheme as ScoringComments.CompareTo one level up: count first, then -1 for
        /// a category missing from other, then the first nonzero per-category comparison.
        /// </summary>
        public int CompareTo(ScoringCommentsByCategory other) {
            var c = comments.Count.CompareTo(other.comments.Count);
            if (c == 0) {
                foreach (var category in comments.Keys) {
                    if (!other.comments.ContainsKey(category)) {
                        c = -1;
                        break;
                    }
                    c = comments[category].CompareTo(other.comments[category]);
                    if (c != 0) break;
                }
            }
            return c;
        }

        public IEnumerator<ScoringComment> GetEnumerator() {
            foreach (var category in comments.Keys) {
                foreach (var key in comments[category].Keys)
                    yield return new ScoringComment(category, key, comments[category][key]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
