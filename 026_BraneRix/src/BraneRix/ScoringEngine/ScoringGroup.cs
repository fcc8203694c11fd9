/*
 * Keeps a scoring group's working content beside a snapshot taken at the last milestone, so
 * callers can tell whether the group changed and undo recent key additions. RebuildContent resets
 * both copies, DefineRevisionMilestone moves the snapshot to the current content, and IsModified
 * compares the two. Mutators forward to the working RevisionContent and raise Updated, plus
 * KeysModified when keys or rules change. Revert removes keys absent from the snapshot, newest
 * first, stopping at the first non-Derived key or at a change of type or owner.
 */
using System;
using System.Collections.Generic;

using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
	{
   using ScoringCommentCategory = ComponentModel.ScoringCommentCategory;

	public class ScoringGroup :
		IScoringGroup
	{
		#region Data

		private ScoringCache _parent									= null;
		/// <summary>
		/// Working content that every getter and mutator reads and writes.
		/// </summary>
		private RevisionContent _content					= null;
		/// <summary>
		/// Snapshot set by RebuildContent and DefineRevisionMilestone; IsModified, Revert and Find
		/// compare against it.
		/// </summary>
		private RevisionContent _revertableContent		= null;

      private EventHandler _updated             = null;
      private EventHandler _keysModified = null;

		#endregion

		#region Construction

		internal ScoringGroup( ScoringCache parent, IRevisionContent revisionContent )
		{
			_parent = parent;
			RebuildContent( revisionContent );
		}
		internal ScoringGroup( ScoringCache parent ):this(parent, RevisionContent.Empty)
		{
		}

		/// <summary>
		/// Replaces only the working content: the snapshot stays, so IsModified may turn true, and
		/// no event is raised.
		/// </summary>
		internal void ReplaceContent(IRevisionContent revisionContent)
		{
			_content = new RevisionContent(revisionContent);
		}

		/// <summary>
		/// Builds two RevisionContent objects from the same source, one for work and one as the
		/// snapshot, then raises Updated.
		/// </summary>
		internal void RebuildContent( IRevisionContent revisionContent )
		{
			_content = new RevisionContent( revisionContent );
			_revertableContent = new RevisionContent( revisionContent );
			FireUpdatedEvent();
		}

		private void FireUpdatedEvent()
      {
         if (null != _updated)
         {
            _updated(this, EventArgs.Empty);
         }
      }

      internal void DefineRevisionMilestone()
		{
			_revertableContent = (RevisionContent) this._content.Clone();
		}

		#endregion
		#region IScoringGroup Members
		/// <summary>
		/// Handlers are combined or removed and then stored with Interlocked.Exchange; KeysModified
		/// uses the same pattern.
		/// </summary>
		public event EventHandler Updated
		{
			add
			{
				System.Threading.Interlocked.Exchange( ref _updated, (EventHandler) System.Delegate.Combine( _updated, value ) );
			}

			remove
			{
				System.Threading.Interlocked.Exchange( ref _updated,  (EventHandler) System.Delegate.Remove( _updated, value ) );
			}
		}

      //
      // raised when the key collection is modified
      //
      public event EventHandler KeysModified
      {
         add
         {
            System.Threading.Interlocked.Exchange(ref _keysModified, (EventHandler)System.Delegate.Combine(_keysModified, value));
         }

         remove
         {
            System.Threading.Interlocked.Exchange(ref _keysModified, (EventHandler)System.Delegate.Remove(_keysModified, value));
         }
      }


		public string Name
		{
			get { return _content.Name; }
			// Renaming raises no event, unlike the Tags setter.
			set { _content.ModifyName( value ); }
		}

		public string Tags
		{
			get { return _content.Tags.ToString(); }
			set
			{
				_content.ModifyTagsAsProvidedString( value );
            FireUpdatedEvent(); 
			}
		}

		public IScoringCommentsByCategory Comments
		{
			get { return _content.Comments; }
		}


		public void AddComments( ScoringCommentCategory category, 
                                    string key
                                                                                , string comment )
		{
			// The cast assumes the set returned for the category is a ScoringComments. Only
			// Updated is raised here, not KeysModified.
			ScoringComments comments = (ScoringComments)_content.Comments[ category ];
			comments.Add( key, 
                                                                                        comment );
			FireUpdatedEvent();
		}

		public void MarkDeleted()
		{
			_content.SetDeleted();
		}

		public bool Deleted
		{
			get { return _content.IsDeleted; }
		}

		public bool IsEmpty
		{
			get { return _content.Keys.Length == 0; }
		}

		public ScoringKey[] Keys
		{
			get { return _content.Keys; }
		}

		public IScoringRule[] Rules
		{
			get { return _content.Rules; }
		}

		public bool Add(ScoringKey key)
		{
			bool result = _content.Add( key );
			if( result )
			{
            if (_keysModified != null) _keysModified(this, new EventArgs());   // added for notifying event 
            FireUpdatedEvent();
			}
			return result;
		}

		public bool Remove(ScoringKey key)
		{
			bool result = _content.Remove( key );
			if( result )
			{
            if (_keysModified != null) _keysModified(this, new EventArgs());   // added for notifying event 
            FireUpdatedEvent();
         }
			return result;
		}

		/// <summary>
		/// Adding a rule reports no result, so both events are raised on every call, unlike the
		/// Remove methods.
		/// </summary>
		public void Add(IScoringRule rule)
		{
			_content.Add( rule );
         if (_keysModified != null) _keysModified(this, new EventArgs());   // added for notifying event 
         FireUpdatedEvent();
      }

		public bool Remove(IScoringRule rule)
		{
			bool result = _content.Remove( rule );
			if (result)
			{
            if (_keysModified != null) _keysModified(this, new EventArgs());   // added for notifying event 
            FireUpdatedEvent();
         }
			return result;
		}

		public bool Contains(ScoringKey key)
		{
			return _content.Contains( key );			
		}

		public bool IsModified
		{
			get { return ( _content.CompareTo( _revertableContent ) != 0 ); }
		}

		/// <summary>
		/// Example: with snapshot keys {A} and added Derived keys B (10:00) and C (11:00) of the
		/// same type and owner, C is removed first, then B, and the loop ends once the content
		/// matches the snapshot. The removed keys are returned newest first, and only KeysModified
		/// is raised, and only if something was removed.
		/// </summary>
		public ScoringKey[] Revert()
		{
			List<ScoringKey> removed = new List<ScoringKey>();

			if( _revertableContent == null )
			{
				this.Clear();
			}
			else
			{
				ScoringKey lastScoring = null;

				while( _content.CompareTo(_revertableContent) != 0 )
				{
					lastScoring = Find( lastScoring );
					if( lastScoring == null )
					{
						break;
					}
					removed.Add( lastScoring );
					// A non-Derived key is still removed but ends the undo; a Derived key lets it
					// go on to the next newest one.
					if( lastScoring.Type != ScoringType.Derived )
					{
						break;
					}
				}

				if(  (removed.Count > 0) && (_keysModified != null)   )
				{
                _keysModified(this, new EventArgs());   // added for notifying event 
            }
			}
			return removed.ToArray();
		}

		/// <summary>
		/// Picks the newest key absent from the snapshot; when DateCreated values are equal, the
		/// later one in Keys order wins because of &gt;=. It removes and returns that key only on
		/// the first call (lastScoring null) or when it shares Type and Owner with the key removed
		/// before. Otherwise it returns null, which ends Revert's loop.
		/// </summary>
		private ScoringKey Find( ScoringKey lastScoring )
		{
			ScoringKey last = null;
			foreach( ScoringKey key in _content.Keys )
			{
				if( !_revertableContent.Contains( key ) )
				{
					if( (last == null) || key.DateCreated >= last.DateCreated  )
					{
						last = key;
					}
				}
			}

			bool clear =	( (lastScoring  == null) ||
							( (last != null) && ((lastScoring.Type == last.Type) && (lastScoring.Owner == last.Owner)) )
							);

			if( clear )
			{
				_content.Remove( last );
				return last;
			}
         return null;
      }

		public void Clear()
		{
			// Dirtiness is measured before the rebuild, because afterwards the content is Empty.
			// KeysModified fires only if the group held something, while Updated always fires
			// through RebuildContent.
			bool dirty = ( this._content.CompareTo( RevisionContent.Empty ) != 0 );
			this.RebuildContent( RevisionContent.Empty );
			if( dirty && (_keysModified != null) )
			{
            _keysModified(this, new EventArgs());   // added for notifying event
         }
		}

		/// <summary>
		/// Empties only the working content, leaving the snapshot as it was, and raises no event.
		/// </summary>
		public void ClearContent()
		{
			_content.Clear();
		}


		/// <summary>
		/// Clears the target, then copies only the keys and the Tags string into it; each Add on
		/// the target may raise its own events per key.
		/// </summary>
		public void CloneContentTo( ref IScoringGroup group )
		{
			group.ClearContent();
			foreach( ScoringKey key in _content.Keys )
			{
				group.Add( key );
	
			}
			group.Tags = this.Tags;
		}

		/// <summary>
		/// The snapshot is left unchanged, so the group may report IsModified afterwards.
		/// </summary>
		public void CopyCurrentRevisionContentFrom( IRevision other )
		{
			_content = (RevisionContent)other.Content.Clone();
			FireUpdatedEvent();
		}

		/// <summary>
		/// Latest key creation time, or DateTime.MinValue when there are no keys; keys created at
		/// 09:00 and 11:00 give 11:00.
		/// </summary>
		public DateTime DateModified
		{
			get
			{
				DateTime result = DateTime.MinValue;
				foreach( ScoringKey scoring in this.Keys )
				{
					if( scoring.DateCreated > result ) result = scoring.DateCreated;
				}
				return result; 
			}
		}


		/// <summary>
		/// Earliest key creation time, or DateTime.MaxValue with no keys, so on an empty group
		/// DateCreated comes out later than DateModified.
		/// </summary>
		public DateTime DateCreated
		{
			get
			{
				DateTime result = DateTime.MaxValue;
				foreach( ScoringKey scoring in this.Keys )
				{
					if( scoring.DateCreated < result ) result = scoring.DateCreated;
				}
				return result;
			}
		}


		#endregion
	}

}
