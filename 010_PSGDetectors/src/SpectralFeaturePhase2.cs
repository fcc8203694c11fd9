/*
 * Turns each epoch of several time-aligned streams into a 14-value feature vector and stores it in
 * the shared EpochStore under the reader's index. Initialize checks that the required stream
 * groups exist, band-pass filters them, and builds a reader over Period or the whole recording. It
 * then fills the band table and records the reader's start time in the store. Process runs once
 * per epoch, computing band powers per stream group plus variance, spectral edge, RMS and a
 * threshold fraction. It skips the epoch whenever any group yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

using Lorvitor.ScoringEngine.Core;

internal sealed class SpectralFeaturePhase2 : SignalAnalysisPhase
{
    // Computes the epochs' features into the store; scores nothing.
    public override Expression ScoredMarkers { get { return null; } }
    /// <summary>
    /// Reads every stream in epoch-long, synchronized chunks. It is created in Initialize, so
    /// Process and IsDone rely on Initialize having returned true.
    /// </summary>
    SynchronousStreamReader reader;
    private readonly SleepScoringDetectorSettings settings;
    private EpochStore epochStore;
    /// <summary>
    /// Set when the second pair of streams is absent but the first pair exists. Process then
    /// computes the second-pair features and the spectral edge from the first pair.
    /// </summary>
    private bool useFirstPairForSecond;
    /// <summary>
    /// Ten bands kept in a fixed order, which Process addresses by position. Reordering or
    /// inserting an entry silently changes which features are produced.
    /// </summary>
    private List<PowerbandInfo> powerbands = new List<PowerbandInfo>();

    public SpectralFeaturePhase2( SleepScoringDetectorSettings detectorSettings, EpochStore store )
    {
        settings = detectorSettings;
        epochStore = store;
    }

    /// <summary>
    /// Each missing group logs its own warning instead of returning at once, so every absent group
    /// is reported before the method fails. A missing second pair alone is tolerated as long as the
    /// first pair exists.
    /// </summary>
    public override bool Initialize()
    {
        if( settings == null ) { return false;  }

        bool isValid = true;
        bool hasFirstPair = true;

        if( !HasAnyStream( StringResolver.DecryptString(-1696395491),StringResolver.DecryptString(-1696395502)) ) 
        {
            LogWarning( StringResolver.DecryptString(-1696393998) );
            isValid = false;
            hasFirstPair = false;
        }

        if( !HasAnyStream( StringResolver.DecryptString(-1696395477), StringResolver.DecryptString(-1696395488) ) )
        {
            if( hasFirstPair )
            {
                useFirstPairForSecond = true;
            }
            else
            {
                LogWarning( StringResolver.DecryptString(-1696393945) );
                isValid = false;
            }
        }

        if( !HasAnyStream( StringResolver.DecryptString(-1696395463) ) ) 
        {
            LogWarning( StringResolver.DecryptString(-1696393896) );
            isValid = false;
        }

        if( !HasAnyStream( StringResolver.DecryptString(-1696394106),StringResolver.DecryptString(-1696394081)) )
        {
            LogWarning( StringResolver.DecryptString(-1696393867) );
            isValid = false;
        }

        if( !HasAnyStream( StringResolver.DecryptString(-1696396790) ) ) 
        {
            LogWarning( StringResolver.DecryptString(-1696393818) );
            isValid = false;
        }

        if( !isValid ) { return false; }

        // Filters are applied to the streams before the reader is built from them.
        BandPassFilter();

        // Without a Period, MinValue and MaxValue let the reader span all available data.
        if( Period != null ) 
        {
            reader = SynchronousStreamReader.CreateFromStreams( Streams, settings.EpochDuration, Period.From, Period.To );
        } 
        else 
        {
            reader = SynchronousStreamReader.CreateFromStreams( Streams, settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue );
        }
        
        AddBandPowerInfo();
        ConnectSessionEvents();

        epochStore.StartTime( reader.StartTime );

        return true;
    }

    /// <summary>
    /// Positions 0 to 9 are 0.5–4, 2–4, 4–8, 6–8, 8–12, 12–16, 12–14, 16–30, 30–40 and 0.5–40 Hz.
    /// CalculateBandPowers appends an entropy value at position 10 and the mean spectrum at
    /// position 11.
    /// </summary>
    private void AddBandPowerInfo() 
    {
        powerbands.Add( new PowerbandInfo() 
        {
            Low = 0.5, High = 4, Name = StringResolver.DecryptString(-1696395447) 
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 2, High = 4, Name = StringResolver.DecryptString(-1696393761)
        } );

        powerbands.Add( new PowerbandInfo()
        {
            Low = 4, High = 8, Name = StringResolver.DecryptString(-1696395427)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 6, High = 8, Name = StringResolver.DecryptString(-1696393776)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 8, High = 12, Name = StringResolver.DecryptString(-1696395439)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 12, High = 16, Name = StringResolver.DecryptString(-1696395419)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 12, High = 14, Name = StringResolver.DecryptString(-1696393755)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 16, High = 30, Name = StringResolver.DecryptString(-1696395399)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 30, High = 40, Name = StringResolver.DecryptString(-1696395380)
        } );
        
        powerbands.Add( new PowerbandInfo()
        {
            Low = 0.5, High = 40, Name = StringResolver.DecryptString(-1696395392)
        } );
    }
    
    /// <summary>
    /// True if at least one name is present; an empty argument list gives false.
    /// </summary>
    private bool HasAnyStream(params String[] names)
    {
        bool found = false;
        
        foreach (var name in names)
        {
            found = found || Streams.Contains(name);
        }

        return found;
    }

    /// <summary>
    /// Filters more streams than Initialize checks for, and SetBandPass skips any that are absent.
    /// The single stream gets a 10–70 Hz band, while the others get 0.1–70 Hz.
    /// </summary>
    private void BandPassFilter()
    {
        SetBandPass(StringResolver.DecryptString(-1696395491), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696395502), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696393738), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696388593), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696395477), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696395488), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696394106), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696394081), 0.1, 70);
        SetBandPass(StringResolver.DecryptString(-1696395463), 10, 70);
    }

    private void SetBandPass( string stream, double low, double high )
    {
        if( Streams.Contains(stream) )
        {
            Streams[stream].ApplyButterworthFilter( low, high, true );
        }
    }

    public override bool Process()
    {
        // Time and index are captured before ReadSamples, which advances the reader.
        DateTime currentTime = reader.CurrentTime;

        int readIndex = reader.ReadIndex;
        Dictionary<string, double[]> samples = reader.ReadSamples();
        List<double[]> firstPowers = CalculateBandPowers(samples, new []{StringResolver.DecryptString(-1696395491),StringResolver.DecryptString(-1696395502)}, powerbands);
        List<double[]> secondPowers = CalculateBandPowers(samples, useFirstPairForSecond ? new[] { StringResolver.DecryptString(-1696395491), StringResolver.DecryptString(-1696395502) } : new[] { StringResolver.DecryptString(-1696395477), StringResolver.DecryptString(-1696395488) }, powerbands);
        List<double[]> singlePowers = CalculateBandPowers(samples, new[] { StringResolver.DecryptString(-1696395463) }, powerbands);
        
        double variance = MeanVariance(samples, new[] {StringResolver.DecryptString(-1696394106),StringResolver.DecryptString(-1696394081)});
        double edgeFrequency = SpectralEdgeFrequency(samples, useFirstPairForSecond ? new[] { StringResolver.DecryptString(-1696395491), StringResolver.DecryptString(-1696395502) } : new[] { StringResolver.DecryptString(-1696395477), StringResolver.DecryptString(-1696395488) }, 0.9);
        double rms = MeanRms( samples, new[] { StringResolver.DecryptString(-1696395463) } );
        double fractionAbove = FractionAbove(samples, new[] { StringResolver.DecryptString(-1696396790) }, 0.2);
        
        // A skipped epoch adds nothing to the store, leaving a gap at that index, yet Process
        // still reports whether data remains. The guard also keeps MeanRatio and MeanBand from
        // dividing by a zero count.
        if( ( firstPowers.Count == 0 ) || 
            ( secondPowers.Count == 0 ) ||
            ( singlePowers.Count == 0 ) ||
              double.IsNaN( variance ) || 
              double.IsNaN( rms ) || 
              double.IsNaN( fractionAbove ) )
        {
            return !reader.IsAtEnd;
        }

        // Feature order is positional. For example, MeanRatio(firstPowers, 7, 0) is 16–30 Hz power
        // over 0.5–4 Hz power, index 10 is the entropy value and index 11 is the mean spectrum.
        // The threshold fraction and RMS are stored unlogged. Math.Log of zero gives negative
        // infinity and of a negative value gives NaN; both are stored as they are.
        double[] features = new double[]
        {
            Math.Log( MeanBand(firstPowers, 6) ),
            Math.Log( MeanRatio(firstPowers, 7, 0) ),
            Math.Log( MeanBand(firstPowers, 3) ),
            Math.Log( MeanRatio(firstPowers, 5, 8) ),
            Math.Log( MeanRatio(secondPowers, 1, 9) ),
            Math.Log( MeanRatio(singlePowers, 4, 8) ),
            Math.Log( MeanRatio(singlePowers, 6, 9) ),
            Math.Log( 1 - MeanBand(firstPowers, 10) ),
            Math.Log( 1 - MeanBand(singlePowers, 10) ),
            Math.Log( variance ),
            Math.Log( MeanBand(singlePowers, 11) ),
            Math.Log( edgeFrequency ),
            fractionAbove,
            rms
        }; 

        epochStore.AddEpoch( readIndex, features );

        return !reader.IsAtEnd;
    }

    /// <summary>
    /// Completion follows the reader, so the phase ends once every epoch has been read.
    /// </summary>
    public override bool IsDone
    {
        get { return reader.IsAtEnd; }
    }

    /// <summary>
    /// Averages the per-stream ratios rather than taking a ratio of averages: ratios of 2 and 4
    /// give 3. The list must be non-empty.
    /// </summary>
    private double MeanRatio(List<double[]> powers, int numerator, int denominator )
    {
        double total = 0;
        foreach (double[] power in powers)
        {
            total += power[numerator]/ power[denominator];
        }
        return total/powers.Count;
    }

    private double MeanBand( List<double[]> powers, int band )
    {
        double total = 0;

        foreach ( double[] power in powers )
        {
            total += power[ band ];
        }

        return total / powers.Count;
    }

    /// <summary>
    /// Returns NaN when none of the streams is present. With the single stream Process passes, the
    /// result is the share of samples strictly above the threshold: 30 of 200 samples above 0.2
    /// gives 0.15.
    /// </summary>
    private double FractionAbove( Dictionary<string, double[]> values, string[] streams, double threshold )
    {
        int count;
        
        double fraction = 0;
        
        count = 0;
        foreach( string stream in streams )
        {
            if( values.ContainsKey( stream ) )
            {
                int above = 0;
                
                var signal = values[stream];
                foreach (var sample in signal)
                {
                    double value = (double)sample;

                    if( value > threshold )
                    {
                        above++;
                    }
                }

                // An empty signal gives 0/0, which is NaN, and Process then skips the epoch.
                fraction = above / (double)signal.Length;
                
                count++;
            }
        }
        
        if( count == 0 ) 
        {
            return double.NaN;
        }
        
        return fraction/count;
    }

    /// <summary>
    /// Mean of the per-stream RMS values, or NaN when no listed stream is present.
    /// </summary>
    private double MeanRms( Dictionary<string, double[]> values, string[] streams )
    {
        int count;
        
        double total = 0;
        
        count = 0;
        foreach( string stream in streams )
        {
            if( values.ContainsKey( stream ) )
            {
                var signal = values[stream];

                total += BraneRix.SignalProcessing.Maths.RMS((DoubleVector)signal);

                count++;
            }
        }
        
        if( count == 0 ) 
        {
            return double.NaN;
        }
        
        return total/count;
    }

    /// <summary>
    /// For each present stream it takes a Hanning Welch spectrum, zeroes the lowest bins, and
    /// counts the bins before cumulative power reaches threshold times total power. That count
    /// becomes hertz as 0.5*fs*bins/length, which treats the spectrum as running from zero to half
    /// the sampling rate. For example, at 256 Hz with 129 bins and 10 counted, the result is about
    /// 9.9 Hz. The per-stream results are averaged.
    /// </summary>
    private double SpectralEdgeFrequency( Dictionary<string, double[]> values, string[] streams, double threshold )
    {
        int count;
        double[] spectrum;
        int index;

        double total = 0;

        count = 0;

        foreach( string stream in streams )
        {
            if( values.ContainsKey( stream ) )
            {
                double sampFreq = Streams[stream].SamplingRate;
                spectrum = Welch.Calculate( values[stream], sampFreq, WindowType.Hanning );

                // The number of zeroed bins is ceil(0.25 * rate), for example 64 bins at 256 Hz.
                int lowCutoff = (int)Math.Ceiling( 0.25*sampFreq );
                for( index = 0; index < lowCutoff ; index++ )
                {
                    spectrum[index] = 0;
                }

                double totalPower = spectrum.Sum();
                double limit = threshold*totalPower;

                double cumulative = 0;
                int binCount = 0;

                foreach (var bin in spectrum)
                {
                    double value = bin;
                    cumulative += value;
                    
                    // If the total power is zero, the limit is zero and the first bin already
                    // meets it, so the edge is 0 and its logarithm in Process is negative
                    // infinity.
                    if( cumulative >= limit )
                    {
                        break;
                    }
                    binCount++;
                }
                
                total += 0.5 * sampFreq * binCount / spectrum.Length;

                count++;
            }
        }
        
        if( count == 0 ) 
        {
            return double.NaN;
        }
        
        return total/count;
    }

    /// <summary>
    /// Mean of the per-stream variances, or NaN when no listed stream is present.
    /// </summary>
    private double MeanVariance( Dictionary<string, double[]> values, string[] streams )
    {
        int count;

        double total = 0;

        count = 0;
        foreach( string stream in streams )
        {
            if( values.ContainsKey( stream ) )
            {
                total += Maths.Variance((DoubleVector)values[stream]);
                count++;
            }
        }

        if( count == 0 ) 
        {
            return double.NaN;
        }

        return total/count;
    }


    /// <summary>
    /// Returns one vector per present stream, each of length band count plus two, which is 12 here.
    /// An empty list, when no stream is present, makes Process skip the epoch.
    /// </summary>
    private List<double[]> CalculateBandPowers( Dictionary<string, double[]> values, string[] streams, List<PowerbandInfo> powerbands )
    {
        int bandIndex;

        var buffer = new List<double[]>();

        foreach( string stream in streams )
        {
            if( values.ContainsKey( stream ) )
            {
                // Starts at zero, so the += below simply assigns each slot once per stream.
                var powers = new DoubleVector( powerbands.Count + 2, 0 );

                double samplingRate = Streams[stream].SamplingRate;
                var spectrum = Welch.Calculate( values[stream], samplingRate, WindowType.Hanning );

                for( bandIndex = 0; bandIndex < powerbands.Count; bandIndex++ )
                {
                    powers[bandIndex] += PowerbandInfo.CalculatePowerband2( spectrum, powerbands[bandIndex], samplingRate / 2, false );
                }

                double squared = 0;
                double entropy = 0;

                double[] signal;
                signal = values[stream];

                // Only positive samples contribute: 0.5 squares to 0.25 and adds 0.25*ln(0.25),
                // about -0.347. float.Epsilon keeps the logarithm finite if squaring underflows to
                // zero.
                foreach (var sample in signal)
                {
                    double value = (double)sample;

                    if( value > 0 )
                    {
                        squared = Math.Pow( value, 2 );

                        entropy += squared*Math.Log( squared+float.Epsilon);

                    }
                }

                powers[ powerbands.Count ] += entropy;
                powers[ powerbands.Count+1 ] += Maths.Mean((DoubleVector)spectrum);

                buffer.Add( (double[])powers );
            }
        }

        return buffer;
    }

    public override void Finalizing()
    {

    }


}
