/*
 * Describes a folder-based recording stored as channel description files plus separate data files,
 * with an optional scoring file. The constructor registers the files, copies subject info and the
 * recording name, then reads start and stop times from the description files. OnLoadSignals opens
 * one WatermarkSignal per description file that parses, and OnLoadMarkers reads scorings from the
 * first scoring file it finds, timed from the signals' start.
 */
using System;
using System.IO;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.WatermarkFileFormat;

internal sealed class WatermarkScanResult : ScanResult {
    private int _component;

    public WatermarkScanResult( String[] filenames, RecordingLocation location, int component )
        : base( location ) {
        _component = component;
        AddFiles( filenames );
        SubjectInfo info = OnLoadSubjectInfo();
        if( info != null ) {
            _recordingInfo.SubjectInfo = info;
        }
        _recordingInfo.RecID = location.RecordingName;
        // Must follow AddFiles, since LoadTimings walks Files.
        LoadTimings();
    }

    /// <summary>
    /// Each description file that parses overwrites start and stop, so with several files the last
    /// one in Files decides.
    /// </summary>
    private void LoadTimings() {
        foreach( String filename in Files ) {
            if( Path.GetExtension( filename ).ToLower() ==
                StringDecoder.DecodeString( -687188669 ) ) {
                ChannelTemplateBuilder file = ScoringFileParser.LoadScoringFile( filename );
                if( file != null && _recordingInfo != null ) {
                    _recordingInfo.RecordingStart = file.GetStartTime();
                    _recordingInfo.RecordingStop = file.GetEndTime();
                }
            }
        }
    }

    protected override string Type {
        get { return StringDecoder.DecodeString( -687188056 ); }
    }

    protected override void OnLoadMarkers( ref ScoringsTemp scorings, ref ISignals signals ) {
        base.OnLoadMarkers( ref scorings, ref signals );

        foreach( string filename in Files ) {
            if( Path.GetExtension( filename ).ToLower() ==
                StringDecoder.DecodeString( -687187970 ) ) {
                // Marker times are read against the signals' start time, so the signals must
                // already carry it; only the first matching file is read.
                ScoringReader reader = new ScoringReader( filename, signals.StartTime );
                scorings.Load( reader );
                return;
            }
        }
    }

    protected override void OnLoadSignals( ref ScoringsTemp scorings, ref ISignals signals ) {
        base.OnLoadSignals( ref scorings, ref signals );

        foreach( string filename in Files ) {
            string native = Path.GetExtension( filename ).ToLower();
            if( native == StringDecoder.DecodeString( -687188669 ) ) {
                ChannelTemplateBuilder file = ScoringFileParser.LoadScoringFile( filename );
                if( file != null ) {
                    // The data file path is the lowercased description path with the description
                    // extension text replaced by the data extension text.
                    string watermarkedFile =
                        filename.ToLower().Replace(
                            StringDecoder.DecodeString( -687188669 )
                            , StringDecoder.DecodeString( -687187991 ) );
                    try {
                        // The stream is not closed here but handed to the signal; if the data file
                        // is missing or cannot be opened, that channel is silently left out.
                        FileStream stream = new FileStream( watermarkedFile, FileMode.Open,
                                                            FileAccess.Read );
                        WatermarkSignal signal = new WatermarkSignal( stream, file );
                        signals.Add( signal );
                    } catch {
                    }
                }
            }
        }
    }

    public override bool IsNativeFormat {
        get { return false; }
    }

    public override System.Version Version {
        get
        {
            return new System.Version( 1, 0, 0 );
        }
    }
    public override bool IsFolderBased {
        get { return true; }
    }
}
