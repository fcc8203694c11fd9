using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using System.Linq;

namespace Lorvitor.ScoringEngine.Core
{
	/// <summary>
	/// A class that acts as an add/find-only container. For predictable fast performance
	/// this container refuses remove requests.
	/// The object lock of each instance of this class is to be able to write and read 
	/// to the container at the same time, but only the Lorvitor.ScoringEngine module should read/write to this 
	/// container.
	/// 
	/// The Add method is called by the Repository which adds new data. Make sure the Add method is called for
	/// initial data from orderer by date and time (stream domain and stream firm do not have to order by datetime
	/// however). Thus, always call add ordered by increasing datetimes
	/// </summary>
    public class StagingContainer
    {
		/// <summary>
		/// Length of one epoch slot. Every date is mapped to a whole slot index by dividing elapsed
		/// seconds since DateTime.MinValue by this duration.
		/// </summary>
		private readonly TimeSpan _epochDuration;
		/// <summary>
		/// Distinct marker types, addressed by position. Entries store an index into this list, so
		/// a type must never be removed or reordered once added.
		/// </summary>
		private List<MarkerType> _types;
        /// <summary>
        /// Runs kept sorted by EpochFrom and non-overlapping, so the binary searches in
        /// FindExisting and Find stay valid.
        /// </summary>
        private List<StagingEntry> _entries;
        private object _padlock = new object();

        /// <summary>
        /// Constructor taking the duration of a single epoch. This constructor will not add anything special in terms of
        /// date, entry type, so that you can directly add items using the add method.
        /// </summary>
        public StagingContainer(TimeSpan epochDuration)
        {
			_epochDuration = epochDuration;
            _entries = new List<StagingEntry>(1000); // reserve space for a 1000 entries and hope for the best...
            _types = new List<MarkerType>();
        }

        /// <summary>
        /// The add method for an item with a given entry type.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="type"></param>
        public void Add(DateTime date, MarkerType type)
        {
            lock (_padlock)
            {
                // The date is truncated to its slot, so two dates inside the same slot land on the
                // same epoch.
                long epoch = StagingEntry.CalculateEpochIndex(date, _epochDuration); // AKA epoch
                int typeIndex = TypeIndexFor(type);

                // optimization when new at end of container
                if (_entries.Count == 0)
                {
                    // when first item, we can safely say that it is sorted.
                    _entries.Add(new StagingEntry(typeIndex, epoch, epoch));
                    return;
                }

                // arriving here means we have at least one item in the container
                var result = FindExisting(epoch);

                // The epoch is not covered by any run, so it either extends the run ending just
                // before it or starts a new one-slot run.
                if (result.IsEmpty)
                {
                    // arriving here means that we either need to add new entry at SUGGESTED position for 
                    // date is outside a range OR merge into the entry that ends at the previous epoch.
                    var previous = FindExisting(epoch - 1);

                    // If the epoch date is adjacant to the previous entry and the entry type is thesame we
                    // extend this entry.
                    if (!previous.IsEmpty && _entries[previous.Position].TypeIndex == typeIndex)
                    {
                        // Only the run ending at epoch - 1 is extended. A run starting at epoch +
                        // 1 is not merged backwards, so same-type neighbours can remain as
                        // separate runs.
                        _entries[previous.Position].EpochTo = epoch;
                        return;
                    }

                    // not adjacant, so we need to insert a new entry
                    StagingEntry entry = new StagingEntry(typeIndex, epoch, epoch);
                    InsertAtSuggested(entry, result.Suggested);
                    return;
                }

				// arriving here means that we are in a range, so an entry already holds a marker for this epoch
				StagingEntry existEntry = _entries[result.Position];

				// entry in range and types thesame -> indicates that we have an duplicate - skipping...
				if (typeIndex == existEntry.TypeIndex) return;

				// single item with different type -> fix quickly
				if (existEntry.Count == 1)
                {
                    // A one-slot run can simply take the new type in place. Adjacent runs of the
                    // same type are not merged here.
                    existEntry.TypeIndex = typeIndex;
                    return;
                }

                // at this point we have a range of more than 1 item
                // possible cases:
                //  1. at beginning of range -> fix quickly
                //  2. at end of range -> fix quickly
                //  3. at middle range -> split range in two and insert new entry in between

                // at beginning of range?
                if (existEntry.EpochFrom == epoch)
                {
					// create a second entry with epochs shifted 1. insert after actual position
					StagingEntry entry2 = new StagingEntry(existEntry.TypeIndex, existEntry.EpochFrom + 1, existEntry.EpochTo);

					// fix this entry
					existEntry.TypeIndex = typeIndex;
					existEntry.EpochTo = epoch;

					// insert new range
					InsertAtSuggested(entry2, result.Position + 1);
                    // The original run now covers only the first slot with the new type, and the
                    // remainder of the old type follows it.
                    return;
                }

                // at end of range?
                if (existEntry.EpochTo == epoch)
                {
                    // create a second entry for the last epoch. insert after actual position
                    StagingEntry entry2 = new StagingEntry(typeIndex, epoch, epoch);

                    // fix this entry
                    existEntry.EpochTo = epoch-1;

                    // insert new range
                    InsertAtSuggested(entry2, result.Position + 1);
                    // The run is shortened by one slot, and the new one-slot run is inserted right
                    // after it to keep the order.
                    return;
                }

                // in middle of an range

                // create entry 2 ( after 1)
                StagingEntry entry3 = new StagingEntry(typeIndex, epoch, epoch);

                // Create entry 3 ( after 2)
                StagingEntry entry4 = new StagingEntry(existEntry.TypeIndex, epoch + 1, existEntry.EpochTo);

                // fix this entry
                existEntry.EpochTo = epoch - 1;

                // insert new range
                InsertAtSuggested(entry3, result.Position + 1);
				// The positions are taken after the first insert, so entry4 goes directly after
				// entry3. For example, the run 5..9 with epoch 7 becomes 5..6, 7..7, 8..9.
				InsertAtSuggested(entry4, result.Position + 2);
            }
        }

