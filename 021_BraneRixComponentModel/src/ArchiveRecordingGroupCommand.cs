/*
 * Holds the context-menu commands offered for a recording entry, a pending recording that saves to
 * a database record, and helpers that split a time period into day windows and derive in-bed
 * periods and cycles for reports. Each command sets its label and ID in its constructor, decides
 * from the entry whether it shows, and on Execute only raises OnExecute for whoever subscribed.
 * PendingRecording turns its three fields into a schema and record and back again. ReportUtilities
 * is stateless: GetRestPeriod builds on GetInBedPeriods, and GetExplicitDayPeriods falls back to
 * GetDayPeriods when recordings cannot be folded into one day.
 */
#region


#endregion

namespace BraneRix.ComponentModel {

     #region Using Directives

     using System;
     using System.Collections.Generic;
    using System.IO;
     using System.Windows.Forms;

    using XmlNode = System.Xml.XmlNode;
    using XmlNodeList = System.Xml.XmlNodeList;
    using DateTimeKind = System.DateTimeKind;
    using TimeSpan = System.TimeSpan;
    using DateTime = System.DateTime;

     #endregion

	/// <summary>
	///     Summary description for ArchiveRecordingGroupCommand.
	/// </summary>
	public class ArchiveRecordingGroupCommand : GroupCommand {
		/// <summary>
		///     Constructs a new instance of the ArchiveRecordingGroupCommand class.
		/// </summary>
		public ArchiveRecordingGroupCommand() {
			// The label ends with an ellipsis, in the usual menu style for a command that opens
			// further input; ID is the key other code can use to tell commands apart.
			Label = "Archive...";
			ID = "cmdArchiveRecording";
		}

		/// <summary>
		///     Determines whether the command can be viewed in a given context.
		/// </summary>
		/// <param name="entry">The entry.</param>
		/// <returns></returns>
		public override bool IsVisible(RecordingEntry entry) {
			// Hidden both for a null entry and for an entry whose folder is no longer on disk, so
			// the command is never offered for a recording that is gone.
			return entry != null && Directory.Exists(entry.Path);
		}
	}

	/// <summary>
	///	Represents a group command object with corresponding label and icon.
	/// </summary>
	public abstract class GroupCommand {
		public string Label;
		public string ID;
		public bool LocationCommand;

		/// <summary>
		///	Occurs when group command is invoked.
		/// </summary>
		public event EventHandler OnExecute;

		/// <summary>
		///	Executes command.
		/// </summary>
        public virtual void Execute( IWorkspace workspace, RecordingEntry entry, StudyLibrarySet set ) {
			// Neither subclass here overrides Execute, so running them only raises this event; the
			// workspace, entry and set are not passed on to handlers.
			if (OnExecute != null)
				OnExecute(this, EventArgs.Empty);
		}

		/// <summary>
		///	Determines if command is visible.
		/// </summary>
		public virtual bool IsVisible(RecordingEntry entry) {
			// default is visible
			if (entry != null)
				return true;

			// The base rule shows a command for any non-null entry; subclasses narrow it further.
			return false;
		}

		/// <summary>
		///	Determines if command should be a ruled divider in menu.
		/// </summary>
		public virtual bool Divider {
			// Commands are ordinary menu items unless a subclass overrides this to return true.
			get { return false; }
		}
	}

	/// <summary>
	///     Summary description for OpenRecordingGroupCommand.
	/// </summary>
	public class OpenRecordingGroupCommand : GroupCommand {
		/// <summary>
		///     Constructs a new instance of the OpenRecordingGroupCommand class.
		/// </summary>
		public OpenRecordingGroupCommand() {
			// Like the archive command, this one is shown only when the entry's folder exists.
			Label = "Open Study";
			ID = "cmdOpenRecording";
		}

		/// <summary>
		///     Determines whether the command can be viewed in a given context.
		/// </summary>
		/// <param name="entry">The entry.</param>
		/// <returns></returns>
		public override bool IsVisible(RecordingEntry entry) {
			return entry != null && Directory.Exists(entry.Path);
		}
	}

	/// <summary>
	/// Summary description for PendingRecording.
	/// </summary>
	public class PendingRecording : BraneRix.ComponentModel.IDbSerializable {

