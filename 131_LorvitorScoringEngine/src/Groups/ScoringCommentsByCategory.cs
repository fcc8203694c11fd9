/*
 * Groups ScoringComments by category and also enumerates them as flat ScoringComment objects.
 * RevisionContent writes that flat form as child records. On reading, the internal constructor
 * rebuilds the grouping from those records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Groups {
    public class ScoringCommentsByCategory: IScoringCommentsByCategory, IComparable<ScoringCommentsByCategory>, IEnumerable<ScoringComment> {
        private Dictionary<ScoringCommentCategory, ScoringComments> _content;  

        /// <summary>
        /// Deep-copies each category through the ScoringComments copy constructor; a null source
        /// gives an empty set.
        /// </summary>
        public ScoringCommentsByCategory(IScoringCommentsByCategory comments) {
            _content = new Dictionary<ScoringCommentCategory, ScoringComments>();
            if (comments != null) {
                foreach (var category in comments.Categories) {
                    _content.Add(category, new ScoringComments(comments[category]));
                }
            }
        }

        /// <summary>
        /// A comment that repeats an earlier category and key replaces the earlier text, because
        /// ScoringComments.Add overwrites.
        /// </summary>
        internal ScoringCommentsByCategory(IEnumerable<ScoringComment> comments) {
            _content = new Dictionary<ScoringCommentCategory, ScoringComments>();
            foreach (var comment in comments) {
                if (!_content.ContainsKey(comment.Category)) {
                    _content.Add(comment.Category, new ScoringComments());
                }
                _content[comment.Category].Add(comment.Key,comment.Content);
            }
        }

        public ScoringCommentsByCategory() {
            _content = new Dictionary<ScoringCommentCategory, ScoringComments>();
        }

        public ScoringCommentCategory[] Categories {
            get { return new List<ScoringCommentCategory>(_content.Keys).ToArray(); }
        }

        /// <summary>
        /// Reading a missing category adds an empty entry, which raises Count. A revision read this
        /// way then compares as different from a copy that lacks the entry. The returned object is
        /// always a ScoringComments, which ScoringGroup.AddComments relies on when it casts.
        /// </summary>
        public IScoringComments this[ScoringCommentCategory category] {
            get {
                if (!_content.ContainsKey(category)) {
                    _content[category] = new ScoringComments();
                }
                return _content[category];
            }
        }

        /// <summary>
        /// Applies the ScoringComments.CompareTo rules per category: count first, -1 when other
        /// lacks a category, then the first nonzero category comparison.
        /// </summary>
        public int CompareTo(ScoringCommentsByCategory other) {
            // Have to rely on the result of the comparison since 
            // _content.Keys is not exposing IndexOf or equivalent
            int cmp = _content.Count;
            cmp = cmp.CompareTo(other._content.Count);
            if (cmp == 0) {
                foreach (var category in _content.Keys) {
                    if (!other._content.ContainsKey(category)) {
                        cmp = -1;
                        break;
                    }
                    cmp = _content[category].CompareTo(other._content[category]);
                    if (cmp != 0) {
                        break;
                    }
                }                
            }
            return cmp;
        }

        /// <summary>
        /// Builds a new ScoringComment for each entry on every pass, in dictionary order. It runs
        /// lazily, so adding a category during enumeration throws InvalidOperationException.
        /// </summary>
        private IEnumerator<ScoringComment> EnumerateComments() {
            foreach (var category in _content.Keys) {
                foreach (var key in _content[category].Keys) {
                    yield return new ScoringComment(category, key, _content[category][key]);
                }
            }
        }

        public IEnumerator<ScoringComment> GetEnumerator() {
            return EnumerateComments();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return EnumerateComments();
        }
    }
}
