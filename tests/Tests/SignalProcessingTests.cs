/*
 * Tests the signal-processing library on generated inputs whose right answers are known: filters,
 * a rate-halving resampler, spectra, an AR model, an adaptive noise canceller, a histogram, the
 * function parser and polynomial regression. Most tests build a pure sine with Sine, run it
 * through the code under test, and compare output and input RMS with Rms after skipping the first
 * samples, where a filter is still settling. Filters are built once per input signal, so each run
 * starts from a fresh filter state. Random inputs use fixed seeds, so every run sees the same
 * data.
 */
using System;
using System.Linq;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Interpolation;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using Xunit;

namespace Tests
{
    public class SignalProcessingTests
    {
        /// <summary>
        /// Sample i is sin(2π·f·i/fs); for example, f = 2 and fs = 200 gives 100 samples a period,
        /// and 2000 samples hold 20 whole periods.
        /// </summary>
        private static double[] Sine(double frequency, double samplingRate, int length) =>
            Enumerable.Range(0, length).Select(i => Math.Sin(2 * Math.PI * frequency * i / samplingRate)).ToArray();

        /// <summary>
        /// Skips the first `from` samples, then takes the root of the mean square; a unit sine
        /// gives about 0.707, so output over input RMS is the filter's gain.
        /// </summary>
        private static double Rms(double[] data, int from) =>
            Math.Sqrt(data.Skip(from).Select(x => x * x).Average());

        [Fact]
        public void FIR_low_pass_passes_a_slow_sine_and_stops_a_fast_one()
        {
            const double fs = 200;
            double[] slow = Sine(2, fs, 2000), fast = Sine(60, fs, 2000);

            // The same design is built twice, one for each input, so the fast sine never passes
            // through a filter that has already seen the slow one.
            double[] slowOut = FIRWindowFilterDesigner.LowPass(fs, 10, WindowType.Hamming, 100).Process(new DoubleVector((double[])slow.Clone()));
            double[] fastOut = FIRWindowFilterDesigner.LowPass(fs, 10, WindowType.Hamming, 100).Process(new DoubleVector((double[])fast.Clone()));

            // (Process filters a long vector in place, hence the clones.) After the filter's own delay:
            Assert.InRange(Rms(slowOut, 200) / Rms(slow, 200), 0.95, 1.05);
            // A ratio under 0.01 is more than 40 dB of attenuation at 60 Hz.
            Assert.True(Rms(fastOut, 200) / Rms(fast, 200) < 0.01);
        }

        [Fact]
        public void Butterworth_IIR_high_frequency_filter_passes_a_slow_sine_and_stops_a_fast_one()
        {
            const double fs = 200;
            double[] slow = Sine(2, fs, 2000), fast = Sine(60, fs, 2000);

            // an "HF filter" takes the high frequencies away (a low-pass), as in EEG terms
            double[] slowOut = ButterworthFilterDesigner.CreateHFFilter(4, 10, fs).Process(new DoubleVector((double[])slow.Clone()));
            double[] fastOut = ButterworthFilterDesigner.CreateHFFilter(4, 10, fs).Process(new DoubleVector((double[])fast.Clone()));

            // The first 400 samples (2 s at 200 Hz) are skipped, because the recursive filter's
            // transient outlasts the FIR's.
            Assert.InRange(Rms(slowOut, 400) / Rms(slow, 400), 0.97, 1.03);
            // A ratio under 0.001 is more than 60 dB down at 60 Hz.
            Assert.True(Rms(fastOut, 400) / Rms(fast, 400) < 0.001);
        }

        [Fact]
        public void Notch_filter_removes_mains_hum_and_keeps_a_slower_sine()
        {
            const double fs = 200;
            double[] hum = Sine(50, fs, 4000), wave = Sine(10, fs, 4000);

            // The designer is called once per input so each signal gets its own filter state; 1000
            // skipped samples are 5 s at 200 Hz.
            double[] humOut = NotchFilterDesigner.CreateNotchFilter(fs, 50, 0.95).Process(new DoubleVector((double[])hum.Clone()));
            double[] waveOut = NotchFilterDesigner.CreateNotchFilter(fs, 50, 0.95).Process(new DoubleVector((double[])wave.Clone()));

            Assert.True(Rms(humOut, 1000) / Rms(hum, 1000) < 0.01);
            Assert.InRange(Rms(waveOut, 1000) / Rms(wave, 1000), 0.9, 1.1);
        }