		/// <summary>
		/// StartTime, ID and Label expose these fields read-only; after construction only ReadFrom
		/// changes them.
		/// </summary>
		DateTime start;
		Guid id;
		string label;

		/// <summary>
		/// Initializes a new instance of the PendingRecording class.
		/// </summary>
		public PendingRecording() {
		}

		/// <summary>
		/// Initializes a new instance of the PendingRecording class.
		/// </summary>
		/// <param name="startTime"></param>
		/// <param name="id"></param>
		/// <param name="label"></param>
		public PendingRecording( DateTime startTime, Guid id, string label ) {
			this.start = startTime;
			this.id = id;
			this.label = label;
			}

		public DateTime StartTime {
			get { return this.start; }
		}

		public string Label {
			get { return this.label; }
		}

		public Guid ID {
			get { return this.id; }
		}

		#region IDbSerializable Members

		public BraneRix.ComponentModel.DbSchema GetSchema() {

			BraneRix.ComponentModel.DbSchema schema;

			// The field names added here are the same keys that WriteTo and ReadFrom use, so
			// renaming one means changing all three methods.
			schema = new BraneRix.ComponentModel.DbSchema( "pending", "http://recorder.example/schemas/pending/1.0" );
			schema.AddField( "id", BraneRix.Data.FieldType.String, true );
			schema.AddField( "label", BraneRix.Data.FieldType.String );
			schema.AddField( "start", BraneRix.Data.FieldType.Integer );

			return schema;
		}

		public void WriteTo( BraneRix.ComponentModel.Record record ) {

			record["id"] = this.id.ToString();
			record["label"] = this.label ;
			// The start time is stored as its tick count, since the schema declares it an integer,
			// rather than as a date value.
			record["start"] = this.start.Ticks;
		}

		public void ReadFrom( BraneRix.ComponentModel.Record record ) {

			// The Guid is parsed back from the string WriteTo produced; ReadFrom throws if a field
			// is missing or the id text is not a valid Guid.
			this.id = new Guid( record["id"].ToString() );
			this.label = record["label"].ToString();
			// Rebuilding from ticks gives a DateTime of Unspecified kind, so any Local or Utc kind
			// of the original start time does not survive a round trip.
			this.start = new DateTime( record.Long( "start" ) );
		}

		#endregion
	}

    public static class ReportUtilities {

        #region Extension methods

        /// <summary>
        /// Gets a list of extension report IDs.
        /// </summary>
        /// <param name="report"></param>
        /// <returns></returns>
        public static string[] GetReportPartIDs( IReportDescription report ) {

            List<string> keys;
            System.Xml.XmlDocument doc;

            keys = new List<string>();

            // Any parse or lookup failure is swallowed, and whatever IDs were collected before the
            // failure are still returned, so a bad description yields a short or empty array
            // rather than an exception.
            try {

                doc = new System.Xml.XmlDocument();
                // With no resolver, external entities and DTDs in the description are not fetched
                // while loading.
                doc.XmlResolver = null;
                doc.LoadXml( report.Description );

                if (doc.DocumentElement != null) {

                    XmlNodeList nodes;

                    // The relative path selects only the root's direct children named
                    // partSections, and for each one the text of its first part child element
                    // becomes an ID.
                    nodes = doc.DocumentElement.SelectNodes( "partSections" );
                    foreach (XmlNode node in nodes) {

                        if (node["part"] != null)
                            keys.Add( node["part"].InnerText );
                        }
                    }
                }
            catch {
                }

            return keys.ToArray();
            }

        #endregion

        public static Period[] GetDayPeriods( Period period, bool fromNoon ) {

            List<Period> list;

            list = new List<Period>();

            // An empty period, or one of 300 days or more, yields an empty array rather than a day
            // list.
            if (!period.IsEmpty && period.Duration.TotalDays < 300d) {

                DateTime time;
                Period p;

                // Starting one day before From ensures the window holding From is produced; from
                // 08:00 with fromNoon set, the first window runs noon of the previous day to noon,
                // which covers 08:00.
                time = period.From.AddDays( -1 );
                if (fromNoon)
                    time = new DateTime( time.Year, time.Month, time.Day, 12, 0, 0 );
                else
                    time = new DateTime( time.Year, time.Month, time.Day, 0, 0, 0 );

                // Windows are kept only when they overlap the period; 08:00 one day to 10:00 the
                // next, from noon, gives two windows, and the loop ends because the next start,
                // noon, is past 10:00.
                while (time < period.To) {

                    p = new Period( time, time.AddDays( 1 ) );
                    if (p.Overlaps( period ))
                        list.Add( p );

                    time = time.AddDays( 1 );
                    }
                }

            return list.ToArray();
            }

