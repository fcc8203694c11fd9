/*
 * Reads experiment events, bad-data marks and notes from tables of an already open SQLite
 * connection. Each loader runs one select, copies every row into a small record and returns the
 * records as an array. Stored times are tick counts; when a time zone is given they are read as
 * UTC and converted into it, except note times, which stay as stored. LoadEvents turns bad marks
 * and experiment events into markers, puts them all under one manual scoring with a single
 * revision, and hands that to the scorings. The caller owns the connection and must keep it open
 * during these calls.
 */
using System;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Groups;


namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    /// <summary>
    /// Reads bad-data marks and experiment events from an open Garrezo SQLite database and loads
    /// them into the scorings as markers.
    /// </summary>
    public static class Garrezo2MarksLoader
    {
        /// <summary>
        /// Each row becomes one event. EventId, SubjectId, EventIndex and EventTime must hold
        /// integer values, since anything else, NULL included, makes the unboxing cast throw and
        /// ends the load; EventName becomes null when the cell is not text.
        /// </summary>
        public static Garrezo2ExperimentEvent[] LoadExperimentEvents(System.Data.SQLite.SQLiteConnection connection, TimeZoneInfo timeZone)
        {
            List<Garrezo2ExperimentEvent> experimentEvents = new List<Garrezo2ExperimentEvent>();

            System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("select EventId, SubjectId, EventIndex, EventName, EventTime from ExperimentEvents", connection);
            using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
            {
                // One buffer is reused for every row, and GetValues overwrites it, so its values
                // must be used before the next Read call.
                object[] values = new object[5];

                while (reader.Read())
                {
                    int fieldCount = reader.GetValues(values);
                    // Rows that yield fewer than five values are skipped rather than partly
                    // filled.
                    if (fieldCount == values.Length)
                    {
                        // The column holds DateTime ticks; with a time zone the value is treated
                        // as UTC, so ticks for 12:00 UTC become 13:00 in a zone one hour ahead of
                        // UTC.
                        DateTime eventTime = new DateTime((long)values[4]);
                        if (timeZone != null)
                            eventTime = TimeZoneInfo.ConvertTimeFromUtc(eventTime, timeZone);

                        experimentEvents.Add(new Garrezo2ExperimentEvent
                        {
                            EventId = (long)values[0],
                            SubjectId = (long)values[1],
                            EventIndex = (long)values[2],
                            EventName = values[3] as string,
                            EventTime = eventTime
                        });
                    }
                }
            }

            return experimentEvents.ToArray();
        }

        public static Garrezo2BadMark[] LoadBadMarks(System.Data.SQLite.SQLiteConnection connection, TimeZoneInfo timeZone)
        {
            List<Garrezo2BadMark> badMarks = new List<Garrezo2BadMark>();
            System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("select BadDataMarkId, SubjectChannelId, StartTime, EndTime from BadDataMarks", connection);
            using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
            {
                object[] values = new object[4];

                while (reader.Read())
                {
                    int fieldCount = reader.GetValues(values);
                    if (fieldCount == values.Length)
                    {
                        // Start and end are converted with the same zone, so the span between them
                        // is kept except across a daylight-saving change.
                        DateTime startTime = new DateTime((long)values[2]);
                        DateTime endTime = new DateTime((long)values[3]);
                        if (timeZone != null)
                        {
                            startTime = TimeZoneInfo.ConvertTimeFromUtc(startTime, timeZone);
                            endTime = TimeZoneInfo.ConvertTimeFromUtc(endTime, timeZone);
                        }

                        badMarks.Add(new Garrezo2BadMark
                        {
                            BadDataMarkId = (long)values[0],
                            SubjectChannelId = (long)values[1],
                            StartTime = startTime,
                            EndTime = endTime
                        });
                    }
                }
            }
            return badMarks.ToArray();
        }

        public static Garrezo2Note[] LoadNotes(System.Data.SQLite.SQLiteConnection connection)
        {
            List<Garrezo2Note> notes = new List<Garrezo2Note>();
            // NoteTime is built from ticks but is never converted to a time zone, and CreatedTime
            // is kept as the stored text.
            System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("select NoteId, SubjectChannelId, IsNewNote, IsChangeNote, NoteText, UserName, NoteTime, CreatedTime from Notes", connection);
            using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
            {
                object[] values = new object[8];

                while (reader.Read())
                {
                    int fieldCount = reader.GetValues(values);
                    if (fieldCount == values.Length)
                    {
                        notes.Add(new Garrezo2Note
                        {
                            NoteId = (long)values[0],
                            SubjectChannelId = (long)values[1],
                            IsNewNote = (long)values[2],
                            IsChangeNote = (long)values[3],
                            NoteText = values[4] as string,
                            UserName = values[5] as string,
                            NoteTime = new DateTime((long)values[6]),
                            CreatedTime = values[7] as string
                        });
                    }
                }
            }
            return notes.ToArray();
        }

        public static void LoadEvents(IScorings scorings, ISignals signals, System.Data.SQLite.SQLiteConnection connection, TimeZoneInfo timeZone)
        {
            // Signal types are resolved before any marker is built: the first signal's type is the
            // fallback, and it stays null when there are no signals.
            ScoringLoadResults scoring = new ScoringLoadResults();
            MarkerContainer markers = new MarkerContainer();

            SignalType signalType = null;
            if (signals.Count > 0)
                signalType = signals[0].Info.Type;

            Garrezo2BadMark[] badMarks = LoadBadMarks(connection, timeZone);
            // For each bad mark, the ChannelSignal whose Id equals the mark's SubjectChannelId
            // supplies the type; with no match the fallback is used, so a mark on channel 7 with
            // no ChannelSignal of Id 7 gets the first signal's type.
            foreach (Garrezo2BadMark badMark in badMarks)
                markers.Add(badMark.ToMarker(signals.OfType<ChannelSignal>().Where(signal => signal.Id == badMark.SubjectChannelId).Select(signal => signal.Info.Type).FirstOrDefault() ?? signalType));

            Garrezo2ExperimentEvent[] experimentEvents = LoadExperimentEvents(connection, timeZone);
            // Each experiment event takes the fallback type.
            foreach (Garrezo2ExperimentEvent experimentEvent in experimentEvents)
                markers.Add(experimentEvent.ToMarker(signalType));

            // Both kinds of markers share this one key, so they load as a single manual scoring;
            // the revision lists only this key and starts at the signals' start time.
            ScoringKey key = new ScoringKey("garrezo_badmark_events", "garrezo_badmark_events", ScoringType.Manual);
            scoring.Add(key, markers);
            scoring.Revisions.Add(new Revision(
                "garrezo_badmark_events",
                0,
                "garrezo_badmark_events",
                null,
                signals.StartTime,
                new ScoringKey[] { key },
                false
                ));

            // The scorings are loaded once, after every marker and the revision are in place.
            scorings.Load(scoring);
        }
    }
}