        [Fact]
        public void Multirate_filter_halves_the_rate_and_keeps_a_slow_sine()
        {
            // The input is 10 s of a 5 Hz unit sine at 200 Hz; the output and work buffers are as
            // long as the input, and the number of samples written comes back through count.
            double[] input = Sine(5, 200, 2000);
            var output = new double[2000];
            var intermediate = new double[2000];
            int count = 0;

            using (var resampler = new MultiRateFIRFilter(200, 100))
                resampler.ProcessSamples(input, input.Length, output, intermediate, ref count);

            // the first half filter length (100 input samples) is dropped, the rest halved
            Assert.Equal(950, count);
            double[] result = output.Take(count).ToArray();
            // From the 100th output sample on (1 s at the halved 100 Hz rate), the RMS should
            // still be that of a unit sine, about 0.707.
            Assert.InRange(Rms(result, 100), 0.69, 0.72);
            int crossings = Enumerable.Range(101, count - 101).Count(i => Math.Sign(result[i]) != Math.Sign(result[i - 1]));
            // 5 Hz: 10 crossings a second over 8.49 s
            Assert.InRange(crossings, 83, 86);
        }

        [Fact]
        public void Periodogram_of_a_sine_peaks_at_its_frequency()
        {
            const double fs = 256;
            double[] data = Sine(32, fs, 2560);

            // 2560 samples of a 32 Hz sine at 256 Hz hold a whole number of periods, so the power
            // sits in one bin; 128 bins are half of a 256-point spectrum.
            double[] psd = new Periodogram(8, 0.5, WindowType.Hanning).Calculate(data, false);

            Assert.Equal(128, psd.Length);
            int peak = Array.IndexOf(psd, psd.Max());
            // bin width fs / 256 = 1 Hz
            Assert.Equal(32, peak);
            // Bin 20 is 12 Hz from the peak; more than 100 times less power there shows that
            // little leaks out of the window.
            Assert.True(psd[peak] > 100 * psd[20]);
        }

        [Fact]
        public void Welch_spectrum_of_a_sine_peaks_at_its_frequency()
        {
            const double fs = 256;
            double[] data = Sine(40, fs, 4096);

            double[] power = Welch.Calculate(data, fs, WindowType.Hanning);

            // The FFT length comes from the segment size Welch picks for this data length, so the
            // bin spacing fs / fftLength is not hard-coded.
            int fftLength = FFT.NextFFTLength(Welch.GetSegmentSize(data.Length));
            int peak = Array.IndexOf(power, power.Max());
            // Bin index times bin width is the peak's frequency in Hz, compared to the nearest
            // whole number.
            Assert.Equal(40.0, peak * fs / fftLength, 0);
        }

        [Fact]
        public void Welch_spectrum_of_a_sine_holds_its_mean_power()
        {
            const double fs = 256;
            double[] power = Welch.Calculate(Sine(40, fs, 4096), fs, WindowType.Hanning);

            // a unit sine's mean power is 0.5: the density summed over bins fs / fftLength wide
            int fftLength = FFT.NextFFTLength(Welch.GetSegmentSize(4096));
            // Summing density times bin width gives total power, which by Parseval should equal
            // the sine's mean square.
            Assert.InRange(power.Sum() * fs / fftLength, 0.48, 0.52);
        }

        [Fact]
        public void Burg_model_finds_the_coefficients_of_an_AR2_process()
        {
            var rnd = new Random(3);
            var x = new double[20000];
            // x[n] = 1.5 x[n−1] − 0.75 x[n−2] + uniform noise in ±0.5; the poles of z² − 1.5z +
            // 0.75 have |z|² = 0.75, so the process stays stable over 20000 samples.
            for (int n = 2; n < x.Length; n++)
                x[n] = 1.5 * x[n - 1] - 0.75 * x[n - 2] + (rnd.NextDouble() - 0.5);

            var model = new BraneRix.SignalProcessing.Modeling.BurgModel { NumberOfPoles = 4 };
            // The AR denominator is 1 − 1.5 z⁻¹ + 0.75 z⁻², so the coefficients carry the
            // recursion's signs reversed; the fourth-order fit should leave its extra coefficient
            // near zero.
            double[] a = model.Estimate(x).Denumerator;

            Assert.Equal(1.0, a[0], 6);
            Assert.Equal(-1.5, a[1], 1);
            Assert.Equal(0.75, a[2], 1);
            Assert.Equal(0.0, a[3], 1);
        }

