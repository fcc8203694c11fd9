/*
 * Lazily yields the items of m_amplitudesCollection from last to first, leaving the collection
 * unchanged.
 */
using System.Collections.Generic;

internal sealed partial class ReverseItemSequence : IEnumerable<SelectedRange> {
	internal IEnumerable<SelectedRange> Reversed() {
		for (int i = this.m_amplitudesCollection.Count - 1; i >= 0; i--) {
			yield return this.m_amplitudesCollection[i];
		}
		yield break;
	}
}
