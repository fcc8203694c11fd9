/*
 * Keeps the scoring groups of one IScorings source, looked up by name. Stored names come from its
 * non-deleted revisions, while groups created here or opened through the indexer are cached in a
 * list. The indexer returns the cached group when there is one; otherwise it wraps the matching
 * revision's content in a new ScoringGroup and caches that, so later lookups return the same
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ScoringEngine.Groups;

internal sealed class ScoringGroupSet : IScoringGroups
{
	readonly IScorings scorings;
	/// <summary>
	/// Holds the groups from New(name) and from the indexer until Remove takes them out.
	/// </summary>
	readonly List<IScoringGroup> openedingGroups;

	internal ScoringGroupSet( IScorings scorings ) {
		this.scorings = scorings;
		this.openedingGroups = new List<IScoringGroup> ();
	}

	public int Count {
		get {
			var names = Names;
			var c = names.Length;

			// For example, with three stored names and a modified active group named "X" that is
			// not stored, Count returns 4.
			bool activeGroupExists = scorings.Active.Group.IsModified &&
			                         scorings.Active.Group.Name != String.Empty &&
			                         !names.Contains( scorings.Active.Group.Name );
			if ( activeGroupExists )
				c++;

			return c;
		}
	}

	public IScoringGroup New() {
		return new ScoringGroup( RevisionContent.Empty );
	}

	/// <summary>
	/// Throws when a stored, non-deleted revision or an opened, non-deleted group already has this name.
	/// </summary>
	public IScoringGroup New( string name ) {
		// Stored names are matched with ==, and the names of opened groups are compared ordinally;
		// deleted opened groups are skipped.
		if ( Contains( name ) || openedingGroups.Any( g => !g.IsDeleted && String.Compare( g.Name, name, StringComparison.Ordinal ) == 0 ) )
			throw new Exception( Strings.ScoringGroupExists );

		var group = new ScoringGroup ();
		group.Name = name;
		openedingGroups.Add( group );
		return group;
	}

	public IScoringGroup Open( string name ) {
		if ( !Contains( name ) )
			throw new ArgumentOutOfRangeException( Strings.Name, String.Format( Strings.ScoringGroupDoesNotExist, name ) );

		return this[ name ];
	}

	/// <summary>
	/// The name must belong to a revision, as Open checks; the revision search does not skip
	/// deleted ones and takes the first match.
	/// </summary>
	public IScoringGroup this[string name] {
		get {
			// opened
			var group = openedingGroups.Find( g => g.Name == name );
			if ( group != null )
				return group;

			// from base revisions
			var foundRevision = scorings.Revisions.FirstOrDefault( r => r.Content.Name == name );
			var openedGroup = new ScoringGroup( foundRevision.Content );
			openedingGroups.Add( openedGroup );

			return openedGroup;
		}
	}

	public string[] Names {
		get {
			return scorings.Revisions
					.Where( r => !r.Content.IsDeleted )
					.Select( r => r.Content.Name )
					.ToArray();
		}
	}

	public bool Contains( string name ) {
		return Names.Any( group => group == name );
	}

	public bool ContainsMatch( string pattern ) {
		return false;
	}

	internal IEnumerable<IScoringGroup> GetGroups() {
		return openedingGroups;
	}

	internal void Remove( IScoringGroup scoringGroup ) {
		// Uses reference equality and removes only the first match; an unknown group is ignored.
		var index = openedingGroups.FindIndex( s => s == scoringGroup );
		if (index < 0)
			return;

		openedingGroups.RemoveAt( index );
	}
}
