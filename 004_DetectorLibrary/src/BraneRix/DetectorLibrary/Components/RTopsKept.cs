/*
 * Carries the newest tops of each polarity from one processing pass to the next. It holds
 * references to the caller's two lists: KeepEndItems moves their last items into private lists,
 * and AddKeptItems moves them back to the front in the same order. For example, with tops A, B, C,
 * D, keeping 2 leaves A, B; if the list is refilled with E, F, restoring gives C, D, E, F.
 */
using System.Collections.Generic;
namespace BraneRix.DetectorLibrary.Components
{
	public class RTopsKept
	{
		private LinkedList<RTop> positiveTopsKept = new LinkedList<RTop>();
		private LinkedList<RTop> negativeTopsKept = new LinkedList<RTop>();
		private LinkedList<RTop> positiveTops;
		private LinkedList<RTop> negativeTops;

		#region Initializer
		public RTopsKept(LinkedList<RTop> positiveTops, LinkedList<RTop> negativeTops)
		{
			this.positiveTops = positiveTops;
			this.negativeTops = negativeTops;
		}
		#endregion

		public void AddKeptItems()
		{
			while (positiveTopsKept.Count != 0)
			{
				positiveTops.AddFirst(new LinkedListNode<RTop>(positiveTopsKept.Last.Value));
				positiveTopsKept.RemoveLast();
			}
			while (negativeTopsKept.Count != 0)
			{
				negativeTops.AddFirst(new LinkedListNode<RTop>(negativeTopsKept.Last.Value));
				negativeTopsKept.RemoveLast();
			}
		}
		/// <summary>
		/// The chosen list must hold at least numberOfItemsToKeep items, because Last is null on an
		/// empty LinkedList.
		/// </summary>
		public void KeepEndItems(int numberOfItemsToKeep, bool isPositive)
		{
			for (int i = 0; i < numberOfItemsToKeep; i++)
			{
				if (isPositive)
				{
					positiveTopsKept.AddFirst(new LinkedListNode<RTop>(positiveTops.Last.Value));
					positiveTops.RemoveLast();
				}
				else
				{
					negativeTopsKept.AddFirst(new LinkedListNode<RTop>(negativeTops.Last.Value));
					negativeTops.RemoveLast();
				}
			}
		}
		public int NumberOfKeptItems(bool isPositive)
		{
			if (isPositive)
				return positiveTopsKept.Count;
			return negativeTopsKept.Count;
		}
		/// <summary>
		/// Requires at least one kept item of that polarity.
		/// </summary>
		public int GetPositionOfFirstTop(bool isPositive)
		{
			if (isPositive)
				return (int)positiveTopsKept.First.Value.Start;
			return (int)negativeTopsKept.First.Value.Start;
		}
	}
}
