using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Int32 = System.Int32;
using String = System.String;


namespace BraneRix.ComponentModel
{
	#region MarkerResults

	/// <summary>
	/// Defines a method that returns if a marker meets a set of criteria.
	/// </summary>
	public delegate bool MarkerComparisonDelegate(Marker input);

	/// <summary>
	/// Defines a method that takes a marker and returns a modified version of the marker.
	/// </summary>
	/// <param name="input">A source <see cref="Marker"/>.</param>
	/// <returns>A source or modified <see cref="Marker"/>.</returns>
	public delegate Marker MarkerTransformDelegate(Marker input);

	/// <summary>
	/// A collection of markers for a single session and typically from a single perspective
	/// Generic collection of strongly typed markers.
	/// </summary>
	public interface IMarkerResults : System.Collections.Generic.IEnumerable<Marker>
	{
		/// <summary>
		/// Removes all markers from the instance.
		/// </summary>
		void Clear();

		/// <summary>
		/// Determines whether the instance has a specified marker.
		/// </summary>
		/// <param name="marker">The specified marker.</param>
		/// <returns>True if the item is contained, otherwise False.</returns>
		bool Contains(Marker marker);

		/// <summary>
		/// Gets the marker at the given index.
		/// </summary>
		/// <param name="index">The index</param>
		/// <returns>The marker.</returns>
		Marker this[int index] { get; }

		/// <summary>
		/// Gets the number of markers contained.
		/// </summary>
		/// <value>The number of markers contained.</value>
		int Count { get; }

		/// <summary>
		/// Gets the keys of the marker types contained in this instance.
		/// </summary>
		/// <value>The keys of the marker types in this instance.</value>
		MarkerKey[] Keys { get; }

		/// <summary>
		/// Converts this instance to a collection of periods. Uses the items Start and End times.
		/// </summary>
		/// <returns>A <see cref="Periods"/> collection.</returns>
		Periods ToPeriods();

		/// <summary>
		/// Converts this instance to a collection of periods. Useful when serializing to an API.
		/// </summary>
		/// <param name="enclosing">The recording enclosing the markers in this instance.</param>
		/// <returns>A <see cref="Periods"/> collection.</returns>
		Periods ToPeriods(Period enclosing);

		/// <summary>
		/// Gets the markers overlapping between this instance and another.
		/// </summary>
		/// <param name="results">Another marker result.</param>
		/// <returns>A new instance of MarkerResults.</returns>
		IMarkerResults GetOverlapping(IMarkerResults results);

		/// <summary>
		/// Gets the markers overlapping between this instance and another with the same type.
		/// Overlapping is done for markers of the same type only. This method can be useful to determin the number of marker overlaps while filtering
		/// out for example window rejections at the same time.
		/// </summary>
		/// <param name="results">Another marker result.</param>
		/// <returns>A new instance of MarkerResults.</returns>
		IMarkerResults GetOverlappingOfSameType(IMarkerResults results);

		/// <summary>
		/// Gets the last marker that starts before a specified date. Useful if searching a previous marker of a specific type.
		/// </summary>
		/// <param name="to">Search markers that starts up to this date and time.</param>
		/// <param name="markerType">The marker type.</param>
		/// <returns></returns>
		Marker FindLast(DateTime to, string markerType);

		/// <summary>
		/// Gets the first Marker in the MarkerResults.
		/// </summary>
		Marker First { get; }
		/// <summary>
		/// Gets the last Marker in the MarkerResults.
		/// </summary>
		Marker Last { get; }

		/// <summary>
		/// Merges markers if they are adjacent.
		/// Markers of the same type are merged no matter what.
		/// Artifact merging can be customize with "MergeOverlap" project tags
		/// </summary>
		void MergeAdjacent();

		/// <summary>
		/// Merges adjacent markers.
		/// </summary>
		/// <param name="ignoreType">If markers of the same type should be merged too.</param>
		void MergeAdjacent(bool ignoreType);

		/// <summary>
		/// Merges markers if they are adjacent.
		/// Markers of the same type or super type of the second instance are merged no matter what.
		/// Artifact merging can be customize with "MergeOverlap" project tags
		/// </summary>
		/// <param name="superType">Super type</param>
		void MergeAdjacent(TypeName superType);

		/// <summary>
		/// Determines whether the specified marker overlaps with any other marker in this instance with Relation.Overlap relation.
		/// </summary>
		/// <param name="marker">The marker.</param>
		/// <returns>True if the marker overlaps with any other marker.</returns>
		bool Overlaps(Marker marker);

		/// <summary>
		/// Determines whether the specified marker overlaps with any other marker in this instance with given relation.
		/// </summary>
		/// <param name="marker">The marker.</param>
		/// <param name="relation">The spatial relation the markers must have to overlap.</param>
		/// <returns></returns>
		bool Overlaps(Marker marker, Period.Relation relation);

		/// <summary>
		/// Removes a specified marker from the instance.
		/// </summary>
		/// <remarks>The query uses only the marker type and the from and to dates.</remarks>
		/// <param name="marker">The marker.</param>
		void RemoveMatching(Marker marker);

		/// <summary>
		/// Removes from this instance all markers that are equal to markers in another instance.
		/// </summary>
		/// <remarks>The query uses only the marker type and the from and to dates.</remarks>
		/// <param name="comparison">Another set of markers.</param>
		void RemoveMatching(IMarkerResults comparison);

