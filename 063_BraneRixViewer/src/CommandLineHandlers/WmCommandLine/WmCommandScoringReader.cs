/*
 * Reads an XML scoring file of "stripe" elements into position markers. All markers share one
 * "Watermark" scoring key and one revision, both labelled with the night counter. Each stripe
 * gives a marker type from its code, an optional channel, and start and stop offsets in
 * milliseconds from the recording start. Stripes that are hidden, have no type or fail to parse
 * are skipped. Any failure while loading the file leaves the results empty or partial instead of
 * throwing. When ignoreUpright is set, upright position markers become unknown position.
 */
using System;
using System.Xml;

using BraneRix.ComponentModel;
using BraneRix.ScoringEngine;

namespace BraneRix.Viewer.CommandLineHandlers.WmCommandLine
{
    class WmCommandScoringReader : IScoringReader
    {
        private bool _ignoreUpright;
        private string _scoringFileName;
        private DateTime _startTime;
        private int _nightCounter;

        public WmCommandScoringReader(string scoringFileName, DateTime startTime, bool ignoreUpright, int nightCounter)
        {
            _ignoreUpright = ignoreUpright;
            _scoringFileName = scoringFileName;
            _startTime = startTime;
            _nightCounter = nightCounter;
        }

        #region IScoringReader Members

        public ScoringLoadResults Load()
        {
            ScoringLoadResults results = new ScoringLoadResults();
            LoadScoring(results);
            return results;
        }

        internal void LoadScoring(ScoringLoadResults results)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_scoringFileName);

                // "//stripe" selects stripe elements at any depth of the document.
                XmlNodeList nodelist = xmlDoc.DocumentElement.SelectNodes("//stripe");

                // When there are no stripes, neither a key nor a revision is added.
                if (nodelist.Count > 0)
                {
                    // For example, nightCounter 2 gives the name "Watermark Annotation 2" to both
                    // the key and the revision.
                    ScoringKey key = new ScoringKey("Watermark", "Watermark Annotation " + _nightCounter.ToString(), ScoringType.Markers, _startTime);
                    KeyToMarkers keyMarkers = new KeyToMarkers(key);
                    foreach (XmlNode node in nodelist)
                    {
                        Marker marker = MarkerFromNode(node);

                        if (marker != null)
                            keyMarkers.Markers.Add(marker);
                    }

                    // The revision lists only the single watermark key.
                    IRevision revision = new Revision("Watermark Annotation " + _nightCounter.ToString(), 0, String.Empty, String.Empty, null, _startTime, new ScoringKey[] { keyMarkers.Key }, null);

                    results.Revisions.Add(revision);
                    results.Add(keyMarkers.Key, keyMarkers.Markers);

                }
            }
            catch { }
        }

        private Marker MarkerFromNode(XmlNode node)
        {
            string channel = string.Empty;
            string isType = string.Empty;
            string stripecode = string.Empty;
            long stime = 0;
            long etime = 0;

            try
            {
                // A "visible" child whose text is not "true" (ignoring case) drops the stripe. A
                // stripe with no "visible" child is kept.
                if(node["visible"] !=null)
                {
                    if(String.Compare(node["visible"].InnerText,"true",StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        return null;
                    }
                }
                
                if (node["code"] != null)
                {
                    stripecode = node["code"].InnerText;
                    // The stripe code is mapped to a marker type name. If there is no code, the
                    // type stays empty and the stripe is dropped later.
                    isType = Constants.MarkerTypesToCode.CodeToType(stripecode);
                }

                if (node["channel"] != null)
                {
                    channel = node["channel"].InnerText;
                }
                

                // Map Upright positions to Unknown position (we're just going to ignore movment for derived purposes)
                if (_ignoreUpright && MarkerType.Parse(isType).CompareTo(FullTypes.Position.Upright) == 0)
                {
                    isType = FullTypes.Position.Unknown.ToString();
                }

                if (node["starttime"] != null)
                {
                    // A non-numeric time throws. The catch below then turns the stripe into null.
                    stime = Int64.Parse(node["starttime"].InnerText);
                }
                if (node["stoptime"] != null)
                {
                    etime = Int64.Parse(node["stoptime"].InnerText);
                }
                // Start and End time are backwards for these stripes
                if (stripecode == "1025")
                {
                    // For example, start 5000 and stop 2000 on code 1025 become 2000..3000. The
                    // original start value is discarded.
                    stime = etime;
                    etime = stime + 1000;
                }

                // Use one second after start time if stop time is before start time
                if (stime > etime)
                {
                    // For example, start 8000 and stop 6000 become 8000..9000.
                    etime = stime + 1000;
                }

                if (node["attribute"] != null)
                {
                    // An attribute that maps to a signal type overrides the "channel" text.
                    SignalType type = Constants.AttributeToType.AttribToType(node["attribute"].InnerText);
                    if (type != null)
                    {
                        channel = type.ToString();
                    }
                }

                // The offsets are relative to the start time. For example, starttime 90000 places
                // the marker 1.5 minutes after it.
                Period period = new Period(_startTime.AddMilliseconds(stime), _startTime.AddMilliseconds(etime));
                if (string.IsNullOrEmpty(isType))
                    return null;
                if (string.IsNullOrEmpty(channel))
                {
                    // A stripe with no channel gets a marker that is not tied to any signal.
                    return new Marker(period, MarkerType.Parse(isType));
                }
                return new Marker(period, MarkerType.Parse(isType), SignalType.Parse(channel));
            }
            catch
            {
                // Any parse failure drops only this stripe. LoadScoring skips null markers.
                return null;
            }

        }
        #endregion
    }
}