        public static Period[] GetExplicitDayPeriods( Period period, Periods signalPeriods, out Period enclosure ) {

            Boolean error = false;
            Periods data, nearestFit;
            int k;
            Period day, ret;
            DateTime start;

            // data is the signal periods combined with the requested period; when nothing is left,
            // the out enclosure is Period.Empty and the result is an empty array.
            data = signalPeriods & period;
            if (data.IsEmpty) {
                enclosure = Period.Empty;
                return new Period[0];
                }
            foreach (Period p in data) {

                TimeSpan ts = p.Duration;

                // One signal stretch longer than a day cannot be folded onto a single day, so the
                // method gives up on matching and uses plain noon-to-noon windows over all the
                // data.
                if (ts.TotalHours > 24)
                    error = true;

                }

            if (error) {

                Period[] list;

                list = ReportUtilities.GetDayPeriods( data.Enclosing, true );
                enclosure = list[0];
                return list;
                }

            // When all the data fits inside 24 hours, that one enclosing span is both the only day
            // and the enclosure.
            if (data.Enclosing.Duration <= TimeSpan.FromHours( 24.0d )) {

                enclosure = data.Enclosing;

                return new Period[] { new Period( data.Enclosing ) };
                }

            List<Period> nearest;

            nearest = new List<Period>();
            nearestFit = new Periods();
            foreach (Period p in data) {

                TimeSpan diff, closest;

                // The first stretch seeds nearestFit; each later stretch keeps its time of day but
                // is moved onto the date of nearestFit's start, and then tried one day earlier,
                // the same day and one day later.
                if (nearestFit.IsEmpty)
                    nearestFit.Add( p );
                else {

                    Period[] days;
                    Int32 bestFit;

                    bestFit = 0;
                    days = new Period[3];

                    closest = TimeSpan.FromDays( 3 );

                    day = nearestFit.Enclosing;

                    start = new DateTime( day.From.Year, day.From.Month, day.From.Day, p.From.Hour, p.From.Minute, p.From.Second, DateTimeKind.Unspecified );

                    for (k = 0; k < 3; k++) {

                        DateTime nsp = start.AddDays( k - 1 );
                        Period np = new Period( nsp, nsp + p.Duration );
                        days[k] = np;
                        // The copy whose center is nearest to nearestFit's center wins, which
                        // folds separate nights onto one; a first night 22:00 to 06:00 has center
                        // 02:00, so a later 23:00 to 07:00 night lands on the same evening, with
                        // center 03:00 and a one-hour gap.
                        diff = np.Center - nearestFit.Enclosing.Center;

                        TimeSpan ts = TimeSpan.FromSeconds( Math.Abs( diff.TotalSeconds ) );

                        // If no candidate is within three days, bestFit stays 0 and the copy one
                        // day earlier is used.
                        if (ts < closest) {

                            bestFit = k;
                            closest = ts;
                            }
                        }

                    nearestFit |= days[bestFit];
                    }
                }

            enclosure = nearestFit.Enclosing;
            // A folded shape that still spans over 24 hours means the nights do not line up, and
            // the code takes the same noon-to-noon fallback as above.
            if (nearestFit.Enclosing.Duration <= TimeSpan.FromHours( 24.0d )) {

                // Day windows start at the folded start time and step a day at a time to the end
                // of the data; each window is cut down to the span of data inside it and kept only
                // if it overlaps the requested period.
                for (start = nearestFit.Enclosing.From; start < data.Enclosing.To; start = start.AddDays( 1 )) {

                    day = new Period( start, TimeSpan.FromHours( 24.0d ) );
                    day = (day & data).Enclosing;

                    if (day.Overlaps( period ))
                        nearest.Add( day );
                    }
                }
            else {

                Period[] list;

                list = ReportUtilities.GetDayPeriods( data.Enclosing, true );
                enclosure = list[0];
                return list;
                }

            return nearest.ToArray();
            }

