/*
 * Groups scoring comments by category, holding one ScoringComments set per category in a
 * dictionary. An instance starts empty, is copied from another IScoringCommentsByCategory, or is
 * rebuilt from a flat sequence of ScoringComment items. That flat sequence is exactly what
 * enumerating an instance yields, so enumeration and the internal constructor round-trip. The
 * indexer creates a missing category on first read, and CompareTo orders by category count before
 * comparing sets one category at a time.
 */
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
    using ScoringCommentCategory = ComponentModel.ScoringCommentCategory;

	public class ScoringCommentsByCategory : IScoringCommentsByCategory, System.IComparable<ScoringCommentsByCategory>, IEnumerable<ScoringComment>
	{
		private Dictionary<ScoringCommentCategory, ScoringComments> _comments = null;

		#region IScoringCommentsByCategory Members

		public ScoringCommentsByCategory( IScoringCommentsByCategory comments )
		{
            _comments = new Dictionary<ScoringCommentCategory, ScoringComments>();
			if( (comments != null) )
			{
				foreach( ScoringCommentCategory key in comments.Categories )
				{
					// A new ScoringComments object is built per category from the source set, so
					// this instance does not hold the source's set objects.
					ScoringComments set = new ScoringComments( comments[ key ] );
					_comments.Add( key, set );
				}
			}			
		}


        #region internal enumerator overload to rebuild dictionary from an enumeration.  
		/// <summary>
		/// Rebuilds from the output of GetEnumerator by regrouping items under their Category; a
		/// category appears only if at least one item carries it.
		/// </summary>
		internal ScoringCommentsByCategory( IEnumerable<ScoringComment> enumerator )
		{
            _comments = new Dictionary<ScoringCommentCategory, ScoringComments>();

            foreach (ScoringComment item in enumerator)
            {
                if (!_comments.ContainsKey(item.Category)) _comments.Add(item.Category, new ScoringComments()); // need empty comments in each category
                _comments[item.Category].Add(item.Key, item.Content);
            }
        }
        #endregion

		public ScoringCommentsByCategory()
		{
            _comments = new Dictionary<ScoringCommentCategory, ScoringComments>();
		}


		public ScoringCommentCategory[] Categories
		{
			get
			{
				List<ScoringCommentCategory> categories = new List<ScoringCommentCategory>( _comments.Keys );
				return categories.ToArray();
			}
		}

		public IScoringComments this[ ScoringCommentCategory category ]
		{
			get
			{
				// Reading an unknown category adds an empty set, so a mere lookup grows Categories
				// and changes the count that CompareTo checks first.
				if( !_comments.ContainsKey( category ) )
				{
					_comments[ category ] = new ScoringComments();
				}
				return _comments[ category ];
			}
		}

		#endregion

		#region IComparable<ScoringCommentsByCategory> Members

		public int CompareTo( ScoringCommentsByCategory other )
		{
			// Example: instances holding 2 and 3 categories compare as -1 without their contents
			// being looked at.
			int result = _comments.Count.CompareTo( other._comments.Count );
			if( result == 0 )
			{
               foreach (ScoringCommentCategory key in _comments.Keys)
               {
                  // A category present here but absent in other gives -1 whichever instance holds
                  // it, and ends the comparison.
                  if (!other._comments.ContainsKey(key))
                  {
                     result = -1;   // comments different
                     break;
                  }
                  result = _comments[key].CompareTo(other._comments[key]);
                  if (result != 0) break;

               }

			}
			return result;
		}

		#endregion

		#region IEnumerable

		public IEnumerator<ScoringComment> GetEnumerator()
		{
			return GetIEnumerator();
		}


		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetIEnumerator();
		}

		/// <summary>
		/// Flattens the dictionary into one ScoringComment per category and key pair, in dictionary
		/// order; each category's Keys array is taken before its items are yielded.
		/// </summary>
		private IEnumerator<ScoringComment> GetIEnumerator()
		{
			foreach( ScoringCommentCategory cat in _comments.Keys )
			{
				string[] keys = _comments[ cat ].Keys;
				foreach( string key in keys )
				{
					ScoringComment result = new ScoringComment( cat, key
                                                             , _comments[ cat ][ key ]
                                                                     );
					yield return result;
				}
			}
		}
		#endregion
	}
}
