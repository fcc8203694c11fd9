using System;
namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Pairs a tag with a count that the string constructor starts at 1. Entries sort by tag, then
	/// by ascending count.
	/// </summary>
	public class TagEntry : IComparable<TagEntry>
	{
		public int Count;
		public string Tag;
		public TagEntry()
		{
		}
		public TagEntry(string tag)
		{
			this.Tag = tag;
			this.Count = 1;
		}
		public int CompareTo(TagEntry other)
		{
			// A null Tag on this entry or a null other throws; equal tags fall back to comparing
			// counts.
			int comparison = this.Tag.CompareTo(other.Tag);
			if (comparison == 0)
			{
				comparison = this.Count.CompareTo(other.Count);
			}
			return comparison;
		}
	}
}