        [Fact]
        public void LMS_adaptive_filter_removes_the_perturbance_from_the_signal()
        {
            var rnd = new Random(1);
            int n = 4000;
            double[] noise = Enumerable.Range(0, n).Select(_ => rnd.NextDouble() * 2 - 1).ToArray();
            // A 1 Hz sine at 100 Hz with amplitude 0.2 is the signal to recover, and the uniform
            // noise in ±1 is the reference.
            double[] wanted = Sine(1, 100, n).Select(x => 0.2 * x).ToArray();
            // the perturbed signal carries the noise through a short path: 0.8 x[n] + 0.4 x[n-1]
            double[] perturbed = Enumerable.Range(0, n).Select(i => wanted[i] + 0.8 * noise[i] + (i > 0 ? 0.4 * noise[i - 1] : 0)).ToArray();

            var filter = new LMSAdaptiveFilter(4, 0.05, 0.9999);
            // The test expects the filter to fit its taps to the noise path and to return the
            // perturbed signal with the noise estimate taken away.
            double[] cleaned = filter.Process(perturbed, noise);

            // Only the last 1000 samples are scored, after the taps have converged; 0.05 is a
            // quarter of the wanted sine's amplitude.
            double residual = Math.Sqrt(Enumerable.Range(n - 1000, 1000).Select(i => Math.Pow(cleaned[i] - wanted[i], 2)).Average());
            Assert.True(residual < 0.05, "residual " + residual);
            // The first two taps should match the path's 0.8 and 0.4.
            Assert.InRange(filter.Taps[0], 0.75, 0.85);
            Assert.InRange(filter.Taps[1], 0.35, 0.45);
        }

        [Fact]
        public void Static_histogram_sorts_samples_into_bins_with_inclusive_upper_edges_and_clamps()
        {
            // Ten bins over 0 to 50 are 5 wide: bin 0 covers up to 5, bin 1 above 5 up to 10.
            var histogram = new BraneRix.SignalProcessing.Statistics.StaticHistogram(10, 0, 50);

            histogram.Add(1, 5, 5.1, 7, -3, 80);

            // 1, 5 and the clamped -3
            Assert.Equal(3, histogram[0].Count);
            // The mean of 1, 5 and −3 is 1.
            Assert.Equal(1.0, histogram[0].Mean, 9);
            // 5.1 and 7
            Assert.Equal(2, histogram[1].Count);
            // 5.1 + 7 = 12.1.
            Assert.Equal(12.1, histogram[1].Sum, 9);
            // clamped into the last bin
            Assert.Equal(80.0, histogram[9].Maximum, 9);
            // Bin 5 covers 25 to 30, and no sample falls there.
            Assert.Equal(0, histogram[5].Count);
        }

        [Fact]
        public void Transform_functions_box_ramp_and_tri_repeat_their_period_for_negative_x()
        {
            var parser = new BraneRix.SignalProcessing.FunctionParsing.ValueFunctionParser();
            // Init returns true when the expression parses.
            Assert.True(parser.Init("box(x) + 10 * ramp(x) + 100 * tri(x)"));

            // x = -pi/2 is 3*pi/2 in its period: box -1, ramp 0.75, tri 0.5
            Assert.Equal(-1 + 7.5 + 50, parser.FunctionEvaluator.Eval(-Math.PI / 2), 9);
        }

        [Fact]
        public void Polynomial_regression_finds_the_coefficients_of_a_parabola()
        {
            double[] x = { -2, -1, 0, 1, 2, 3 };
            // Six exact points of y = 1 + 2x − 0.5x²; a degree-2 fit should recover the parabola
            // exactly.
            double[] y = x.Select(v => 1 + 2 * v - 0.5 * v * v).ToArray();

            // The asserts read c[k] as the coefficient of x to the power k.
            double[] c = PolynomialRegression.Calculate(x, y, 2);

            Assert.Equal(1.0, c[0], 6);
            Assert.Equal(2.0, c[1], 6);
            Assert.Equal(-0.5, c[2], 6);
        }
    }
}