		/// <summary>
		/// A method to find a set of markertypes within a period given the relation and a expression.
		/// The relation is NOT canceled out to provide better/faster support for grids, however, returned
		/// periods are adjusted to the period.
		/// </summary>
		public StagingResult Find(Period period, Period.Relation relation, Expression expression)
        {
			lock (_padlock)
			{
				// first make sure we actually do have types that match the expression
				if (!_types.Any(expression.Matches)) return StagingResult.Empty;

				// shift to epoch indexes
				long epochFrom = StagingEntry.CalculateEpochIndex(period.From, _epochDuration);
				// Both bounds are slot indexes, so a period ending exactly on a slot boundary
				// still includes the slot that starts at To.
				long epochTo = StagingEntry.CalculateEpochIndex(period.To, _epochDuration);

				// create quick accessor
				int count = _entries.Count;
				Func<int, StagingEntry> entryAccessor = index => _entries[index];
				// The first predicate drops runs starting after the window and the second drops
				// runs ending before it, which leaves the contiguous block of overlapping runs.
				var entries = ItemFinder.FindRange(count, entryAccessor, e => epochTo < e.EpochFrom, e => epochFrom > e.EpochTo);
				if (entries.IsEmpty) return StagingResult.Empty;

				// capture all entries within range that also match the expression
				var foundEntries = new List<StagingEntry>(entries.Count);
				var foundTypes = new HashSet<int>();
				for (int i = entries.Start; i <= entries.Stop; ++i)
				{
					StagingEntry entry = _entries[i];
					// The type check runs per run, so the result may hold gaps where runs of
					// non-matching types were skipped.
					if (!expression.Matches(_types[entry.TypeIndex])) continue;
					foundEntries.Add(entry);
					foundTypes.Add(entry.TypeIndex);
				}
				if (foundEntries.Count == 0) return StagingResult.Empty;

				// adjust ranges to the specified period from and to
				StagingEntry first = foundEntries.First();
				// Only the outermost kept runs are clipped. New objects are created so the stored
				// runs stay unchanged. For example, the run 3..10 with the window 5..8 yields
				// 5..10 first and then 5..8 if it is also the last.
				if (first.EpochFrom < epochFrom) foundEntries[0] = new StagingEntry(first.TypeIndex, epochFrom, first.EpochTo);
				StagingEntry last = foundEntries.Last();
				if (last.EpochTo > epochTo) foundEntries[foundEntries.Count - 1] = new StagingEntry(last.TypeIndex, last.EpochFrom, epochTo);

				Func<int, MarkerType> typeAccessor = i => _types[i];
				// Types are handed over in the order of the set, and the entries keep their
				// container type indexes. StagingResult indexes its types array with those
				// indexes, so this pairing only lines up when the found indexes form the set
				// 0..n-1 in order.
				var  result = new StagingResult(_epochDuration, foundTypes.Select(typeAccessor).ToArray(), foundEntries);
				return result;
			}
		}

		/// <summary>
		/// Appending at the end avoids the shift cost of Insert in the common case of time-ordered
		/// adds.
		/// </summary>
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
			int count = _entries.Count;
			Func<int, StagingEntry> entryAccessor = index => _entries[index];
			// The result is empty when no run contains the epoch. In that case Suggested gives the
			// insert position that keeps the order.
			return ItemFinder.FindEntry(count, entryAccessor, entry => epoch < entry.EpochFrom, entry => epoch > entry.EpochTo);
		}

		private int TypeIndexFor(MarkerType type)
		{
			// Types are matched by CompareTo rather than by reference, so equal types share one
			// index.
			int typeIndex = _types.FindIndex(mt => mt.CompareTo(type) == 0);
			if (typeIndex < 0)
			{
				_types.Add(type);
				typeIndex = _types.Count - 1;
			}
			return typeIndex;
		}
	}
}