		/// <summary>
		/// Removes from this instance all markers that overlap with markers in another instance.
		/// </summary>
		/// <param name="comparison">Another set of markers</param>
		void RemoveOverlapping(IMarkerResults comparison);

		/// <summary>
		/// Removes from this instance all markers that are meet a given condition.
		/// </summary>
		/// <param name="comparison">A <see cref="MarkerComparisonDelegate"/>.</param>
		void RemoveIf(MarkerComparisonDelegate comparison);

		/// <summary>
		/// Transforms the details of all markers that meet a given condition.
		/// </summary>
		/// <param name="comparison">A comparison delegate that is supplied with each marker in the instance</param>
		/// <param name="transform">A transformation delegate that is applied to all markers that meet the condition if the marker meets the condition</param>
		/// <returns>The number of markers affected.</returns>
		int TransformIf(MarkerComparisonDelegate comparison, MarkerTransformDelegate transform);

		/// <summary>
		/// Gets the marker results in reversed order.
		/// </summary>
		/// <value>The reversed order of the marker results.</value>
		System.Collections.Generic.IEnumerable<Marker> Reversed { get; }
	}

	#endregion
	#region Perspectives

	/// <summary>
	/// Represents a scored signal as a collection of markers. 
	/// </summary>
	public interface IPerspective : IReadableMarkers
	{
		/// <summary>
		/// Finds all markers that matches the passed conditions.
		/// </summary>
		/// <param name="action">The action used to select the right scoring ruleset.</param>
		/// <param name="periods">Other periods used during analysis.</param>
		/// <param name="relation">The spatial relation between <paramref name="periods"/> and the markers.</param>
		/// <param name="expression">Only retrieve markers representing this expression</param>
		/// <returns>The result of the query.</returns>
		IMarkerResults Find(ScoreAction action, Periods periods, Period.Relation relation, Expression expression);

		/// <summary>
		/// Returns all markers that starts after the given date.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <param name="expression">Only retrieve markers representing this expression</param>
		/// <returns>The result of the query.</returns>
		IMarkerResults Find(Period period, Expression expression);

		/// <summary>
		/// Returns the list of markers whos expression matches the given <paramref name="expression"/>.
		/// </summary>
		/// <param name="expression">The expression.</param>
		/// <returns>The list of markers.</returns>
		IMarkerResults Find(Expression expression);

		/// <summary>
		/// Returns all markers that starts after the given date, happens between the given times, or ends before the given date.
		/// </summary>
		/// <param name="period">The period.</param>
		/// <returns>The query result.</returns>
		IMarkerResults Find(Period period);

		/// <summary>
		/// Finds all markers in the instance.
		/// </summary>
		/// <returns>The query result.</returns>
		IMarkerResults Find();

		/// <summary>
		/// Determines whether a specific perspective is stale (not valid). This can happen if the resultset is in an
		/// unconsistent state and need to be updated. Note that since the marker repository uses events to notify observers
		/// about marker updates, this would only really happens when the repository is restored after a crash.
		/// </summary>
		/// <param name="date">The date.</param>
		/// <returns>True if stale, otherwise False.</returns>
		bool ModifiedSince(DateTime date);
	}
	#endregion


	/// <summary>
	/// Maintains a collection of perspectives that has been applied to a resultset. All markers are identifiable through
	/// a unique identifier that consists of multiple keys and an index into the perspective chain.
	/// </summary>
	public interface IPerspectives
	{
		/// <summary>
		/// Determines whether a scoring ruleset defined by the provided key combination exists.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>True if defined, otherwise false.</returns>
		bool Exists(ScoringKey key);

		/// <summary>
		/// Creates a perspective based on the provided completely qualified scoring ruleset and applies it. 
		/// </summary>
		/// <param name="key">The unique key that identifies the scoring ruleset to apply.</param>
		/// <returns>A collection of all markers for a given scoring ruleset and a stack of its perspectives.</returns>
		IPerspective Open(ScoringKey key);

		/// <summary>
		/// Creates a perspective of a subset of markers in a parent perspective, based on their scoring ruleset.
		/// </summary>
		/// <param name="perspective">The parent perspective.</param>
		/// <param name="type">A marker type locating the subset in the parent perspective.</param>
		/// <returns>A new perspective instance or null if the subset is empty.</returns>
		IPerspective Open(IPerspective perspective, MarkerType type);

		/// <summary>
		/// Creates a collection based on markers with keys in an existing scoring group.
		/// </summary>
		/// <param name="group">The scoring group.</param>
		/// <returns>A collection of markers.</returns>
		IPerspective Open(IScoringGroup group);

		/// <summary>
		/// Creates a layered perspective. Clone all markers with the same scoring keys from "back" to "front" provided they don't already exist.
		/// </summary>
		/// <param name="front">Perspective to put in front of 'back'.</param>
		/// <param name="back">Perspective to put behind 'front'.</param>
		/// <returns>A new perspective with markers from the parent perspective with the following exception - markers that occupies the same time range as markers in the child perspective are eclipsed.</returns>
		IPerspective OpenLayered(IPerspective front, IPerspective back);

		/// <summary>
		/// Close the specified perspective and frees all allocated resources.
		/// </summary>
		/// <param name="perspective">The perspective.</param>
		void Close(IPerspective perspective);
	}
}
