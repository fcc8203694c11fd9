/*
 * Represents a span of time from From to To that can also carry sub-periods, which record the
 * pieces it was merged from. Relations between two periods are looked up in static delegate tables
 * that the static constructor builds once. IsRelatedTo, Overlaps and IsFollowedBy dispatch through
 * those tables, and the proximity checks build a temporary window and test whether the other
 * period starts inside it. The instance Merge widens and changes this object, while Union, Merge
 * and the & and | operators return new objects. Equality, hashing and ordering look only at From
 * and To.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ComponentModel {
	[Serializable]
	public class Period : IComparable, IComparable<Period>, IEquatable<Period>, IFilterDef {
		/// <summary>
		/// Keys are enum values, so any alias with the same numeric value reaches the same
		/// delegate; a value that was never added makes the Dictionary indexer throw
		/// KeyNotFoundException.
		/// </summary>
		private static Dictionary<Relation, ComparisonDelegate> _comparisons;
		private static Dictionary<LinkRelation, LinkComparisonDelegate> _linkComparisons;

		/// <summary>
		/// Set by the sub-period constructors and by Merge. It is separate from HasSubPeriods,
		/// which looks only at the stored array's length.
		/// </summary>
		private bool _useSubPeriods;

		private DateTime _from;
		private DateTime _to;

		/// <summary>
		/// Starts as an empty array; none of the constructors shown assign null to it.
		/// </summary>
		private Period[] _subPeriods = new Period[0];

		#region Constructors

		/// <summary>
		/// Runs before any member is used, so both lookup tables are filled before IsRelatedTo or
		/// IsFollowedBy can index them.
		/// </summary>
		static Period() {
			InitializeComparisons();
			InitializeLinkComparisons();
		}

		/// <summary>
		/// 	Checks whether the second period falls within a certain duration relative to the first one.
		/// </summary>
		/// <param name="first">The first period.</param>
		/// <param name="second">The second one.</param>
		/// <param name="relation">The relation to use for the comparison.</param>
		/// <param name="duration">The duration.</param>
		/// <returns>
		/// 	<c>true</c> if the two periods are within <paramref name="duration" /> 
		/// 	relative to each other; otherwise, <c>false</c>.
		/// </returns>
		public static bool AreWithinDuration(Period first, Period second, ComparisonRelation relation, TimeSpan duration) {
			// Builds a window from the first period and asks whether the second starts in it,
			// which is half-open. Example: first is 10:00-10:30 with 5 minutes and EndToOnset; the
			// window is 10:30-10:35, so a start at 10:32 is true and one at 10:35 is false. With a
			// zero duration the window is empty and StartsIn can never hold.
			ComparisonDelegate d;

			switch(relation) {
				case ComparisonRelation.OnsetToOnset:
					d =
						delegate(Period x, Period y) { return y.IsRelatedTo(new Period(x.From, x.From + duration), Relation.StartsIn);
						};
					break;
				case ComparisonRelation.AnyToOnset:
					d =
						delegate(Period x, Period y) { return y.IsRelatedTo(new Period(x.From, x.To + duration), Relation.StartsIn);
						};
					break;
				case ComparisonRelation.EndToOnset:
					d =
						delegate(Period x, Period y) { return y.IsRelatedTo(new Period(x.To, x.To + duration), Relation.StartsIn);
						};
					break;
				default:
					throw new ArgumentOutOfRangeException("relation");
			}

			return d(first, second);
		}
		
		private static void InitializeLinkComparisons() {
			_linkComparisons = new Dictionary<LinkRelation, LinkComparisonDelegate>();
			
			_linkComparisons.Add(
				LinkRelation.Any,
				delegate(Period from, Period to, TimeSpan duration) {
					return to.IsRelatedTo(new Period(from.From, from.To + duration), Relation.StartsIn);
				});

			_linkComparisons.Add(
				LinkRelation.StartOf,
				delegate(Period from, Period to, TimeSpan duration) {
					return to.IsRelatedTo(new Period(from.From, from.From + duration), Relation.StartsIn);
				});

			_linkComparisons.Add(
				LinkRelation.Center,
				delegate(Period from, Period to, TimeSpan duration) {
					// Halfway point from TotalSeconds, the same formula as the Center property;
					// for 10:00-11:00 the window opens at 10:30.
					DateTime center = from.From + TimeSpan.FromSeconds(from.Duration.TotalSeconds / 2);
					return to.IsRelatedTo(new Period(center, center + duration), Relation.StartsIn);
				});

			_linkComparisons.Add(
				LinkRelation.EndOf,
				delegate(Period from, Period to, TimeSpan duration) {
					return to.IsRelatedTo(new Period(from.To, from.To + duration), Relation.StartsIn);
				});

		}

		private static void InitializeComparisons() {
			// StartsIn is half-open [other.From, other.To), and EndsIn is (other.From, other.To].
			// LiesWithin and Touches are inclusive at both ends, and the Attached* relations need
			// exact endpoint equality. StartsBefore compares starts only.
			_comparisons = new Dictionary<Relation, ComparisonDelegate>{
				{
					Relation.Overlaps,
					delegate(Period period, Period other) {
						// If both periods have length, the test is strict, so 10:00-11:00 and
						// 11:00-12:00 do not overlap. If either is zero-length, it is inclusive,
						// so the instant 11:00 overlaps 10:00-11:00.
						return !(period.From == period.To) && !(other.From == other.To) ?
								period.To > other.From && other.To > period.From :
								period.To >= other.From && other.To >= period.From;
					}
				},
				{
					Relation.StartsIn,
					delegate(Period period, Period other) { return (period.From >= other.From) && (period.From < other.To); }
				},
				{
					Relation.EndsIn,
					delegate(Period period, Period other) { return (period.To > other.From) && (period.To <= other.To); }
				},
				{
					Relation.LiesWithin,
					delegate(Period period, Period other) { return (period.From >= other.From) && (period.To <= other.To); }
				},
				{
					Relation.Touches,
					delegate(Period period, Period other) { return (period.To >= other.From) && (other.To >= period.From); }
				},
				{
					Relation.AttachedToStart,
					delegate(Period period, Period other) { return period.To == other.From; }
				},
				{
					Relation.AttachedToEnd,
					delegate(Period period, Period other) { return period.From == other.To; }
				},
				{
					Relation.AttachedTo,
					delegate(Period period, Period other) { return (period.To == other.From) || (period.From == other.To); }
				},
				{
					Relation.StartsBefore,
					delegate(Period period, Period other) { return period.From <= other.From; }
				}
			};

		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="src">The source.</param>
		public Period(Period src) :
			this(src.From, src.To) {
				// Sub-periods are carried over only if the source uses them; otherwise the copy
				// keeps the empty array and the false flag.
				if(src.UsesSubPeriods) {
					_useSubPeriods = true;
					_subPeriods = src.SubPeriods.ToArray();
				}
			}

		/// <summary>
		/// Initializes a new instance of the <see cref="Period"/> class.
		/// </summary>
		/// <param name="from">The from.</param>
		/// <param name="to">To.</param>
		public Period(DateTime from, DateTime to) {
			_from = from;
			_to = to;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Period"/> class.
		/// </summary>
		/// <param name="from">The from.</param>
		/// <param name="to">To.</param>
		/// <param name="subPeriods"></param>
		public Period(DateTime from, DateTime to, Period[] subPeriods)
			: this(from, to) {
				// A null array keeps the plain state. A non-null array is stored as given, so the
				// caller's array is held directly.
				if(subPeriods != null) {
					_useSubPeriods = true;
					_subPeriods = subPeriods;
				}
			}

		public Period(DateTime from, TimeSpan duration)
			: this(from, from + duration) {
		}

		public Period Clone() {
			// SubPeriods never returns an empty array. It substitutes a one-element copy of this
			// period, so a clone of a plain period holds one sub-period and reports HasSubPeriods
			// true.
			return new Period(From, To, SubPeriods) { Level = Level };
		}

		public override string ToString() {
			return string.Format("{0} - {1} ({2})", From, To, Duration);
		}

		public Period ShiftedBy(TimeSpan shift) {
			// The end is clamped at DateTime.MaxValue so the addition cannot go past the DateTime
			// range.
			if(shift > TimeSpan.Zero) {
				return new Period(
						From + shift,
						DateTime.MaxValue - To > shift ? To + shift : DateTime.MaxValue);
			}
			if(shift < TimeSpan.Zero) {
				// DateTime.MinValue - From is zero or negative. Example: From = MinValue + 1h and
				// a shift of -2h gives -1h < -2h false, so From clamps to MinValue. Shifted
				// results carry no sub-periods or Level; only a zero shift, through Clone, keeps
				// them.
				return new Period(
						DateTime.MinValue - From < shift ? From + shift : DateTime.MinValue,
						To + shift);
			}

			return Clone();
		}

		/// <summary>
		/// Any zero-length period counts, not only the static Empty at MinValue.
		/// </summary>
		public bool IsEmpty => To == From;

		#endregion

		#region Fields

		/// <summary>
		/// Virtual, and the logic here reads these properties rather than the fields, except where
		/// Merge writes _from and _to directly.
		/// </summary>
		public virtual DateTime From { get { return _from; } }
		public virtual DateTime To { get { return _to; } }

		/// <summary>
		/// Sets only the bounds for derived types; sub-periods and Level are left as they are.
		/// </summary>
		protected void InternalSetPeriod(DateTime from, DateTime to) {
			_from = from;
			_to = to;
		}

		protected void InternalSetPeriod(DateTime from, TimeSpan duration) {
			_from = from;
			// The end is computed after _from is assigned, so it is measured from the new start.
			_to = From + duration;
		}

		#endregion

		#region Properties

		/// <summary>Level of the period among its neighbours; MarkerStatistics.Periods numbers the events it finds
		/// 1, 2, ...; 0 unless set. A clone keeps it.</summary>
		public int Level { get; set; }

		public DateTime Center => From + TimeSpan.FromSeconds(Duration.TotalSeconds / 2);

		public TimeSpan Duration {
			get { return To - From; } 
			// Keeps From and moves the end.
			set { _to = From + value; }
		}

		#endregion

		#region Operations

		public bool Overlaps(Period other) {
			return _comparisons[Relation.Overlaps](this, other);
		}

		public bool IsFollowedBy(Period other, TimeSpan duration, LinkRelation relation) {
			// Indexes the link table directly; the four LinkRelation keys (EndToStart is EndOf)
			// are all present.
			return _linkComparisons[relation](this, other, duration);
		}

		public bool IsRelatedTo(Period other, Relation relation) {
			return _comparisons[relation](this, other);
		}

		public bool IsRelatedToAnyOf(Periods periods, Relation relation) {
			// An empty collection gives false; evaluation stops at the first match.
			return periods.Any(period => IsRelatedTo(period, relation));
		}

		/// <summary>
		/// Returns the parts of this period not covered by other, between zero and two pieces.
		/// Example: this 10-14 and other 11-12 gives 10-11 and 12-14. If other covers this, the
		/// result is empty. If they only touch, they do not overlap, and this same instance is
		/// returned.
		/// </summary>
		public Periods ComplementOf(Period other) {
			var result = new Periods();

			if(!Overlaps(other)) {
				result.Add(this);
			} else {
				if(From < other.From) {
					result.Add(new Period(From, other.From));
				}
				if(other.To < To) {
					result.Add(new Period(other.To, To));
				}
			}

			return result;
		}

		public bool Contains(DateTime time) {
			// Inclusive at both ends, unlike StartsIn.
			return time >= From && time <= To;
		}

		#endregion

		#region Public Properties

		public Period[] SubPeriods {
			get {
				if(_subPeriods == null || _subPeriods.Length == 0) {
					// With nothing stored, a one-element array holding a copy of this period is
					// returned.
					return new Period[] { new Period(this) };
				}
				var result = new Period[_subPeriods.Length];
				// A new array each call, but its elements are the same Period objects held in
				// _subPeriods.
				_subPeriods.CopyTo(result, 0);
				return result;
			}
		}

		public bool HasSubPeriods => _subPeriods.Length != 0;

		public bool UsesSubPeriods => _useSubPeriods;

		#endregion

		#region Public Operations

		/// <summary>
		/// Changes this instance. Sub-periods are gathered first, using clones taken before the
		/// bounds widen, so the clones keep the original bounds. With mergeSubPeriods false, only
		/// the bounds change. Any gap between the two periods ends up inside the widened span.
		/// </summary>
		public void Merge(Period other, bool mergeSubPeriods = true) {
			if(other == null) return;
			_useSubPeriods |= mergeSubPeriods;

			var otherHasSPs = other.HasSubPeriods;
			var thisHasSPs = HasSubPeriods;

			if(mergeSubPeriods) {
				if(!thisHasSPs && !otherHasSPs) {
					// Neither this nor other have subperiods. Insert both as subperiods.
					Array.Resize(ref _subPeriods, 2);
					_subPeriods[0] = Clone();
					_subPeriods[1] = other.Clone();
				} else if(!otherHasSPs) {
					// Other has no subperiods. Insert it as a new subperiod.
					Array.Resize(ref _subPeriods, _subPeriods.Length + 1);
					_subPeriods[_subPeriods.Length - 1] = other.Clone();
				} else {
					// Other has subperiods. Merge them with this ones.
					var otherSPs = other.SubPeriods;
					if(!thisHasSPs) {
						// This has no subperiods, so put a copy of this first, followed by Others'.
						_subPeriods = otherSPs;
						Array.Resize(ref _subPeriods, otherSPs.Length + 1);
						_subPeriods[0] = Clone();
						otherSPs.CopyTo(_subPeriods, 1);
					} else {
						// Both have subperiods. Simply merge them.
						var n1 = _subPeriods.Length;
						var n = n1 + otherSPs.Length;
						Array.Resize(ref _subPeriods, n);
						// The appended entries are the same objects that other holds as
						// sub-periods.
						otherSPs.CopyTo(_subPeriods, n1);
					}
				}
			}

			// Extend the bounds of this period.
			if(other.From < From) {
				_from = other.From;
			}
			if(other.To > To) {
				_to = other.To;
			}
		}

		/// <summary>
		/// Produces "Period:" followed by the compact ISO forms of From and To, joined by a hyphen.
		/// </summary>
		string IFilterDef.AsFilterDefinition() => $"Period:{From.ToCompactISOString(true)}-{To.ToCompactISOString(true)}";

		#endregion

		#region Static Properties

		private delegate bool ComparisonDelegate(Period period, Period other);

		private delegate bool LinkComparisonDelegate(Period from, Period to, TimeSpan duration);

		/// <summary>
		/// Represents the relation between two <see cref="Period"/> objects.
		/// </summary>
		public enum Relation : int {
			Overlaps = 0,
			StartsIn = 1,
			EndsIn = 2,
			LiesWithin = 3,
			Touches = 4,
			/// <summary>
			/// Bit values 8 and 16 make AttachedTo equal 24, its own key, and StartsBefore is 25.
			/// </summary>
			AttachedToStart = 8,
			AttachedToEnd = 16,
			AttachedTo = AttachedToStart | AttachedToEnd,
			StartsBefore = 25,
			/// <summary>
			/// Intersect, Intersecting, Overlap, OverlappingPartly, ContainsOrIntersectsOrEquals
			/// and Equal all run the overlap test. Contains and Enclose run LiesWithin, meaning
			/// this lies within other.
			/// </summary>
			Intersect = Overlaps,
			/// <summary>
			/// These values and Containing and CoveringLeft have no entry in the comparison table.
			/// </summary>
			END_IN_START = 128, START_IN_END = 256, END_BEFORE_START = 512, START_AFTER_END = 1024,
			Containing = 32, CoveringLeft = 64,
			Contains = LiesWithin,
			Intersecting = Overlaps,
			Overlap = Overlaps, OverlappingPartly = Overlaps, ContainsOrIntersectsOrEquals = Overlaps, Equal = Overlaps,
			From = StartsIn,
			Enclose = LiesWithin
		}

		/// <summary>
		/// Represents a relative comparison between two <see cref="Period"/> objects based on their time.
		/// </summary>
		public enum LinkRelation {
			Any,
			StartOf,
			Center,
			EndOf,
			EndToStart = EndOf
		}
		
		/// <summary>
		/// Represents a relative comparison between two <see cref="Period"/> objects based on their time.
		/// </summary>
		public enum ComparisonRelation {
			OnsetToOnset,
			AnyToOnset,
			EndToOnset,
			Onset = OnsetToOnset, Overlaps = AnyToOnset, End = EndToOnset,
			FirstOnsetsCloserThan = OnsetToOnset, AnyOnset = AnyToOnset, SecondOnsetAfterFirstEnd = EndToOnset
		}
		
		/// <summary>
		/// The intersection of two periods; for example, 10-12 &amp; 11-13 gives 11-12. Periods
		/// that only touch do not overlap, so they yield a new Empty. Sub-periods are not kept.
		/// </summary>
		public static Period operator &(Period a, Period b) {
			if(!a.Overlaps(b)) {
				return Empty;
			}
			var start = a.From > b.From ? a.From : b.From;
			var end = a.To < b.To ? a.To : b.To;

			return new Period(start, end);
		}

		public static Periods operator | (Period first, Period second) {
			var periods = new Periods();

			// Periods that overlap become one Union with both sets of sub-periods. All others,
			// including periods that only touch, are returned unchanged as two entries.
			if(first.Overlaps(second)) {
				periods.Add(Merge(first, second));
			} else {
				periods.Add(first);
				periods.Add(second);
			}

			return periods;
		}

		/// <summary>
		/// Does not require overlap. Each side contributes at least one sub-period, so two plain
		/// periods give a result with two copies as sub-periods.
		/// </summary>
		public static Period Union(Period a, Period b) {
			var minFrom = b.From < a.From ? b.From : a.From;
			var maxTo = b.To > a.To ? b.To : a.To;

			var as1 = a.SubPeriods;
			var as2 = b.SubPeriods;

			var sps = new Period[as1.Length + as2.Length];
			as1.CopyTo(sps, 0);
			as2.CopyTo(sps, as1.Length);

			return new Period(minFrom, maxTo, sps);
		}

		public static Period Merge(Period a, Period b) {
			// Touches is inclusive, so periods sharing only an endpoint are accepted here even
			// though | keeps them apart.
			if(!a.IsRelatedTo(b, Relation.Touches)) {
				throw new Exception("Periods do not overlap or touch");
			}
			return Union(a, b);
		}

		/// <summary>
		/// A new instance on each access, so merging into one does not change later values.
		/// </summary>
		public static Period Empty => new Period(DateTime.MinValue, DateTime.MinValue);

		public static Period Any => new Period(DateTime.MinValue, DateTime.MaxValue);

		#endregion

		#region IComparable<Period> Members

		int IComparable.CompareTo(object other) => CompareTo((Period)other);

		public int CompareTo(Period other) {
			// Orders by start and, on a tie, by end.
			var result = From.CompareTo(other.From);
			if(result == 0) {
				result = To.CompareTo(other.To);
			}

			return result;
		}

		#endregion

		#region IEquatable<Period> Members

		/// <summary>
		/// Ignores sub-periods and Level, matching GetHashCode.
		/// </summary>
		public bool Equals(Period other) {
			if(other == null) {
				return false;
			}

			if(ReferenceEquals(this, other)) {
				return true;
			}

			return From.Equals(other.From) && To.Equals(other.To);
		}

		#endregion

		public override bool Equals(object obj) {
			if(obj == null) {
				return false;
			}

			if(ReferenceEquals(this, obj)) {
				return true;
			}

			// Needs an exact runtime type match, so instances of different derived types never
			// compare equal here.
			return obj.GetType() == GetType() && Equals((Period)obj);
		}

		public override int GetHashCode() {
			unchecked {
				// Wraps instead of overflowing; only From and To feed the hash.
				return (From.GetHashCode() * 397) ^ To.GetHashCode();
			}
		}
	}
}
