/*
 * Turns a recording into PAP periods once, in the constructor, and then builds views per mode only
 * when they are read. The constructor chooses where the periods come from. Each summary property
 * filters those periods to the selected ones and keeps one mode's period type. It then merges
 * neighbouring periods with equal settings into sequences. Both the per-mode array and its
 * sequences are cached on first read and reused after that.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using TimeSpan = System.TimeSpan;

namespace BraneRix.Statistics.PAP
{
	using Periods = Lorvitor.ComponentModel.Periods;

	public class PapStatistics
	{
		/// <summary>
		/// Holds every period the constructor found, across all modes. HasOxygen and HasPressure
		/// read this list unfiltered, while the summaries first filter it by _selectedPeriods.
		/// </summary>
		List<PapPeriod> _periods = new List<PapPeriod>();
		/// <summary>
		/// Any sequence whose Periods.Duration is under three minutes is dropped from every
		/// summary.
		/// </summary>
		readonly TimeSpan _minimalPeriodLength = TimeSpan.FromMinutes(3);

		/// <summary>
		/// These per-mode period arrays and their merged sequences stay null until the matching
		/// property is first read.
		/// </summary>
		CPapPeriod[] _cPeriods;
		BiPapPeriod[] _biPeriods;
		ASVPapPeriod[] _asvPeriods;
		AutoSetPapPeriod[] _autoSetPeriods;
		ASVAutoPapPeriod[] _asvAutoPeriods;
		CustomPapPeriod[] _customPeriods;
		CPapPeriods[] _cPapSequences;
		BiPapPeriods[] _biPapSequences;
		ASVPapPeriods[] _asvPapSequences;
		AutoSetPapPeriods[] _autoSetPapSequences;
		ASVAutoPapPeriods[] _asvAutoPapSequences;
		CustomPapPeriods[] _customPapSequences;
		BiPapPeriods[] _bPapSequences;
		Periods _selectedPeriods;
		readonly bool _isPrimary = true;
		private readonly bool _isManual = false;

		public PapStatistics(IRecording recording, System.Func<string, ISignalGroup> getGroup, Periods selectedPeriods)
		{
			_selectedPeriods = selectedPeriods;
			// Manual-mode events take priority: when present, periods come only from them and the
			// Tx and signal paths are skipped.
			_isManual = PapStatisticsHelper.HasManualModeEvents(recording);
			if (IsManual)
			{
				_periods = PapStatisticsHelper.CalculateFromManualEvents(recording, _selectedPeriods);
			}
			else
			{
				// Tx mode events are preferred; only without them are periods rebuilt from the
				// recording's signals through getGroup.
				_periods = PapStatisticsHelper.HasTxModeEvents(recording)
					? PapStatisticsHelper.CalculatePapPeriodsFromTxEvents(recording, _selectedPeriods)
					: PapStatisticsHelper.CalculatePapPeriodsFromSignals(recording.Signals, getGroup, _selectedPeriods);
				// If neither source yields a period but O2 events exist, the manual-event
				// calculation is tried instead, while IsManual stays false.
				if (_periods.Count == 0 && PapStatisticsHelper.HasO2Events(recording))
				{
					_periods = PapStatisticsHelper.CalculateFromManualEvents(recording, _selectedPeriods);
				}
			}
		}

		public bool IsPrimary { get { return _isPrimary; } }
		public bool IsManual { get { return _isManual; } }

		/// <summary>
		/// Each mode's selected periods and their runs of equal settings, worked out on first use.
		/// </summary>
		public CPapPeriods[] CPapSummary => _cPapSequences ?? (_cPapSequences = CombineToUniquePapSequences(_cPeriods ?? (_cPeriods = CreatePeriodsFromPapPeriods<CPapPeriod>()), p => new CPapPeriods(p)));
		/// <summary>
		/// Holds the single BiPAP periods before merging; BPapSummary merges this same cached
		/// array.
		/// </summary>
		public BiPapPeriod[] BPapSequence => _biPeriods ?? (_biPeriods = CreatePeriodsFromPapPeriods<BiPapPeriod>());
		public BiPapPeriods[] BPapSummary => _biPapSequences ?? (_biPapSequences = CombineToUniquePapSequences(BPapSequence, p => new BiPapPeriods(p)));
		public ASVPapPeriods[] ASVSummary => _asvPapSequences ?? (_asvPapSequences = CombineToUniquePapSequences(_asvPeriods ?? (_asvPeriods = CreatePeriodsFromPapPeriods<ASVPapPeriod>()), p => new ASVPapPeriods(p)));
		public ASVAutoPapPeriods[] ASVAutoSummary => _asvAutoPapSequences ?? (_asvAutoPapSequences = CombineToUniquePapSequences(_asvAutoPeriods ?? (_asvAutoPeriods = CreatePeriodsFromPapPeriods<ASVAutoPapPeriod>()), p => new ASVAutoPapPeriods(p)));
		public AutoSetPapPeriods[] AutoSetSummary => _autoSetPapSequences ?? (_autoSetPapSequences = CombineToUniquePapSequences(_autoSetPeriods ?? (_autoSetPeriods = CreatePeriodsFromPapPeriods<AutoSetPapPeriod>()), p => new AutoSetPapPeriods(p)));
		public CustomPapPeriods[] CustomPapSummary => _customPapSequences ?? (_customPapSequences = CombineToUniquePapSequences(_customPeriods ?? (_customPeriods = CreatePeriodsFromPapPeriods<CustomPapPeriod>()), p => new CustomPapPeriods(p)));

		public bool HasOxygen { get { return _periods.Any(period => period.HasOxygen); } }
		public bool HasPressure { get { return _periods.Any(period => period.HasPressure); } }

		T[] CreatePeriodsFromPapPeriods<T>() where T : PapPeriod
		{
			// Keeps only periods whose runtime type is T or derives from T: `as` gives null for
			// other modes, and the where clause drops those.
			return (from period in PapStatisticsHelper.FilterPapPeriods(_periods, _selectedPeriods)
					select period as T
				into period
					where period != null
					select period).ToArray();
		}

		/// <summary>
		/// Combines period from all sequences with the same values and extra parameters into one long sequence. This makes it easier for us to evaluate the periods.
		/// </summary>
		/// <typeparam name="T">Type of period, eg; BiPapPeriod</typeparam>
		/// <typeparam name="T1">Type of period sequence, eg: BiPapPeriods</typeparam>
		/// <param name="papPeriods">List of pap periods of type T</param>
		/// <param name="creator">Function that creates period sequence T1 from period of type T</param>
		/// <returns>Collection of pap period sequences of type T1</returns>
		T1[] CombineToUniquePapSequences<T, T1>(IEnumerable<T> papPeriods, System.Func<T, T1> creator) where T : PapPeriod where T1 : PapPeriods<T>
		{
			// Copying to a new list lets the sort leave the cached source array in its original
			// order.
			var periods = papPeriods.ToList();
			// The order comes from PapPeriod.CompareTo, and the merge below relies on it.
			periods.Sort((a, b) => a.CompareTo(b));
			var sequences = new List<T1>();
			foreach (T periodItem in periods)
			{
				// Only the most recent sequence is compared. A period matching an earlier sequence
				// therefore starts a new one: sorted settings x, x, y, x give [x x], [y], [x].
				if (sequences.Count > 0 && sequences.Last().HasTheSameValuesAndExtrasAs(periodItem))
				{
					// Only the time span periodItem.Period is appended to the existing sequence.
					sequences.Last().Periods.Add(periodItem.Period);
				}
				else
				{
					sequences.Add(creator(periodItem));
				}
			}

			// The length check runs after merging. Several short periods with equal settings can
			// pass three minutes together, while a lone two-minute sequence is dropped.
			return (from a in sequences where a.Periods.Duration >= _minimalPeriodLength select a).ToArray();
		}
	}
}
