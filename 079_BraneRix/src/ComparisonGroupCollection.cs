/*
 * Keeps its own list of ComparisonGroup clones, each added at most once as judged by ==, and
 * gathers the non-null expressions of the stored groups into an array. Unlike BoutGroupCollection
 * it can also be emptied with Clear. Enumeration yields the stored clones in insertion order, not
 * the objects passed to Add.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks;

sealed class ComparisonGroupCollection : IEnumerable<ComparisonGroup>, IEnumerable {
	List<ComparisonGroup> groups;

	internal ComparisonGroupCollection() {
		this.groups = new List<ComparisonGroup>();
	}

	internal void Add(ComparisonGroup group) {
		// A group equal under == to one already held is skipped, so the list never holds two equal
		// groups.
		if (!this.groups.Exists((ComparisonGroup existing) => existing == group)) {
			this.groups.Add(group.Clone());
		}
	}

	internal void Remove(ComparisonGroup group) {
		// Matches by equality because only a clone was stored; removing a group that is not
		// present is a no-op.
		ComparisonGroup comparisonGroup = this.groups.Find((ComparisonGroup existing) => existing == group);
		if (comparisonGroup != null) {
			this.groups.Remove(comparisonGroup);
		}
	}

	/// <summary>
	/// Drops every stored clone, after which GetExpressions returns an empty array.
	/// </summary>
	internal void Clear() {
		this.groups.Clear();
	}

	internal Expression[] GetExpressions() {
		List<Expression> list = new List<Expression>();
		foreach (ComparisonGroup comparisonGroup in this.groups) {
			if (comparisonGroup.Expression != null) {
				list.Add(comparisonGroup.Expression);
			}
		}
		// Groups with a null Expression are skipped, so the array can be shorter than the group
		// count, and it is empty when no group is stored.
		return list.ToArray<Expression>();
	}

	public IEnumerator<ComparisonGroup> GetEnumerator() {
		return this.groups.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return this.groups.GetEnumerator();
	}
}
