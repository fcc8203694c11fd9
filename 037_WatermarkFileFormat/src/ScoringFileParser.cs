/*
 * Reads two kinds of scoring input: a line-based key=value file that fills a
 * ChannelTemplateBuilder, and an XML file whose selected nodes become markers under one signal
 * scoring key. LoadScoringFile checks the extension and existence, then hands each key=value line
 * to AddValuesToWatermarkFile, which sends value-label lines on to AddTrendLinePointToFile.
 * LoadScoringXml converts each selected node with ConvertXmlNodeToMarker and adds the revision and
 * markers to the caller's results. Failures are swallowed: the line loader returns null and the
 * XML loader returns without reporting.
 */
using System;
using System.IO;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.ScoringEngine;
using BraneRix.ScoringEngine.Groups;

internal static class ScoringFileParser {
    /// <summary>
    /// Returns null for a wrong extension (compared lowercased), a missing file, or any exception
    /// while parsing, including one bad number or date; otherwise the builder holds every
    /// recognized key that was found.
    /// </summary>
    public static ChannelTemplateBuilder LoadScoringFile( string filename ) {
        // Check for valid file
        if( Path.GetExtension( filename ).ToLower() != StringDecoder.DecodeString( -687188669 ) ||
            !File.Exists( filename ) ) {
            return null;
        }

        try {
            // Splitting on '\n' alone leaves a trailing '\r' on CRLF lines, which the later Trim
            // calls remove; blank lines are dropped.
            String[] lines = File.ReadAllText( filename ).Split( new char[] { '\n' },
                                                                 StringSplitOptions.
                                                                     RemoveEmptyEntries );

            ChannelTemplateBuilder file = new ChannelTemplateBuilder();

            foreach( string line in lines ) {
                string[] keyvalue = line.Split( new char[] { '=' } );
                // Lines with no '=' or with more than one are skipped, so a value that contains
                // '=' is ignored rather than cut short.
                if( keyvalue.Length == 2 ) {
                    AddValuesToWatermarkFile( file, keyvalue );
                }
            }

            return file;
        } catch {
            return null;
        }
    }

    /// <summary>
    /// Keys match after trimming and lowercasing; the first match wins and unknown keys are
    /// ignored. Parse calls throw on bad text, which aborts the whole file in LoadScoringFile.
    /// </summary>
    private static void AddValuesToWatermarkFile( ChannelTemplateBuilder file, string[] keyvalue ) {
        string key = keyvalue[0].Trim().ToLower();
        string value = keyvalue[1].Trim();

        if( key == StringDecoder.DecodeString( -687188658 ) ) {
            file.SetTypeName( value );
        } else if( key == StringDecoder.DecodeString( -687188801 ) ) {
            file.SetLabel( value );
        } else if( key == StringDecoder.DecodeString( -687188841 ) ) {
            file.SetUnit( value );
        } else if( key == StringDecoder.DecodeString( -687188856 ) ) {
            file.SetSamplingRate( Utilities.DoubleStringToValue( value ) );
        } else if( key == StringDecoder.DecodeString( -687188743 ) ) {
            file.SetSampleCount( Int64.Parse( value ) );
        } else if( key == StringDecoder.DecodeString( -687188784 ) ) {
            file.SetScale( Utilities.DoubleStringToValue( value ) );
        } else if( key == StringDecoder.DecodeString( -687188798 ) ) {
            file.SetDecimals( Int32.Parse( value ) );
        } else if( key == StringDecoder.DecodeString( -687188937 ) ) {
            file.SetBitDepth( Int32.Parse( value ) );
        } else if( key == StringDecoder.DecodeString( -687188948 ) ) {
            file.SetMinimum( Utilities.DoubleStringToValue( value ) );
        } else if( key == StringDecoder.DecodeString( -687188964 ) ) {
            file.SetMaximum( Utilities.DoubleStringToValue( value ) );
        } else if( key == StringDecoder.DecodeString( -687188980 ) ) {
            // Start date and start clock are parsed separately with fixed formats under the
            // current culture, so the accepted text can depend on the machine's culture settings.
            file.SetStartDate( DateTime.ParseExact( value,
                                                    StringDecoder.DecodeString( -687189920 ),
                                                    System.Globalization.
                                                        CultureInfo.CurrentCulture ) );
        } else if( key == StringDecoder.DecodeString( -687188893 ) ) {
            file.SetStartClock( DateTime.ParseExact( value,
                                                     StringDecoder.DecodeString( -687189941 ),
                                                     System.Globalization.CultureInfo.
                                                         CurrentCulture ) );
        } else if( key == StringDecoder.DecodeString( -687188902 ) ) {
            AddTrendLinePointToFile( file, value );
        }
    }

