/*
 * Turns a Brarovan parcel into scoring markers: it reads record start times, marker names and
 * signal types from named entries, then walks the fixed-size records in "data" and files each
 * marker under the parent scoring key or under a cloned key for each nonzero group. Start times
 * are matched to records by position, so the nth time belongs to the nth record. The results are
 * added as revisions and marker lists to the caller's ScoringLoadResults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using BraneRix.DataEngine.Mapping;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
    public class S3MarkerLoader
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (S3MarkerLoader));

        public static void LoadScorings(Parcel parcel, ScoringKey key, bool add80, ref ScoringLoadResults results)
        {
            // Without any start times nothing is loaded, since every record takes its time by
            // position.
            var times = GetS3Timing(parcel);
            if (times.Count <= 0) return;

            var names = GetEventsNames(parcel);
            var types = GetTypes(parcel, names);

            var data = parcel.GetData("data");
            Parcel extendedParcel = null;
            // The extended parcel holds per-record extra data such as movement codes; it stays
            // null if data2 is absent or does not parse, and only movement records read it.
            try { extendedParcel=new Parcel(parcel.GetData("data2"));}catch{}

            if(data!=null)
                LoadScoringsInternal(extendedParcel, names, types, times, data, key, add80, ref results);
        }

        private static List<DateTime> GetS3Timing(Parcel parcel)
        {
            var res = new List<DateTime>();
            var startData = parcel.GetData("TEST.START");
            if (startData == null) return res;

            using (var ms = new MemoryStream(startData))
            using (var reader = new BinaryReader(ms))
            {
                // Records that cannot form a date get this value, DateTime.MinValue plus one
                // minute, so the list keeps one entry per record.
                var minBrarovanDateTime = DateTime.MinValue.AddSeconds(60);

                // Each record is 16 bytes: a 2-byte year, one byte each for month, day, hour,
                // minute and second, one ignored byte, and a 4-byte fraction divided by 1000 into
                // milliseconds, so 250000 gives 250 ms.
                while (ms.Position < ms.Length)
                {
                    var year = reader.ReadInt16();
                    var month = reader.ReadByte();
                    var day = reader.ReadByte();
                    var hour = reader.ReadByte();
                    var minute = reader.ReadByte();
                    var seconds = reader.ReadByte();
                    reader.ReadByte();
                    var ms0 = reader.ReadUInt32();

                    // A record that passes the check but is still not a real date, such as day 31
                    // in April, also takes the stand-in value, so later times keep their slots.
                    try
                    {
                        // The check lets through month or day 0 and fractions of 1,000,000 or
                        // more; DateTime then throws and the catch below supplies the fallback.
                        if (year > 0 && month < 13 && day < 32)
                        {
                            var d = new DateTime(year, month, day, hour, minute, seconds, (int) (ms0/1000));
                            res.Add(d);
                        }
                        else
                        {
                            res.Add(minBrarovanDateTime);
                        }
                    }
                    catch
                    {
                        res.Add(minBrarovanDateTime);
                    }
                }

                reader.Close();
            }

            return res;
        }

        private static List<SignalType> GetTypes(Parcel parcel, IList<string> markerNames)
        {
            var res = new List<SignalType>();
            var p = new Parcel(parcel.GetData("CFG.COMMANDS"));
            // One type is added per found descriptor; a failed descriptor adds an empty type, and a
            // missing one adds none, so the index check below handles short lists.
            for (var i = 0; i < markerNames.Count; i++)
            {
                // Descriptor i is the i-th CMD.MRKDESC command; its ARG.MRKDESC payload is a
                // nested parcel holding main, sub and state ID strings, which are parsed and then
                // remapped through EBMLegacyPatchMap.
                var pt = p.GetParcel("CMD.MRKDESC", i);
                if (pt != null)
                {
                    try
                    {
                        var descriptorData = pt.GetData("ARG.MRKDESC", 0);
                        if (descriptorData != null)
                        {
                            var descriptor = new Parcel(descriptorData);
                            var mainId = descriptor.GetString("ID.MAIN", 0);
                            var subId = descriptor.GetString("ID.SUB", 0);
                            var stateId = descriptor.GetString("ID.STATE", 0);
                            var signalType = SignalType.Parse(mainId, subId, stateId);
                            res.Add(EBMLegacyPatchMap.MapType(signalType.FullType));
                        }
                        else
                            res.Add(SignalType.Empty);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error while getting signal types", ex);
                        res.Add(SignalType.Empty);
                    }
                }
            }
            return res;
        }

        private static List<string> GetEventsNames(Parcel parcel)
        {
            var res = new List<string>();
            // Marker names keep their order of appearance, since records refer to them by
            // zero-based position in this list.
            var pd = new Parcel(parcel.GetData("DATA.COMPLEX"));
            var cnt = pd.CountKeys("DATA.MRKNAME");
            for (var i = 0; i < cnt; i++)
            {
                res.Add(pd.GetString("DATA.MRKNAME", i));
            }
            return res;
        }

        private static void LoadScoringsInternal(Parcel p3, IList<string> markerNames, IList<SignalType> signalTypes,
            IList<DateTime> times,
            byte[] keysData, ScoringKey parentKey, bool add80, ref ScoringLoadResults result)
        {
            var keyToMarkersParent = new KeyToMarkers(parentKey);

            var complexKeys = new Dictionary<uint, KeyToMarkers>();
            using (var ms = new MemoryStream(keysData))
            using (var reader = new BinaryReader(ms))
            {
                var markerCounter = 0;
                var firstEventLoad = false;
                try
                {
                    while (ms.Position < ms.Length)
                    {
                        // Each record is 32 bytes: signal index, extra-data index, marker name
                        // index, an ignored double, a time in seconds, a group id and four ignored
                        // bytes; with add80 another 80 bytes follow and are skipped.
                        var signalIndex = reader.ReadUInt16();
                        var signalType = SignalType.Empty;
                        // The signal index selects from the types list; an index past its end
                        // yields SignalType.Empty.
                        if (signalIndex >= 0 && signalIndex < signalTypes.Count)
                            signalType = signalTypes[signalIndex];

                        // This value is used only as the index of the DATA.MOVMNT entry for
                        // movement markers.
                        var extendedDataSize = reader.ReadUInt16();
                        var markerIdx = (int) reader.ReadUInt32();
                        // An out-of-range marker index or a truncated record throws outside the
                        // per-record try, so the outer catch ends reading; markers gathered so far
                        // are still published below.
                        var markerName = markerNames[markerIdx];
                        reader.ReadDouble();
                        var time = TimeSpan.FromSeconds(reader.ReadDouble());

                        var grp = reader.ReadUInt32();

                        reader.ReadByte();
                        reader.ReadByte();
                        reader.ReadByte();
                        reader.ReadByte();

                        KeyToMarkers keyToMarkers;
                        // Group 0 records belong to the parent key and keep their main and sub
                        // type but drop the state; any other group gets its own cloned key and an
                        // empty signal type.
                        if (grp == 0)
                        {
                            keyToMarkers = keyToMarkersParent;
                            signalType = SignalType.Parse(signalType.MainType, signalType.SubType, string.Empty);
                            firstEventLoad = true;
                        }
                        else
                        {
                            keyToMarkers = GetComplexKey(grp, complexKeys, parentKey);
                            signalType = SignalType.Empty;
                        }
                        try
                        {
                            Marker marker=null;
                            if (markerName == "movement")
                            {
                                // The movement code comes from the extended parcel's DATA.MOVMNT
                                // entry at the record's extra-data index and is stored as the
                                // Movement_Code property.
                                var movemetCode= p3.GetParcel("DATA.MOVMNT", extendedDataSize)
                                    .GetString("ARG.MOVMNT.I1",0);
                                 marker = new Marker(new Period(times[markerCounter],time),MarkerType.Parse(markerName), signalType);
                                marker.Properties.Add("Movement_Code",movemetCode);
                            }
                            else
                                marker = new Marker(new Period(times[markerCounter], time), MarkerType.Parse(markerName), signalType);
                            if (marker != null)
                            {
                                // Marker keys are remapped for the Brarovan source before the
                                // marker is stored.
                                marker.Key = SignalMarkerMapper.Instance.MapMarkerKey(marker.Key, "Brarovan");
                                keyToMarkers.Markers.Add(marker);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error("Error while load Brarovan marker", ex);
                        }
                        // The counter advances even when the marker failed, so the next record
                        // still takes the next start time.
                        markerCounter++;
                        if (add80) 
                            ms.Seek(80, SeekOrigin.Current);
                    }
                }
                catch (Exception e)
                {
                    log.Error("Error while load Brarovan markers", e);
                }

                // The parent key is published only if at least one group-0 record was read; with
                // none, complex keys get only their own revision.
                if (firstEventLoad)
                {
                    result.Revisions.Add(new Revision(parentKey.Name, 0, string.Empty, null, DateTime.Now,
                        new[] {keyToMarkersParent.Key}));
                    result.Add(keyToMarkersParent.Key, keyToMarkersParent.Markers);
                }

                // When a parent was published, each complex key gets a revision pairing it with
                // the parent, plus its own revision; both are named from resource format strings
                // with the parent's name.
                foreach (var keyToMarkers in complexKeys.Values)
                {
                    if (firstEventLoad)
                    {
                        result.Revisions.Add(new Revision(
                            string.Format(ResourceStrings.StringResource07(), keyToMarkersParent.Key.Name, string.Empty), 0,
                            string.Empty, null, DateTime.Now, new[] {keyToMarkersParent.Key, keyToMarkers.Key}));
                    }
                    result.Revisions.Add(new Revision(
                        string.Format(ResourceStrings.StringResource09(), keyToMarkersParent.Key.Name, string.Empty), 0,
                        string.Empty, null, DateTime.Now, new[] {keyToMarkers.Key}));
                    result.Add(keyToMarkers.Key, keyToMarkers.Markers);
                }

                reader.Close();
            }
        }

        /// <summary>
        /// Returns the cached key for a group, or clones the parent key for a new one; the first
        /// new group keeps the parent's name and later ones add _1, _2 and so on, so groups 5 and 9
        /// under Scoring become Scoring and Scoring_1.
        /// </summary>
        private static KeyToMarkers GetComplexKey(uint grp, Dictionary<uint, KeyToMarkers> complexKeys, ScoringKey parentKey)
        {
            if (complexKeys.ContainsKey(grp))
                return complexKeys[grp];
            

            var scoringKey = (ScoringKey) parentKey.Clone();
            var nameSuffix = complexKeys.Count == 0 ? string.Empty : string.Format("_{0}", complexKeys.Count);
            scoringKey.Name = string.Format("{0}{1}", scoringKey.Name, nameSuffix);
            var keyToMarkers = new KeyToMarkers(scoringKey);
            complexKeys.Add(grp, keyToMarkers);
            return keyToMarkers;
        }

    }
}
