/*
 * Keeps its own list of BoutGroup objects, each added at most once as judged by the == operator,
 * and collects the non-null expressions of the stored groups into an array. Add stores the result
 * of Clone rather than the argument, so both Add and Remove find matches by comparison, never by
 * the caller's reference.
 */
using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Tasks;

sealed class BoutGroupCollection : IEnumerable<BoutGroup>, IEnumerable {
	List<BoutGroup> groups;

	internal BoutGroupCollection() {
		this.groups = new List<BoutGroup>();
	}

	internal void Add(BoutGroup group) {
		// A group equal under == to one already held is ignored, so repeated Add calls with the
		// same group leave the count unchanged.
		if (!this.groups.Exists((BoutGroup existing) => existing == group)) {
			this.groups.Add(group.Clone());
		}
	}

	internal void Remove(BoutGroup group) {
		// The argument was never stored itself, so Remove finds the stored clone that compares
		// equal; if there is none, the call does nothing.
		BoutGroup boutGroup = this.groups.Find((BoutGroup existing) => existing == group);
		if (boutGroup != null) {
			this.groups.Remove(boutGroup);
		}
	}

	internal Expression[] GetExpressions() {
		List<Expression> list = new List<Expression>();
		foreach (BoutGroup boutGroup in this.groups) {
			if (boutGroup.Expression != null) {
				list.Add(boutGroup.Expression);
			}
		}
		return list.ToArray();
	}

	public IEnumerator<BoutGroup> GetEnumerator() {
		return this.groups.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return this.groups.GetEnumerator();
	}
}
