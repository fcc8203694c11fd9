using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
	/// <summary>
	/// Stores one stage type per epoch as sorted runs of consecutive epochs with the same type
	/// index. Runs never overlap, and a later Add for an epoch overrides it.
	/// </summary>
	public class StagingContainer
	{
		public StagingContainer(TimeSpan epochDuration)
		{
			_epochDuration = epochDuration;
			_entries = new List<StagingEntry>(1000); 
			_types = new List<MarkerType>();	
		}

		public void Add(DateTime date, MarkerType type)
		{
			lock (_padlock)
			{
				long epoch = StagingEntry.CalculateEpochIndex(date, _epochDuration);
				int typeIndex = TypeIndexFor(type);
				if (_entries.Count == 0)
				{
					_entries.Add(new StagingEntry(typeIndex, epoch, epoch));
					return;
				}
				ItemFinder.Result found = FindExisting(epoch);
				if (found.IsEmpty)
				{//if the new stage isnt adjecnet to an existing block, but are adjecent we only increment the Block range
					// Only the run ending just before is extended. An equal-type run starting just
					// after is not merged, so adjacent runs of the same type may exist.
					ItemFinder.Result prev = FindExisting(epoch - 1);
					if (!prev.IsEmpty && (_entries[prev.Position].TypeIndex == typeIndex))
					{
						_entries[prev.Position].EpochTo = epoch;
						return;
					}		
					//if the stage does not exist, and is not adjecent, we add a stage block to the array
					var newEntry = new StagingEntry(typeIndex, epoch, epoch);
					InsertAtSuggested(newEntry, found.Suggested);
					return;
				}
				var entry = _entries[found.Position];
				if (entry.TypeIndex == typeIndex)
				{
					return; //The entry is already marked!
				}
				if (entry.Count == 1)
				{//If the current segment is one epoch, we just change the marker, without splitting
					entry.TypeIndex = typeIndex;
					return;
				}
				if (entry.EpochFrom == epoch)
				{//new entry is the start of an existing entry. move the start of the existing entry forward and add the new entry, and extend the new entry to the right () new entry is just added before to keep things sorted
					var newExistingPortion = new StagingEntry(entry.TypeIndex, entry.EpochFrom + 1, entry.EpochTo);
					// The existing entry is reused for the new single epoch and the remainder is
					// inserted after it, which keeps the list sorted.
					entry.TypeIndex = typeIndex;
					entry.EpochTo = epoch;
					InsertAtSuggested(newExistingPortion, found.Position + 1);
					return;
				}
				if (entry.EpochTo == epoch)
				{ //new entry is the end of an existing entry. move the existing entry end beck and add
					var newEntry = new StagingEntry(typeIndex, epoch, epoch);
					entry.EpochTo = epoch - 1;
					InsertAtSuggested(newEntry, found.Position + 1);
					return;
				}
				else
				{ //new entry is somewhere "in the middle" of an existing entry. split into three parts
					// Example: the run 5 to 9 of type A with epoch 7 set to B becomes 5 to 6 as A,
					// 7 as B, and 8 to 9 as A.
					var newEntry = new StagingEntry(typeIndex, epoch, epoch);
					var newExistingPortion = new StagingEntry(entry.TypeIndex, epoch + 1, entry.EpochTo);
					entry.EpochTo = epoch - 1;
					InsertAtSuggested(newEntry, found.Position + 1);
					InsertAtSuggested(newExistingPortion, found.Position + 2);				}
				
			}
		}

		public StagingResult Find(Period period, Period.Relation relation, Expression expression)
		{
			lock (_padlock)
			{
				// This is a quick exit when no type stored so far matches the expression.
				if (!_types.Any(expression.Matches))
				{
					return StagingResult.Empty;
				}
				long epochFrom = StagingEntry.CalculateEpochIndex(period.From, _epochDuration);
				long epochTo = StagingEntry.CalculateEpochIndex(period.To, _epochDuration);
				ItemFinder.RangeResult found = ItemFinder.FindRange(_entries.Count, index => _entries[index], entry => epochTo < entry.EpochFrom, entry => epochFrom > entry.EpochTo);
				if (found.IsEmpty)
				{
					return StagingResult.Empty;
				}
				var results = new List<StagingEntry>(found.Count);
				var foundTypes = new HashSet<int>();
				for (int index = found.Start; index <= found.Stop; index++)
				{
					StagingEntry entry = _entries[index];
					if (expression.Matches(_types[entry.TypeIndex]))
					{
						results.Add(entry);
						foundTypes.Add(entry.TypeIndex);
					}
				}
				if (results.Count == 0)
				{
					return StagingResult.Empty;
				}
				//Trim Start and End to Period
				if (results.First().EpochFrom < epochFrom) { results[0] = new StagingEntry(results[0].TypeIndex, epochFrom, results[0].EpochTo); }
				// The first and last runs are clipped to the query epochs; they are replaced, not
				// modified, so the stored runs keep their ranges.
				if (results.Last().EpochTo > epochTo) { int last = results.Count - 1; results[last] = new StagingEntry(results[last].TypeIndex, results[last].EpochFrom, epochTo); }

				return new StagingResult(
					_epochDuration,
					_types.ToArray(),
					results);
			}
		}


		private void InsertAtSuggested(StagingEntry entry, int suggested)
		{
			if (suggested == _entries.Count)
			{
				_entries.Add(entry);
				return;
			}
			_entries.Insert(suggested, entry);
		}
		
		private ItemFinder.Result FindExisting(long epoch)
		{
			return ItemFinder.FindEntry(_entries.Count, index => _entries[index], entry => epoch < entry.EpochFrom, entry => epoch > entry.EpochTo);
		}

		/// <summary>
		/// Types are only appended, never removed, so existing type indexes stay valid.
		/// </summary>
		private int TypeIndexFor(MarkerType type)
		{
			int index = _types.FindIndex(mt => mt.CompareTo(type) == 0);
			if (index < 0)
			{
				_types.Add(type);
				index = _types.Count - 1;
			}
			return index;
		}
		
		private readonly TimeSpan _epochDuration;
		private List<MarkerType> _types;
		private List<StagingEntry> _entries;
		private object _padlock = new object();
	}

	internal class StagingEntry
	{
		public long EpochFrom;
		public long EpochTo;
		public int TypeIndex;

		public StagingEntry(int markerTypeIndex, long epochFrom, long epochTo)
		{
			EpochFrom = epochFrom;
			EpochTo = epochTo;
			TypeIndex = markerTypeIndex;
		}

		public long Count
		{
			get { return EpochTo - EpochFrom + 1; }
		}

		public Period ToPeriod(TimeSpan epochDuration)
		{
			return new Period(
				CalculateDate(EpochFrom, epochDuration),
				CalculateDate(EpochTo + 1, epochDuration));
		}
		
		internal static DateTime CalculateDate(long epoch, TimeSpan epochDuration)
		{
			return DateTime.MinValue + TimeSpan.FromSeconds(epochDuration.TotalSeconds * epoch);
		}
		
		internal static long CalculateEpochIndex(DateTime date, TimeSpan epochDuration)
		{
			// Truncates toward zero, so with 30 s epochs, 0:00:59 past MinValue is epoch 1.
			return (long)((date - DateTime.MinValue).TotalSeconds / epochDuration.TotalSeconds);
		}
	}
}
