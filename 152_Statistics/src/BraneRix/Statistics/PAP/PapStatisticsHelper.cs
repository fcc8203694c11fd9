/*
 * Builds lists of PAP pressure periods for a recording from three sources: sampled pressure
 * signals, manually scored mode events, and device settings events. On the signal path,
 * CalculatePapPeriodsFromSignals picks a bilevel or single-level route. CalculateFromSignal splits
 * each session into runs of one integer level, and CreatePAPPeriods keeps only the parts of each
 * run inside the sleep periods. The two event paths walk markers in turn and close the open period
 * whenever a new mode, O2 or titration marker arrives. Both hand their result to
 * GetPeriodsContent, which stretches the last period to the end of the selection, back-fills
 * leading periods that lack pressure and merges touching equal periods. FilterPapPeriods clips a
 * finished list to selected periods, and DatetimeOfPapPeriodModeChanges reports where the period
 * type changes; the only shared state is the static key tables, filters and logger.
 */
using log4net;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using FullTypes = Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.Statistics.PAP
{
	using Periods = Lorvitor.ComponentModel.Periods;

	public static class PapStatisticsHelper
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(PapStatisticsHelper));

		/// <summary>
		/// Each key array is an ordered list of property names tried in turn by
		/// PressureLevelFromKnownTags, and the first name present on the marker wins. For example,
		/// a marker carrying both "P=" and "IP cmH20" is read from "P=" when txIpapKeys is used.
		/// </summary>
		private static readonly string[] txEpapKeys = new string[]
		{
			"IPAP cmH2O",
			"IP cmH20",
			"Inspiratory Pressure cmH20",
			"Inspiratory Pressure (cmH20)"
		};

		private static readonly string[] bipapEpapKeys = new string[]
		{
			"EPAP cmH2O"
		};

		private static readonly string[] txIpapKeys = new string[]
		{
			"Set Pressure (cmH20)",
			"Inspiratory Pressure (cmH20)",
			"P=",
			"IP cmH20"
		};

		private static readonly string[] bipapIpapKeys = new string[]
		{
			"Oxygen Flow Rate"
		};

		private static readonly string[] txCpapKeys = new string[]
		{
			"CPAP cmH2O",
			"Min Pressure (cmH2O)"
		};

		private static readonly string[] papKeys = new string[]
		{
			"Oxygen Flow Rate"
		};

		private static readonly string[] asvMinKeys = new string[]
		{
			"Inspiratory Pressure cmH20",
			"EEPAP Min cmH2O",
			"IPAP Min cmH2O"
		};

		private static readonly string[] asvMaxKeys = new string[]
		{
			"P=",
			"EEPAP Max cmH2O",
			"IPAP Max cmH2O"
		};

		private static readonly string[] asvEepapKeys = new string[]
		{
			"Pressure cmH20",
			"IPAP cmH2O"
		};

		private static readonly string[] asvAutoEepapMinKeys = new string[]
		{
			"EPAP Min cmH2O",
			"Pressure_cmHO",
			"EPAP Min (cmH2O)"
		};

		private static readonly string[] asvAutoEepapMaxKeys = new string[]
		{
			"EPAP Max cmH2O",
			"EPAP Max (cmH2O)",
			"Inspiratory Pressure (cmH20)"
		};

		private static readonly string[] autoSetMinKeys = new string[]
		{
			"Min Pressure (cmH2O)"
		};

		private static readonly string[] autoSetMaxKeys = new string[]
		{
			"Max Pressure (cmH2O)"
		};

		/// <summary>
		/// Property whose value is parsed as the oxygen flow in O2 markers; HasTxModeEvents also
		/// looks for it on device settings markers.
		/// </summary>
		private static readonly string personalKeyOxygenFlowRate = "Oxygen Flow Rate";

		private static readonly string[] customPapKeys = new string[]
		{
			"Set Level mask (cmH2O)"
		};

		/// <summary>
		/// Mode event types joined with | into one Expression filter that Find accepts; AllPapTypes
		/// below is the union of the three filters.
		/// </summary>
		public static readonly Expression ManualPapEventTypes = (Expression)FullTypes.Flowgenerator.CPAP | (Expression)FullTypes.Flowgenerator.VPAP | (Expression)FullTypes.Flowgenerator.ASV | (Expression)FullTypes.Flowgenerator.ASVAuto | (Expression)FullTypes.Flowgenerator.Custom;

		public static readonly Expression RelatedEventTypes = (Expression)FullTypes.Oxygen.O2 | (Expression)FullTypes.Period.PapTitrationStart | (Expression)FullTypes.Period.PapTitrationStop;

		public static readonly Expression OtherNapEventTypes = (Expression)FullTypes.Period.NapStart | (Expression)FullTypes.Period.NapStop | (Expression)FullTypes.Period.OptimalPapStart | (Expression)FullTypes.Period.OptimalPapStop | (Expression)FullTypes.Period.PrePapStart | (Expression)FullTypes.Period.PrePapStop;

		public static readonly Expression AllPapTypes = PapStatisticsHelper.ManualPapEventTypes | PapStatisticsHelper.RelatedEventTypes | PapStatisticsHelper.OtherNapEventTypes;

		/// <summary>
		/// Resolves the group by name through the caller's lookup and returns null when the lookup
		/// yields no group, so callers can treat a missing signal as null.
		/// </summary>
		private static ISignal GetSignalFromAnySignalGroup(ISignals signals, Func<string, ISignalGroup> getGroup, string key)
		{
			ISignalGroup signalGroup = getGroup(key);
			if (signalGroup != null)
			{
				return signals[signalGroup];
			}

			return null;
		}

		/// <summary>
		/// True when the active scoring holds at least one manual mode event anywhere in the
		/// recording.
		/// </summary>
		public static bool HasManualModeEvents(IRecording recording)
		{
			return ((IFinder)recording.Scorings.Active).Find(Period.Any, Period.Relation.Overlaps, PapStatisticsHelper.ManualPapEventTypes).Any();
		}

		public static bool HasO2Events(IRecording recording)
		{
			return ((IFinder)recording.Scorings.Active).Find(Period.Any, Period.Relation.Overlaps, (Expression)FullTypes.Oxygen.O2).Any();
		}

		public static bool HasTxModeEvents(IRecording recording)
		{
			// Requires DeviceEvents to exist and counts only device Settings markers that carry
			// the oxygen flow rate property.
			return recording.Scorings.DeviceEvents != null && ((IEnumerable<Marker>)((IFinder)recording.Scorings.DeviceEvents).Find(Period.Any, Period.Relation.Overlaps, (Expression)FullTypes.Device.Settings).ToMarkers()).Where(delegate(Marker x)
			{
				return x.Properties.ContainsKey(PapStatisticsHelper.personalKeyOxygenFlowRate);
			}).Any<Marker>();
		}

		public static List<PapPeriod> CalculatePapPeriodsFromSignals(ISignals signals, Func<string, ISignalGroup> getGroup, Periods sleepPeriods)
		{
			// Looks up three groups by fixed names; the second and third signals are passed on as
			// the inspiratory and expiratory inputs.
			ISignal papSignal = PapStatisticsHelper.GetSignalFromAnySignalGroup(signals, getGroup, "PAP");
			ISignal ipapSignal = PapStatisticsHelper.GetSignalFromAnySignalGroup(signals, getGroup, "Set Pressure (cmH20)");
			ISignal epapSignal = PapStatisticsHelper.GetSignalFromAnySignalGroup(signals, getGroup, "IPAP cmH2O");
			return PapStatisticsHelper.CalculatePapPeriodsFromSignals(papSignal, ipapSignal, epapSignal, sleepPeriods);
		}

		public static List<PapPeriod> CalculatePapPeriodsFromSignals(ISignal papSignal, ISignal ipapSignal, ISignal epapSignal, Periods sleepPeriods)
		{
			// The bilevel route is taken only when both pressure signals exist; otherwise the
			// single pap signal is used, and a null one gives an empty list.
			if (ipapSignal == null || epapSignal == null)
			{
				return PapStatisticsHelper.CalculatePapFromSignalAndAddToContent(papSignal, sleepPeriods);
			}
			return PapStatisticsHelper.CalculateBipapFromSignalAndAddToContent(ipapSignal, epapSignal, sleepPeriods);
		}

		public static List<PapPeriod> CalculatePapFromSignalAndAddToContent(ISignal papSignal, Periods sleepPeriods)
		{
			List<PapPeriod> list = new List<PapPeriod>();
			if (papSignal == null)
			{
				return list;
			}
			using (List<PapPeriod>.Enumerator enumerator = PapStatisticsHelper.CalculateFromSignal(papSignal, sleepPeriods).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					PapPeriod newPeriod = enumerator.Current;
					// A new period is dropped whenever any period already kept has the same value,
					// even at another time, so levels 5, 7, 5 keep only the 5 and the 7 periods.
					if (!list.Any((PapPeriod period) => period.HasTheSameValueAs(newPeriod)))
					{
						list.Add(newPeriod);
					}
				}
			}
			return list;
		}

		public static List<PapPeriod> CalculateBipapFromSignalAndAddToContent(ISignal ipapSignal, ISignal epapSignal, Periods sleepPeriods)
		{
			List<PapPeriod> list = new List<PapPeriod>();
			if (ipapSignal == null || epapSignal == null)
			{
				return list;
			}

			// Both lists come from CalculateFromSignal in session order, and CreatePAPPeriods only
			// ever adds CPapPeriod items, which is what the casts below rely on.
			List<PapPeriod> ipapPeriods = PapStatisticsHelper.CalculateFromSignal(ipapSignal, sleepPeriods);
			List<PapPeriod> epapPeriods = PapStatisticsHelper.CalculateFromSignal(epapSignal, sleepPeriods);
			int ipapIndex = 0;
			int epapIndex = 0;
			List<PapPeriod> overlaps = new List<PapPeriod>();
			// Two-pointer sweep: skip whichever period ends before the other starts; on overlap,
			// emit the intersection and advance the one ending first. Example: ipap [0,10)@12 and
			// [10,20)@14 against epap [0,15)@8 gives [0,10) 12/8 and then [10,15) 14/8, after
			// which epap is exhausted.
			while (ipapIndex < ipapPeriods.Count && epapIndex < epapPeriods.Count)
			{
				CPapPeriod ipapPeriod = (CPapPeriod)ipapPeriods[ipapIndex];
				CPapPeriod epapPeriod = (CPapPeriod)epapPeriods[epapIndex];
				if (ipapPeriod.Period.To < epapPeriod.Period.From)
				{
					ipapIndex++;
				}
				else if (epapPeriod.Period.To < ipapPeriod.Period.From)
				{
					epapIndex++;
				}
				else
				{
					DateTime from = (ipapPeriod.Period.From >= epapPeriod.Period.From) ? ipapPeriod.Period.From : epapPeriod.Period.From;
					DateTime to = (ipapPeriod.Period.To <= epapPeriod.Period.To) ? ipapPeriod.Period.To : epapPeriod.Period.To;
					// Periods that only touch at an endpoint pass both tests above but intersect
					// to zero length, and are skipped here.
					if (from != to)
					{
						overlaps.Add(new BiPapPeriod(ipapPeriod.Pressure, epapPeriod.Pressure, new Period(from, to), null));
					}
					// On equal ends the ipap side advances first.
					if (ipapPeriod.Period.To <= epapPeriod.Period.To)
					{
						ipapIndex++;
					}
					else
					{
						epapIndex++;
					}
				}
			}
			// If every overlap has equal inspiratory and expiratory pressure, or there are none,
			// the result is rebuilt as CPapPeriods at the inspiratory level; a single differing
			// pair keeps all of them as BiPapPeriods.
			if (!overlaps.Select((PapPeriod p) => (BiPapPeriod)p).Any((BiPapPeriod p) => p.Inspiratory != p.Expiratory))
			{
				foreach (BiPapPeriod item in overlaps)
				{
					list.Add(new CPapPeriod(item.Inspiratory, item.Period, null));
				}
			}
			else
			{
				list.AddRange(overlaps);
			}
			return list;
		}

		public static List<PapPeriod> CalculateFromSignal(ISignal pressureSignal, Periods sleepPeriods)
		{
			List<PapPeriod> list = new List<PapPeriod>();
			DateTime? runStart = null;
			// Sessions are taken in the order Items yields them, and each one starts with no open
			// run.
			foreach (ISession session in pressureSignal.Sessions.Items)
			{
				// runStart still holds the start of the previous session's last run; if that run
				// began after this session starts, the whole result is dropped and an empty list
				// returned.
				if (runStart != null && runStart.Value > session.StartTime)
				{
					return new List<PapPeriod>();
				}

				uint? runLevel = null;
				runStart = null;
				int sampleIndex = 0;
				while (true)
				{
					// Reads up to 1000 samples starting at sampleIndex, which advances once per
					// processed sample, so each read continues where the last stopped; an empty
					// read ends the session.
					double[] samples = session.ReadSamples((long)sampleIndex, 1000L, ReadOptions.None);
					if (samples.Length == 0)
					{
						break;
					}

					// The foreach casts each double sample to uint?, dropping any fractional part,
					// so 7.9 and 7.2 both count as level 7.
					foreach (uint? level in from x in samples
						select x)
					{
						if (level == null)
						{
							sampleIndex++;
						}
						else
						{
							if (runLevel == null)
							{
								runLevel = level;
								runStart = new DateTime?(session.IndexToDate((long)sampleIndex));
							}
							else if (level != runLevel)
							{
								DateTime changeTime = session.IndexToDate((long)sampleIndex);
								Period period = new Period(runStart.Value, changeTime);
								PapStatisticsHelper.CreatePAPPeriods(list, period, runLevel.Value, sleepPeriods);
								runLevel = level;
								runStart = new DateTime?(changeTime);
							}
							sampleIndex++;
						}
					}
				}
				// The open run is closed at the date of the index one past the last sample read.
				if (runLevel != null)
				{
					Period lastRun = new Period(runStart.Value, session.IndexToDate((long)sampleIndex));
					PapStatisticsHelper.CreatePAPPeriods(list, lastRun, runLevel.Value, sleepPeriods);
				}
			}
			return list;
		}

		public static void CreatePAPPeriods(List<PapPeriod> content, Period period, uint activeLevel, Periods sleepPeriods)
		{
			// With no sleep periods nothing is added, so a null sleepPeriods makes every
			// signal-based result empty.
			if (sleepPeriods == null)
			{
				return;
			}
			// The intersection is done on a new Periods built from new Period instances rather
			// than on sleepPeriods itself; each remaining piece becomes one CPapPeriod with no
			// oxygen value.
			Periods sleepPeriodsClone = new Periods(from p in sleepPeriods
				select new Period(p));
			sleepPeriodsClone.AndWith(period);
			foreach (Period overlap in sleepPeriodsClone)
			{
				content.Add(new CPapPeriod((float)activeLevel, overlap, null));
			}
		}

		/// <summary>
		/// State machine over markers in the order Find returns them. papPeriod is the open period,
		/// which starts as a zero-length CPAP at 0 at the recording start; each mode marker closes
		/// it at the marker start, keeps it if it HasValues, and opens a zero-length period of the
		/// new mode that carries the current oxygen value.
		/// </summary>
		public static List<PapPeriod> CalculateFromManualEvents(IRecording recording, Periods selectedPeriods, Expression papEventTypes = null)
		{
			List<PapPeriod> contentEvents = new List<PapPeriod>();
			float? oxygenFlowRate = null;
			PapPeriod papPeriod = new CPapPeriod(0f, new Period(recording.Signals.StartTime, recording.Signals.StartTime), null);
			// Without a caller filter, the manual mode types plus O2 and titration start/stop are
			// read.
			Expression eventFilter = papEventTypes ?? (PapStatisticsHelper.ManualPapEventTypes | PapStatisticsHelper.RelatedEventTypes);
			IEnumerable<Marker> papAndRelatedEvents = ((IFinder)recording.Scorings.Active).Find(Period.Any, Period.Relation.Overlaps, eventFilter).ToMarkers();
			bool titrationStopped = false;
			foreach (Marker marker in papAndRelatedEvents)
			{
				string text = marker.Key.Type.Classification.ToString();
				// Cases match lowercase classification names; markers of any other classification
				// leave the open period untouched.
				switch (text)
				{
				case "cpap":
				{
					float newLevel = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.papKeys, false);
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					if (papPeriod.HasValues)
					{
						contentEvents.Add(papPeriod);
					}
					papPeriod = new CPapPeriod(newLevel, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
					break;
				}
				case "vpap":
				{
					float valueAtStart = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.bipapIpapKeys, false);
					float previousEpap = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.bipapEpapKeys, false);
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					if (papPeriod.HasValues)
					{
						contentEvents.Add(papPeriod);
					}
					papPeriod = new BiPapPeriod(valueAtStart, previousEpap, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
					break;
				}
				case "aps":
				{
					float newPressure = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMinKeys, false);
					float newPressure2 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMaxKeys, false);
					float epap = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvEepapKeys, false);
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					if (papPeriod.HasValues)
					{
						contentEvents.Add(papPeriod);
					}
					papPeriod = new ASVPapPeriod(epap, newPressure, newPressure2, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
					break;
				}
				case "cpaps":
				{
					float valueAtStart2 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvAutoEepapMinKeys, false);
					float previousEpap2 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvAutoEepapMaxKeys, false);
					float newPressure3 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMinKeys, false);
					float newPressure4 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMaxKeys, false);
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					if (papPeriod.HasValues)
					{
						contentEvents.Add(papPeriod);
					}
					papPeriod = new ASVAutoPapPeriod(valueAtStart2, previousEpap2, newPressure3, newPressure4, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
					break;
				}
				case "custom":
				{
					float newPressure5 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.customPapKeys, false);
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					if (papPeriod.HasValues)
					{
						contentEvents.Add(papPeriod);
					}
					papPeriod = new CustomPapPeriod(newPressure5, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
					break;
				}
				case "o2":
				{
					float value;
					// An unparsable flow rate becomes null. The open period is closed and then
					// cloned, so the same mode and pressures continue from the marker time with
					// the new oxygen value.
					oxygenFlowRate = ((!float.TryParse(marker.Properties[PapStatisticsHelper.personalKeyOxygenFlowRate].Value, out value)) ? null : new float?(value));
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					if (papPeriod.HasValues)
					{
						contentEvents.Add(papPeriod);
					}
					papPeriod = papPeriod.Clone();
					papPeriod.Period = new Period(marker.Period.From, marker.Period.From);
					papPeriod.Oxygen = oxygenFlowRate;
					break;
				}
				case "paptitrationstart":
					// Titration start discards everything collected so far and restarts the open
					// period at the marker, keeping its mode and pressures.
					papPeriod.Period = new Period(marker.Period.From, marker.Period.From);
					contentEvents.Clear();
					break;
				case "paptitrationstop":
					// Titration stop adds the open period even when it has no values, and the flag
					// below ends the loop so later markers are ignored.
					papPeriod.Period = new Period(papPeriod.Period.From, marker.Period.From);
					contentEvents.Add(papPeriod);
					titrationStopped = true;
					break;
				}
				if (titrationStopped)
				{
					break;
				}
			}
			return PapStatisticsHelper.GetPeriodsContent(contentEvents, papPeriod, selectedPeriods);
		}

		/// <summary>
		/// lastPeriod is added only if it has values, is still zero-length, and the enclosing end
		/// of the selection lies after it; it is then stretched to that end.
		/// </summary>
		private static List<PapPeriod> GetPeriodsContent(List<PapPeriod> periodsFound, PapPeriod lastPeriod, Periods selectedPeriods)
		{
			List<PapPeriod> list = new List<PapPeriod>();
			if (lastPeriod.HasValues && lastPeriod.Period.Duration == TimeSpan.Zero && selectedPeriods.Enclosing.To > lastPeriod.Period.To)
			{
				lastPeriod.Period = new Period(lastPeriod.Period.From, selectedPeriods.Enclosing.To);
				periodsFound.Add(lastPeriod);
			}
			// With fewer than two periods the list is returned as is, with no back-fill or merge.
			if (periodsFound.Count < 2)
			{
				return periodsFound;
			}
			PapPeriod firstWithPressure = periodsFound.FirstOrDefault((PapPeriod p) => p.HasPressure);
			// Leading periods without pressure, such as O2 periods before the first mode marker,
			// are replaced by a default instance of the first pressured period's type that keeps
			// their time and oxygen; that type needs a parameterless constructor for
			// Activator.CreateInstance.
			if (!periodsFound.First().HasPressure && firstWithPressure != null)
			{
				for (int i = 0; i < periodsFound.Count; i++)
				{
					if (periodsFound[i].HasPressure)
					{
						break;
					}
					PapPeriod placeholder = Activator.CreateInstance(firstWithPressure.GetType()) as PapPeriod;
					placeholder.Period = new Period(periodsFound[i].Period);
					placeholder.Oxygen = periodsFound[i].Oxygen;
					periodsFound[i] = placeholder;
				}
			}
			list.Add(periodsFound.First<PapPeriod>());
			int index = 1;
			while (index < periodsFound.Count)
			{
				// The previous result period is widened in place when the next one has the same
				// value and extras and starts exactly where it ends. Example: [0,10)@8 and
				// [10,20)@8 become [0,20)@8, while [11,20)@8 stays separate.
				PapPeriod previous = list.Last<PapPeriod>();
				PapPeriod next = periodsFound[index];
				if (previous.HasTheSameValueAs(next) && previous.HasTheSameExtrasAs(next) && previous.Period.To == next.Period.From)
				{
					previous.Period = new Period(previous.Period.From, next.Period.To);
				}
				else
				{
					list.Add(next);
				}
				index++;
			}
			return list;
		}

		/// <summary>
		/// Same state machine as CalculateFromManualEvents, but over device settings and related
		/// markers sorted by start time, with every pressure rounded to a whole number.
		/// </summary>
		public static List<PapPeriod> CalculatePapPeriodsFromTxEvents(IRecording recording, Periods selectedPeriods)
		{
			List<PapPeriod> contentEvents = new List<PapPeriod>();
			float? oxygenFlowRate = null;
			PapPeriod lastPeriod = new CPapPeriod(0f, new Period(recording.Signals.StartTime, recording.Signals.StartTime), null);
			IEnumerable<Marker> andRelatedTxEvents = PapStatisticsHelper.GetSortedDeviceAndRelatedEvents(recording);
			bool titrationStopped = false;
			foreach (Marker marker in andRelatedTxEvents)
			{
				string text;
				// A marker whose PAP property is null is one of the related events and is handled
				// by its classification; all others are handled by their lowercased PAP value.
				if (marker.Properties["PAP"] == null)
				{
					text = marker.Key.Type.Classification.ToString();
					if (text == "o2")
					{
						float value;
						oxygenFlowRate = ((!float.TryParse(marker.Properties[PapStatisticsHelper.personalKeyOxygenFlowRate].Value, out value)) ? null : new float?(value));
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						if (lastPeriod.HasValues)
						{
							contentEvents.Add(lastPeriod);
						}
						lastPeriod = lastPeriod.Clone();
						lastPeriod.Period = new Period(marker.Period.From, marker.Period.From);
						lastPeriod.Oxygen = oxygenFlowRate;
					}
					else if (text == "paptitrationstart")
					{
						lastPeriod.Period = new Period(marker.Period.From, marker.Period.From);
						contentEvents.Clear();
					}
					else if (text == "paptitrationstop")
					{
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						contentEvents.Add(lastPeriod);
						titrationStopped = true;
					}
				}
				else
				{
					text = marker.Properties["PAP"].Value.ToLower();
					switch (text)
					{
					// All these mode names produce a BiPapPeriod. IsCumulative is false only for
					// "vpap" and true for the other names.
					case "pap":
					case "s":
					case "t":
					case "smart":
					case "timed":
					case "vpap":
					case "st":
					{
						float ipap = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.txIpapKeys, true);
						float epap = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.txEpapKeys, true);
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						if (lastPeriod.HasValues)
						{
							contentEvents.Add(lastPeriod);
						}
						bool isCumulative = marker.Properties["PAP"].Value.ToLower() != "vpap";
						lastPeriod = new BiPapPeriod(ipap, epap, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate)
						{
							IsCumulative = isCumulative
						};
						break;
					}
					case "cpap":
					{
						float newPressure4 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.txCpapKeys, true);
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						if (lastPeriod.HasValues)
						{
							contentEvents.Add(lastPeriod);
						}
						lastPeriod = new CPapPeriod(newPressure4, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
						break;
					}
					case "aps":
					{
						float newPressure = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMinKeys, true);
						float newPressure2 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMaxKeys, true);
						float epap2 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvEepapKeys, true);
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						if (lastPeriod.HasValues)
						{
							contentEvents.Add(lastPeriod);
						}
						lastPeriod = new ASVPapPeriod(epap2, newPressure, newPressure2, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
						break;
					}
					// PAP values not listed in any case match nothing, and the open period simply
					// continues.
					case "cpaps":
					case "autobipa":
					{
						float valueAtStart = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvAutoEepapMinKeys, true);
						float previousEpap2 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvAutoEepapMaxKeys, true);
						float newPressure3 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMinKeys, true);
						float previousPressure = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.asvMaxKeys, true);
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						if (lastPeriod.HasValues)
						{
							contentEvents.Add(lastPeriod);
						}
						lastPeriod = new ASVAutoPapPeriod(valueAtStart, previousEpap2, newPressure3, previousPressure, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
						break;
					}
					case "custpap":
					case "sefpap":
					{
						float epap3 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.autoSetMinKeys, true);
						float newPressure6 = PapStatisticsHelper.PressureLevelFromKnownTags(marker, PapStatisticsHelper.autoSetMaxKeys, true);
						lastPeriod.Period = new Period(lastPeriod.Period.From, marker.Period.From);
						if (lastPeriod.HasValues)
						{
							contentEvents.Add(lastPeriod);
						}
						lastPeriod = new AutoSetPapPeriod(epap3, newPressure6, new Period(marker.Period.From, marker.Period.From), oxygenFlowRate);
						break;
					}
					}
				}
				if (titrationStopped)
				{
					break;
				}
			}
			return PapStatisticsHelper.GetPeriodsContent(contentEvents, lastPeriod, selectedPeriods);
		}

		private static IEnumerable<Marker> GetSortedDeviceAndRelatedEvents(IRecording recording)
		{
			// Device settings markers with a PAP property are merged with the related events from
			// the active scoring and sorted by start; OrderBy is stable, so on equal starts device
			// markers stay ahead of related ones.
			IEnumerable<Marker> first = from Tx in ((IFinder)recording.Scorings.DeviceEvents).Find(Period.Any, Period.Relation.Overlaps, (Expression)FullTypes.Device.Settings).ToMarkers()
			where Tx.Properties["PAP"] != null
			select Tx;
			Marker[] second = ((IFinder)recording.Scorings.Active).Find(Period.Any, Period.Relation.Overlaps, PapStatisticsHelper.RelatedEventTypes).ToMarkers();
			return (from p in first.Concat(second)
			orderby p.Period.From
			select p).ToList<Marker>();
		}

		public static float PressureLevelFromKnownTags(Marker marker, string[] tags, bool roundResult = false)
		{
			// The first tag in array order that the marker carries is used. If none is present, an
			// error is logged and 0 is returned.
			string tag = tags.FirstOrDefault((string x) => marker.Properties.ContainsKey(x));
			if (!string.IsNullOrEmpty(tag))
			{
				float level = PapStatisticsHelper.ParsePressureLevel(marker.Properties[tag].Value, roundResult);
				if (!roundResult)
				{
					return level;
				}
				// With rounding, the value is already whole after ParsePressureLevel; Math.Round
				// rounds halves to even, so "12.5" gives 12 and "13.5" gives 14.
				return (float)Math.Round((double)level);
			}
			else
			{
				PapStatisticsHelper._logger.Error(string.Format("The marker Properties does not contains the expected tag. Expected tags are {1} Marker properties: {0}", marker.Properties, string.Join(", ", tags)));
				return 0f;
			}
		}

		public static float ParsePressureLevel(string value, bool roundToInt)
		{
			double parsed;
			// double.TryParse uses the current culture's number format, and null or unparsable
			// input falls through to the logged 0.
			if (double.TryParse(value, out parsed))
			{
				// Rounds to 0 or 1 decimal places and clamps negatives to 0. For example, "9.46"
				// gives 9.5 and "-2.3" gives 0.
				return (float)Math.Max(0.0, Math.Round(parsed, roundToInt ? 0 : 1));
			}
			PapStatisticsHelper._logger.Error("Error trying to read pap pressure level value from " + value + ". Value will be set to 0");
			return 0f;
		}

		/// <summary>
		/// Single forward pass that assumes both lists are in time order. An empty input gives a
		/// new empty list, and an empty or zero-length selection returns the input list itself
		/// unfiltered.
		/// </summary>
		public static List<PapPeriod> FilterPapPeriods(List<PapPeriod> papPeriods, Periods selectedPeriods)
		{
			if (papPeriods.Count == 0)
			{
				return new List<PapPeriod>();
			}
			if (selectedPeriods.IsEmpty || selectedPeriods.Duration.Equals(TimeSpan.Zero))
			{
				return papPeriods;
			}
			int selectedIndex = 0;
			Period period = selectedPeriods[selectedIndex];
			List<PapPeriod> list = new List<PapPeriod>();
			foreach (PapPeriod papPeriod in papPeriods)
			{
				// PAP periods that end at or before the current selection start are skipped
				// without moving the selection.
				if (papPeriod.Period.To <= period.From)
				{
					continue;
				}
				// Moves past selection periods that end at or before this PAP period starts; once
				// the selection is exhausted, no later PAP period can match, so filtering stops.
				while (papPeriod.Period.From >= period.To)
				{
					selectedIndex++;
					if (selectedPeriods.Count <= selectedIndex)
					{
						break;
					}
					period = selectedPeriods[selectedIndex];
				}
				if (selectedPeriods.Count <= selectedIndex)
				{
					break;
				}
				// Each selection period ending inside the PAP period yields a clipped copy.
				// Example: PAP [0,30) against selections [5,10) and [20,40) gives [5,10) here, and
				// the check below adds [20,30).
				while (period.To < papPeriod.Period.To)
				{
					PapPeriod item = PapStatisticsHelper.GetContentAtPeriod(papPeriod, period);
					list.Add(item);
					selectedIndex++;
					if (selectedPeriods.Count <= selectedIndex)
					{
						break;
					}
					period = selectedPeriods[selectedIndex];
				}
				// Adds the final piece when the PAP period ends within the current selection
				// period and overlaps it.
				if (papPeriod.Period.To <= period.To && period.From < papPeriod.Period.To)
				{
					PapPeriod clipped = PapStatisticsHelper.GetContentAtPeriod(papPeriod, period);
					list.Add(clipped);
				}
			}
			return list;
		}

		private static PapPeriod GetContentAtPeriod(PapPeriod papPeriod, Period period)
		{
			// Works on a clone whose period is intersected with the given one, so the source
			// period keeps its times.
			PapPeriod clipped = papPeriod.Clone();
			DateTime from = (clipped.Period.From < period.From) ? period.From : clipped.Period.From;
			DateTime to = (clipped.Period.To > period.To) ? period.To : clipped.Period.To;
			clipped.Period = new Period(from, to);
			return clipped;
		}

		public static IEnumerable<DateTime> DatetimeOfPapPeriodModeChanges(IEnumerable<PapPeriod> periods)
		{
			if (periods == null)
			{
				return Array.Empty<DateTime>();
			}
			List<PapPeriod> list = periods.ToList<PapPeriod>();
			if (!list.Any<PapPeriod>())
			{
				return Array.Empty<DateTime>();
			}
			// Sorts by start and records a period's end whenever the next period has another
			// runtime type. Example: CPap [0,10), BiPap [10,20), BiPap [20,30) yields only 10.
			List<PapPeriod> sorted = (from period in list
			orderby period.Period.From
			select period).ToList<PapPeriod>();
			List<DateTime> modeChanges = new List<DateTime>();
			for (int i = 0; i < sorted.Count - 1; i++)
			{
				PapPeriod current = sorted[i];
				PapPeriod next = sorted[i + 1];
				if (current.GetType() != next.GetType())
				{
					modeChanges.Add(current.Period.To);
				}
			}
			return modeChanges;
		}
	}
}