        public static Periods GetInBedPeriods( Period period, IStatistics statistics, Boolean ignoreUpright ) {

            Periods upright = new Periods();
            IStatistics stats = statistics [period];

            // Scored sleep is used when it adds up to more than ten minutes; then the in-bed
            // periods are the sleep periods with wake periods removed.
            if (stats.Markers[Types.Sleep].Duration.Total.TotalMinutes > 10.0) {

                upright = stats [Types.Sleep].Time.Periods;
                upright &= stats [!(Expression)FullTypes.Sleep.Wake].Time.Periods;
                }
            else {

                Expression expr;
                Periods states;
                TimeSpan minimumMotionDur;

                // Without enough scored sleep, in-bed time is estimated from periods that are
                // neither awake nor, unless ignoreUpright is set, upright, within the statistics'
                // own time.
                expr = FullTypes.State.Awake;
                if (!ignoreUpright)
                    expr |= FullTypes.Position.Upright;

                states = stats [!expr].Time.Periods & stats.Time.Periods;
                minimumMotionDur = TimeSpan.FromMinutes( Constants.Settings.MinimumAnalysisRegionDuration );

                foreach (Period p in states) {

                    // Stretches shorter than the minimum analysis region length, read as minutes,
                    // are dropped so that short motion gaps do not count as time in bed.
                    if (p.Duration < minimumMotionDur)
                        continue;

                    upright.Add( p );
                    }
                }

            return upright;
            }

        public static Period GetRestPeriod( Period period, IStatistics statistics, Boolean ignoreUpright ) {

            Periods upright;

            upright = GetInBedPeriods( period, statistics, ignoreUpright );

            // The rest period is the single span from the first in-bed period's start to the last
            // one's end, and any gaps between them are included.
            return upright.Enclosing;
            }

        public static Period[] GetCycles( IStatistics stats, Expression periodMarker, Expression intermittenMarker, TimeSpan maximumDuration ) {

            List<Period> cycles;
            IMarkerStatistics maker;
            IStatistics item;
            Period sig, last;
			
            cycles = new List<Period>();

            item = stats [periodMarker];
            maker = item.Markers[intermittenMarker];
            // This sets the Relation on the shared marker statistics object before its items are
            // read, so the change stays with that object afterwards.
            maker.Relation = Period.Relation.Unknown;

            IMarkerResults markers = maker.Items;

            last = null;
            // Each cycle runs from one marker's start to the next marker's start and is kept only
            // when that gap is under maximumDuration; with starts at 0, 40 and 200 minutes and a
            // 90-minute limit, only 0 to 40 is kept.
            foreach (Marker m in markers) {

                if (last == null)
                    last = m.Period;
                else {

                    sig = m.Period;
                    TimeSpan facet = sig.From - last.From;

                    if (facet < maximumDuration)
                        cycles.Add( new Period( last.From, sig.From ) );

                    // last moves on even when a gap is too long, so a long gap breaks the chain
                    // without dropping later cycles.
                    last = sig;
                    }
                }

            return cycles.ToArray();
            }

        public static Period GetClosesDayFit( Period day, Period enclosure ) {

            int i, idx = 0;
            Period[] days = new Period[3];
            TimeSpan closest = TimeSpan.FromDays( 3 );

            // This is the same one-day-shift search as in GetExplicitDayPeriods: the enclosure's
            // time of day is put on day's date and the shift whose center is nearest to day's
            // center is returned.
            DateTime start = new DateTime( day.From.Year, day.From.Month, day.From.Day, enclosure.From.Hour, enclosure.From.Minute, enclosure.From.Second, DateTimeKind.Unspecified );

            for (i = 0; i < 3; i++) {

                DateTime nsp = start.AddDays( i - 1 );
                Period np = new Period( nsp, nsp + enclosure.Duration );
                days[i] = np;
                TimeSpan diff = np.Center - day.Center;

                TimeSpan ts = TimeSpan.FromSeconds( Math.Abs( diff.TotalSeconds ) );

                if (ts < closest) {

                    idx = i;
                    closest = ts;
                    }
                }

            // If no shift lands within three days, idx is still 0 and the copy one day before day
            // is returned.
            return days[idx];
            }

        }

    }
