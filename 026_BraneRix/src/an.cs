using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.ComponentModel;

/// <summary>
///  Wraps a <see cref="IScoring"/> instance and removes markers overlapping a marker before it is added.
/// </summary>
internal sealed class MarkerScoring : IAddMarkers, IAddRemoveMarkers, IClearable, IScoring
{
	readonly IScoring scoring;
	IMarkerQuery queryInterface;

	/// <summary>
	/// The container serves as the overlap query until SetMarkerQuery installs another one.
	/// </summary>
	public MarkerScoring( IMarkerContainer container, ScoringKey key ) {
		this.scoring = new Lorvitor.ScoringEngine.Core.Scoring( container, key );
		this.queryInterface = container;
	}

	/// <summary>
	/// The new query only affects later Add calls, and it must support IFinder or the cast in Add
	/// throws.
	/// </summary>
	internal void SetMarkerQuery( IMarkerQuery query ) {
		this.queryInterface = query;
	}

	#region IScoring Members

	public DateTime DateCreated {
		get { return scoring.DateCreated; }
	}

	public ScoringKey Key {
		get { return scoring.Key; }
	}

	#endregion

	#region IAddMarkers Members

	/// <summary>
	/// Markers that overlap the new one are removed first, so the wrapped scoring never holds the
	/// new marker together with one it overlaps.
	/// </summary>
	public void Add( Marker markerToAdd ) {
		// A null marker is rejected before any removal takes place.
		if ( markerToAdd == null )
			throw new ArgumentNullException();

		// The query searches over the new marker's period with a union relation, and this
		// expression decides which of the markers found there count as overlapping.
		var expr = Lorvitor.ScoringEngine.Core.MarkersExtensions.OverlapExpression( markerToAdd );

		// remove overlapping markers found by the query
		foreach ( var markerToRemove in ( (IFinder) queryInterface ).Find( markerToAdd.Period, Period.Relation.Union, expr ).ToMarkers() )
			( (IAddRemoveMarkers) scoring ).Remove( markerToRemove );

		( (IAddMarkers) scoring ).Add( markerToAdd );
	}

	#endregion

	#region IAddRemoveMarkers Members

	public event EventHandler Cleared;

	public void Remove( Marker markerToRemove ) {
		( (IAddRemoveMarkers) scoring ).Remove( markerToRemove );
	}

	/// <summary>
	/// The wrapped scoring is cleared before Cleared is raised, so handlers see the empty state.
	/// </summary>
	public void Clear() {
		( (IAddRemoveMarkers) scoring ).Clear();

		// The handler is copied to a local so that an unsubscribe on another thread between the
		// null check and the call cannot cause a null call.
		var cle = Cleared;
		if ( cle != null )
			cle( this, new EventArgs() );
	}

	#endregion
}

/// <summary>
/// A range of consecutive markers within a list of markers.
/// </summary>
internal sealed class MarkerRange
{
	int firstMarker;
	int lastMarker;
	IList<Marker> markers;
	Period groupingPeriod;

	public MarkerRange( int startIndex, IList<Marker> markers )
		: this( startIndex, startIndex, markers ) {
	}

	/// <summary>
	/// Creates a range of markers from the first to the last specified index
	/// </summary>
	public MarkerRange( int firstMarker, int lastMarker, IList<Marker> markers ) {
		Reset( firstMarker, lastMarker, markers );
	}


	/// <summary>
	/// Covers a single marker and copies its period right away; the union here is just that period.
	/// </summary>
	internal void Reset( int firstMarker, IList<Marker> markers ) {
		this.firstMarker = firstMarker;
		this.lastMarker = firstMarker;
		this.markers = markers;
		this.groupingPeriod = markers[ firstMarker ].Period.Clone();
	}

	/// <summary>
	/// The period is left null and is computed by GetPeriod on first use.
	/// </summary>
	internal void Reset( int firstMarker, int lastMarker, IList<Marker> markers ) {
		this.firstMarker = firstMarker;
		this.lastMarker = lastMarker;
		this.markers = markers;
		this.groupingPeriod = null;
	}

	/// <summary>
	/// Returns the original markers list that this instance is based on.
	/// </summary>
	public IList<Marker> GetMarkers() {
		return this.markers;
	}

	/// <summary>
	/// Gets the marker at the specified index within the original markers list.
	/// </summary>
	public Marker this[ int index ] {
		get { return markers[ index ]; }
	}

	/// <summary>
	/// Returns the first marker in this range.
	/// </summary>
	public Marker GetStartMarker() {
		return markers[ firstMarker ];
	}

	/// <summary>
	/// Returns the last marker in this range.
	/// </summary>
	public Marker GetEndMarker() {
		return markers[ lastMarker ];
	}

	/// <summary>
	/// Gets the index of the first marker.
	/// </summary>
	public int GetStartIndex() {
		return firstMarker;
	}

	/// <summary>
	/// Gets the index of the last marker.
	/// </summary>
	public int GetEndIndex() {
		return lastMarker;
	}

	/// <summary>
	/// Gets a Period instance that is the union of the set of markers in this range.
	/// </summary>
	public Period GetPeriod() {
		// The union is cached after the first call, and Extend keeps the cached value up to date.
		if ( groupingPeriod == null && GetCount() > 0 ) {
			groupingPeriod = Period.Empty;
			for ( int i = firstMarker; i <= lastMarker; i++ ) {
				groupingPeriod = Period.Union( groupingPeriod, markers[ i ].Period );
			}
		}
		return groupingPeriod;
	}

	/// <summary>
	/// Expands the marker range by one marker.
	/// </summary>
	public void Extend() {
		// Nothing checks that the next index exists, so the caller must make sure one more marker
		// follows in the list.
		lastMarker++;
		if ( groupingPeriod != null ) {
			groupingPeriod = Period.Union( groupingPeriod, markers[ lastMarker ].Period );
		}
	}

	/// <summary>
	/// Gets the amount of markers included in this range
	/// </summary>
	public int GetCount() {
		// Both ends are inclusive, so indexes 3 to 5 give a count of 3.
		return (lastMarker - firstMarker) + 1;
	}
}
