/*
 * Turns several synchronously read channels into a 13-value feature vector per step and appends it
 * to a SampleBuffer supplied by the caller. Initialize finds the channels, band-pass filters them,
 * creates a reader bounded by Period when one is set, and seeds the history buffers. Process then
 * reads up to 100 steps per call. For each step, ProcessNew joins each channel's last three reads,
 * takes Welch spectra, averages band powers over the nEegArray channels, and divides some features
 * by the mean of their last eight values. nPopularArray and nPreviousArray carry state between
 * steps, so steps must be processed in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.CommonStrings;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

internal sealed class SpectralFeaturePhase : SignalAnalysisPhase
{
    /// <summary>
    /// Filled by DefineInfoArray; ProcessNew reads band results by position, so index 2 must stay
    /// 8–12 Hz and index 6 the 0.5–40 Hz span.
    /// </summary>
    readonly List<PowerbandInfo> nInfoArray = new List<PowerbandInfo>();
    /// <summary>
    /// One eight-slot history per powerCalc entry, indexed 0 to 9.
    /// </summary>
    readonly List<CircularArray<double>> nPreviousArray = new List<CircularArray<double>>();

    SynchronousStreamReader nReader;
    readonly DurationDetectorSettings nSettings;
    readonly Dictionary<string, CircularArray<double[]>> nPopularArray =
        new Dictionary<string, CircularArray<double[]>>();

    /// <summary>
    /// nEogArray receives every channel found, nEegArray only the first four; the fifth channel,
    /// when present, is always last in nEogArray.
    /// </summary>
    readonly List<string> nEogArray = new List<string>();
    readonly List<string> nEegArray = new List<string>();
    SampleBuffer nBConstantOutput;

    public SpectralFeaturePhase(DurationDetectorSettings settings, SampleBuffer cConstantOutput)
    {
        nSettings = settings;
        nBConstantOutput = cConstantOutput;
    }

    public override bool Initialize()
    {
        if (nSettings == null) return false;

        int eegCount = 0,
            legCount = 0;

        if (Streams.Contains(StringResolver.DecryptString(-1696395491)))
        {
            nEogArray.Add(StringResolver.DecryptString(-1696395491));
            nEegArray.Add(StringResolver.DecryptString(-1696395491));
            eegCount++;
        }
        if (Streams.Contains(StringResolver.DecryptString(-1696395502)))
        {
            nEogArray.Add(StringResolver.DecryptString(-1696395502));
            nEegArray.Add(StringResolver.DecryptString(-1696395502));
            eegCount++;
        }
        if (Streams.Contains(StringResolver.DecryptString(-1696395477)))
        {
            nEogArray.Add(StringResolver.DecryptString(-1696395477));
            nEegArray.Add(StringResolver.DecryptString(-1696395477));
            eegCount++;
        }
        if (Streams.Contains(StringResolver.DecryptString(-1696395488)))
        {
            nEogArray.Add(StringResolver.DecryptString(-1696395488));
            nEegArray.Add(StringResolver.DecryptString(-1696395488));
            eegCount++;
        }
        if (Streams.Contains(StringResolver.DecryptString(-1696395463)))
        {
            nEogArray.Add(StringResolver.DecryptString(-1696395463));
            legCount++;
        }

        if (eegCount == 0) LogWarning(Strings.No_EEG_signals_found, null);
        if (legCount == 0) LogWarning(Strings.No_EMG_signals_found, null);
        // Both warnings are logged before returning, so a recording lacking both kinds of channel
        // reports each.
        if (eegCount == 0 || legCount == 0) return false;

        ApplyStreamFilters();


        // Without a Period, the reader covers the whole recording through DateTime.MinValue and
        // DateTime.MaxValue.
        if (Period != null)
            nReader = SynchronousStreamReader.CreateFromStreams(Streams, nSettings.GetInitialDuration(), Period.From, Period.To);
        else
            nReader = SynchronousStreamReader.CreateFromStreams(Streams, nSettings.GetInitialDuration(), DateTime.MinValue, DateTime.MaxValue);

        DefineInfoArray();

        InitPreviousArray();

        InitPopularArray();

        ConnectSessionEvents();

        nBConstantOutput.SetStartTime(nReader.StartTime);
        // These three reads are discarded, moving the reader past its first three steps before
        // Process starts.
        for (var i = 0; i < 3; i++)
            nReader.ReadSamples();
        return true;
    }

    void InitPreviousArray()
    {
        for (var i = 0; i < 10; i++)
            nPreviousArray.Add(new CircularArray<double>(8));

        // Seeding with 1 makes each history mean 1 at first, so early ratios in ProcessNew divide
        // by 1 rather than by zero.
        foreach (CircularArray<double> array in nPreviousArray)
        {
            for (var j = 0; j < 8; j++)
            {
                array.AddData(1);
            }
        }
    }

    void InitPopularArray()
    {
        foreach (string key in nEogArray)
            nPopularArray.Add(key, new CircularArray<double[]>(3));

        // Each channel window starts with three one-element {1.0} entries before any real read is
        // added.
        foreach (CircularArray<double[]> array in nPopularArray.Values)
        {
            for (var j = 0; j < 3; j++)
            {
                array.AddData(new[] { 1.0 });
            }
        }
    }

    void DefineInfoArray()
    {
        nInfoArray.Add(new PowerbandInfo() { Low = 0.5, High = 4.0, Name = StringResolver.DecryptString(-1696395447) });
        nInfoArray.Add(new PowerbandInfo()
        {
            Low = 4,
            High = 8,
            Name = StringResolver.DecryptString(-1696395427),
        });
        nInfoArray.Add(new PowerbandInfo()
        {
            Low = 8,
            High = 12,
            Name = StringResolver.DecryptString(-1696395439)
        });
        nInfoArray.Add(new PowerbandInfo()
        {
            Low = 12,
            High = 16,
            Name = StringResolver.DecryptString(-1696395419)
        });
        nInfoArray.Add(new PowerbandInfo()
        {
            Low = 16,
            High = 30,
            Name = StringResolver.DecryptString(-1696395399)
        });
        nInfoArray.Add(new PowerbandInfo()
        {
            Low = 30,
            High = 40,
            Name = StringResolver.DecryptString(-1696395380)
        });
        nInfoArray.Add(new PowerbandInfo()
        {
            Low = 0.5,
            High = 40,
            Name = StringResolver.DecryptString(-1696395392)
        });
    }

    void ApplyStreamFilters()
    {
        foreach (var key in nEogArray)
        {
            // The fifth channel is filtered from 10 to 70 Hz, and all others from 0.3 to 70 Hz.
            ApplyBandPassFilter(key, key == StringResolver.DecryptString(-1696395463) ? 10 : 0.3, 70);
        }
    }

    void ApplyBandPassFilter(string name, double minFilter, double maxFilter)
    {
        if (Streams.Contains(name))
            Streams[name].SetBPFilter(minFilter, maxFilter, true, false);
    }

    public override bool Process()
    {
        // Handles up to 100 steps per call; the loop ends early when the reader returns no
        // channels.
        for (int i = 0; i < 100; i++)
        {
            DateTime currentTime = nReader.CurrentTime;
            int index = nReader.ReadIndex;

            Dictionary<string, double[]> samples = nReader.ReadSamples();
            if (samples.Count == 0) return nReader.IsAtEnd == false;

            // Any exception in a step is swallowed, so that step writes no output and the loop
            // moves on to the next.
            try
            {
                var outputArray = ProcessNew(samples);
                if (outputArray.Length == 0)
                    return nReader.IsAtEnd == false;

                // The vector is stamped one second before the step's read time and at the
                // preceding read index.
                currentTime = currentTime.AddSeconds(-1.0);
                nBConstantOutput.AddSample(currentTime, index - 1, outputArray);
            }
            catch
            {
            }
        }

        return nReader.IsAtEnd == false;
    }

    public override bool IsDone
    {
        get { return nReader.IsAtEnd; }
    }
    

    double[] Flatten(double[][] data)
    {
        // Concatenates the pieces in order; for example, {1,2} and {3} give {1,2,3}.
        int count = Totals(data);
        var converted = new double[count];

        int m = 0;
        for (var i = 0; i < data.Length; i++)
            for (var j = 0; j < data[i].Length; j++)
                converted[m++] = data[i][j];

        
        return converted;
    }

    static int Totals(double[][] data)
    {
        return data.Sum(a => a.Length);
    }

    double[] ProcessNew(Dictionary<string, double[]> sample)
    {
        foreach (string key in nEogArray)
        {
            // Each channel's samples are replaced by its last three reads joined together, so with
            // 256-sample reads Welch sees 768 samples.
            nPopularArray[key].AddData(sample[key]);

            sample[key] = Flatten(nPopularArray[key].Array);

        }
        // Returns one nine-value row per nEogArray channel present: seven band powers, the
        // log-energy sum, then the mean PSD.
        List<double[]> powerArray = Calculate(sample, nEogArray, nInfoArray);
        // Power Calculation using mean square root
        var powerCalc = new double[10];
        var output = new double[13];

        // Rows 0 to nEegArray.Count-1 belong to the nEegArray channels because those channels come
        // first in nEogArray; this holds only when every channel is in the sample.
        for (int i = 0; i < 7; i++)
            for (int j = 0; j < nEegArray.Count; j++)
                powerCalc[i] += (Math.Sqrt(powerArray[j][i])) / nEegArray.Count;

        // Mean ratio of 8–12 Hz power to 0.5–40 Hz power: two channels with 4/20 and 6/20 give 0.1
        // + 0.15 = 0.25.
        for (int i = 0; i < nEegArray.Count; i++)
            powerCalc[7] += (powerArray[i][2] / (nEegArray.Count * powerArray[i][6]));

        // Row nEegArray.Count is the fifth channel, and column 8 holds its mean PSD.
        powerCalc[8] = Math.Sqrt(powerArray[nEegArray.Count][8]);
        powerCalc[9] = Calculate(sample, nEegArray, 0.90);

        int k = 0;
        // Outputs 0–4 are current values, 5–7 are history means of features 2, 7 and 8, and 8–12
        // are current-to-history ratios for features 0, 1, 3, 6 and 9.
        output[k++] = powerCalc[2];
        output[k++] = powerCalc[3];
        output[k++] = powerCalc[5];
        output[k++] = powerCalc[7];
        output[k++] = powerCalc[8];
        output[k++] = Maths.Mean(nPreviousArray[2].SourceArray);
        output[k++] = Maths.Mean(nPreviousArray[7].SourceArray);
        output[k++] = Maths.Mean(nPreviousArray[8].SourceArray);
        output[k++] = (powerCalc[0] / Maths.Mean(nPreviousArray[0].SourceArray));
        output[k++] = (powerCalc[1] / Maths.Mean(nPreviousArray[1].SourceArray));
        output[k++] = (powerCalc[3] / Maths.Mean(nPreviousArray[3].SourceArray));
        output[k++] = powerCalc[6] / Maths.Mean(nPreviousArray[6].SourceArray);
        output[k++] = (powerCalc[9] / Maths.Mean(nPreviousArray[9].SourceArray));

        // Histories are updated only after the outputs are built, so the ratios compare against
        // earlier steps and exclude the current one.
        for (int i = 0; i < powerCalc.Length; i++)
            nPreviousArray[i].AddData(powerCalc[i]);

        return output;
    }

    /// <summary>
    /// Returns, averaged over the channels present, the frequency below which powerValue of the PSD
    /// above 0.5 Hz lies, or NaN when no channel is present.
    /// </summary>
    double Calculate(Dictionary<string, double[]> sample, IEnumerable<string> keys, double powerValue)
    {
        double powerCalc;
        int totalChanels = 0;
        double mean = 0;

        var welch = new Welch(WindowType.Hanning);
        foreach (var key in keys)
        {
            if (sample.ContainsKey(key))
            {
                double fs = Streams[key].SamplingRate;

                double[] data = welch.Calculate(sample[key], fs);

                // Zeroes the bins below 0.5 Hz, given bins spanning 0 to fs/2: with fs 256 and 129
                // bins, ceil(64.5/128) = 1, so only bin 0 is cleared.
                int cutOff = (int)Math.Ceiling((0.5 * data.Length) / (fs / 2));

                for (int i = 0; i < cutOff; i++)
                    data[i] = 0;

                double sumOfPsd = Maths.Sum(data);
                double thresholdPower = powerValue * sumOfPsd;
                double total = 0;
                int bin = 0;
                foreach (double channel in data)
                {
                    total = total + channel;
                    if (total >= thresholdPower)
                        break;

                    bin++;
                }
                // Converts the bin to Hz: fs 256, 129 bins and bin 20 give 0.5·256·20/129 ≈ 19.8
                // Hz.
                double hz = (0.5 * fs * bin) / (data.Length);
                mean = mean + hz;
                totalChanels++;
            }

        }
        if (totalChanels == 0) return double.NaN;

        powerCalc = mean / totalChanels;
        return powerCalc;
    }



    /// <summary>
    /// Calculates the powerbands specified in powBand for each channel in keys.
    /// </summary>
    List<double[]> Calculate(Dictionary<string, double[]> sample, IEnumerable<string> keys, List<PowerbandInfo> powBand)
    {
        // Seven bands plus the log-energy sum and the mean PSD give nine columns.
        int arrayLength = powBand.Count + 2;

        int i;
        DoubleVector totals;
        double fs;
        double[] data;

        //get powerband infos for n eeg channels.
        var result = new List<double[]>();
        //foreach channel, add bands.
        foreach (string key in keys)
        {
            if (sample.ContainsKey(key))
            {
                totals = new DoubleVector(arrayLength, 0.0);
                fs = Streams[key].SamplingRate;

                var welch2 = new Welch(WindowType.Hanning);
                data = welch2.Calculate(sample[key], fs);

                //iterate through powerbands and calculate values for current channel, adding them to totals.
                for (i = 0; i < powBand.Count; i++)
                {
                    totals[i] = totals[i] + PowerbandInfo.CalculatePowerband2(data, powBand[i], (fs / 2), false);
                }

                double v, channelData;
                channelData = 0.0;
                v = 0.0;
                double[] signal = sample[key];
                foreach (double d in signal)
                {
                    // Only positive samples add d²·ln(d²); for example, d = 2 adds 4·ln 4 ≈ 5.55.
                    // float.Epsilon keeps the log finite if d² underflows to zero.
                    if (d > 0.0)
                    {
                        v = Math.Pow(d, 2);
                        channelData = channelData + (v * Math.Log(v + float.Epsilon));
                    }

                }

                totals[powBand.Count] = totals[powBand.Count] + channelData;
                totals[powBand.Count + 1] = totals[powBand.Count + 1] + Maths.Mean(data);
                // Rows are added only for keys present in the sample, so a missing channel shifts
                // later rows up.
                result.Add(totals);

            }
        }
        return result;
    }

    public override void Finalizing()
    {
    }
}