    /// <summary>
    /// Takes number,label with exactly one comma, such as 2.5,High giving key 2.5 and label High
    /// where '.' is the decimal point; other comma counts are skipped, and a parse or add failure
    /// drops only this point.
    /// </summary>
    private static void AddTrendLinePointToFile( ChannelTemplateBuilder file, string csv ) {
        string[] splitted = csv.Split( new char[] { ',' } );
        if( splitted.Length == 2 ) {
            try {
                file.GetValueLabels().Add( Double.Parse( splitted[0] ), splitted[1] );
            } catch {
            }
        }
    }

    internal static void LoadScoringXml( ScoringLoadResults scorings, string filename, DateTime recordingDateTime ) {
        try {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the document
            // refers to.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load( filename );
            XmlNodeList nodes = xmlDocument.DocumentElement.SelectNodes( StringDecoder.DecodeString( -687188045 ) );
            // When no nodes match, nothing is added to scorings, not even an empty revision.
            if( nodes.Count > 0 ) {
                // One Signal scoring key at the recording time; the same array goes into the
                // Revision, so the revision and the marker list share this key.
                ScoringKey[] category = new ScoringKey[] {
                                                             new ScoringKey( StringDecoder.DecodeString( -687188056 )
                                                                             ,
                                                                             StringDecoder.DecodeString( -687188072 )
                                                                             ,
                                                                             ScoringType.Signal,
                                                                             recordingDateTime )
                                                         };
                KeyToMarkers key = new KeyToMarkers( category[0] );
                Revision item = new Revision( StringDecoder.DecodeString( -687188072 ), 0,
                                              string.Empty, null, recordingDateTime, category,
                                              true );
                foreach( XmlNode item2 in nodes ) {
                    Marker marker = ConvertXmlNodeToMarker( item2, recordingDateTime );
                    if( marker != null ) {
                        // Nodes that fail to convert come back null and are skipped without
                        // stopping the loop.
                        key.Markers.Add( marker );
                    }
                }
                scorings.Revisions.Add( item );
                scorings.Add( key.Key, key.Markers );
            }
        } catch {
        }
    }

    /// <summary>
    /// Returns null when a filter child exists whose text differs from the expected value
    /// (case-insensitive), when no type element is present, or on any parse failure. Missing
    /// elements keep their defaults: empty strings and zero offsets.
    /// </summary>
    private static Marker ConvertXmlNodeToMarker( XmlNode node, DateTime dt ) {
        string signal = string.Empty;
        string type = string.Empty;
        long start = 0;
        long end = 0;
        try
        {
            if (node[StringDecoder.DecodeString(-687188488)] != null && String.Compare(node[StringDecoder.DecodeString(-687188488)].InnerText,
                StringDecoder.DecodeString(-687189342), StringComparison.CurrentCultureIgnoreCase) != 0)
                return null;

            if (node[StringDecoder.DecodeString(-687189419)] != null)
            {
                signal = node[StringDecoder.DecodeString(-687189419)].InnerText;
            }
            if (node[StringDecoder.DecodeString(-687187981)] != null)
            {
                type = node[StringDecoder.DecodeString(-687187981)].InnerText;
            }
            if (node[StringDecoder.DecodeString(-687189437)] != null)
            {
                start = long.Parse(node[StringDecoder.DecodeString(-687189437)].InnerText);
            }
            if (node[StringDecoder.DecodeString(-687188557)] != null)
            {
                end = long.Parse(node[StringDecoder.DecodeString(-687188557)].InnerText);
            }
            // Start and end are millisecond offsets from dt. An end before the start, including a
            // missing end, becomes start plus one second: start 5000 with end 2000 gives dt+5 s to
            // dt+6 s.
            if (start > end)
            {
                end = start + 1000;
            }

            Period period = new Period(dt.AddMilliseconds((double)start), dt.AddMilliseconds((double)end));
            if (!string.IsNullOrEmpty(type))
            {
                // The signal element is optional; without it the marker carries only period and
                // type.
                if (string.IsNullOrEmpty(signal) )
                {
                    Marker result = new Marker( period, MarkerType.Parse( type ) );
                    return result;
                }
                else
                {
                    Marker result = new Marker( period, MarkerType.Parse( type ), SignalType.Parse( signal ),
                                   null );
                    return result;
                }
            }
        }
        catch
        {
        }
        return null;
    }
}
