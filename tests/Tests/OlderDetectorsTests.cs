/*
 * Runs detector plugins and the PTT tool over signals made in memory and checks what they mark or
 * compute. MadeSession and MadeSignal wrap a sample array as a one-session signal starting at T0.
 * Samples builds those arrays from a function of time. Run attaches them to a detector's input
 * sources, runs the analysis engine over the longest signal and gathers the markers of every
 * automatic scoring. Other tests reach internals directly: a private form handler, a private flush
 * method, a type looked up by name in a plugin assembly, and RealProxy or Answering proxies for
 * the workspace and its settings. The loader test clears the loader's private _plugins field
 * before loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    /// <summary>The detectors of the older model, run through the program's loader and analysis engine.</summary>
    [Collection("PluginLoader")]
    public class OlderDetectorsTests
    {
        /// <summary>
        /// The start of every made session; marker times are checked as seconds after it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2020, 1, 1);

        private sealed class MadeSession : Session
        {
            private readonly double[] _samples;
            /// <summary>
            /// The base constructor gets T0 and the rate; the samples stay in memory and are never
            /// copied.
            /// </summary>
            public MadeSession(double rate, double[] samples) : base(T0, rate, false) { _samples = samples; }
            /// <summary>
            /// The stop time is the sample count over the rate: 1200 samples at 10 Hz end 120 s
            /// after T0.
            /// </summary>
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                // The requested range is clamped to the array, and an empty range gives an empty
                // array. For example, index 1190 and length 20 over 1200 samples returns the last
                // 10.
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        private sealed class MadeSignal : Signal
        {
            public MadeSignal(string type, double rate, double[] samples) : this(new SignalType(type), rate, samples) { }
            /// <summary>
            /// The label is the type's name and the scale defaults to 1. The single session carries
            /// the samples at the channel's rate.
            /// </summary>
            public MadeSignal(SignalType type, double rate, double[] samples, double scale = 1)
                : base(new ChannelTemplate { Label = type.ToString(), Type = type, SamplingRate = rate, Scale = scale })
            {
                Sessions.Add(new MadeSession(rate, samples));
            }
        }

        /// <summary>Made samples: <paramref name="seconds"/> of <paramref name="wave"/>(t) at <paramref name="rate"/> Hz.</summary>
        internal static double[] Samples(double rate, double seconds, Func<double, double> wave) =>
            Enumerable.Range(0, (int)(rate * seconds)).Select(i => wave(i / rate)).ToArray();

        /// <summary>
        /// Runs one detector plugin through the analysis engine over a made recording: each input source named in
        /// <paramref name="inputs"/> is given its made signal (as a user picks it), then the markers of the detector's scoring come back.
        /// </summary>
        internal static Marker[] Run(IDetectorPlugin plugin, Dictionary<string, (string type, double rate, double[] samples)> inputs,
            Action<DetectorSettingsDescription> settings = null)
        {
            // Each input source name is keyed to its made signal; the recording holds the same
            // signals.
            var signals = inputs.ToDictionary(i => i.Key, i => (ISignal)new MadeSignal(i.Value.type, i.Value.rate, i.Value.samples));
            var scorings = new Scorings();
            var recording = new Recording(null, new Signals(signals.Values.ToArray()), scorings, null, null);
            // Failures are allowed by the protocol, yet the test still requires the Succeeded
            // status below.
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Older") { AllowDetectorFailures = true };
            protocol.AddDetector(plugin);
            var description = plugin.CreateSettings().GetDetectorSettingsDescription();
            foreach (var source in description.InputSourceSettings)
            {
                // A source is used, selected by hand and given its signal only when the caller
                // named it; every other source is switched off with no signal.
                source.UseInput = signals.ContainsKey(source.Name);
                source.ManualInputSelection = source.UseInput;
                source.Signal = source.UseInput ? signals[source.Name] : null;
            }
            // The optional callback can change the description before it is attached to the
            // protocol's single detector.
            settings?.Invoke(description);
            protocol.Items[0].SettingsDescription = description;
            // The analysed span reaches the latest stop among the signals: 180 s for the pediatric
            // inputs and 120 s for the amplitude burst.
            var length = signals.Values.Max(s => s.Sessions[0].StopTime - T0);
            var analysis = new Analysis(recording, new SignalTypeManager(), new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, length), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            // Only automatic scorings are read, merged and sorted by start, so the tests see the
            // detector's own markers in time order.
            return scorings.Keys.Where(k => k.Type == ScoringType.Automatic)
                .SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers())
                .OrderBy(m => m.Period.From).ToArray();
        }

        [Fact]
        public void The_programs_loader_lists_the_older_detector_plugins()
        {
            // A random temp folder, so the copied DLLs never clash with another run.
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            // EMGActivityDetectorPlugin is not among these types; it is expected to come out of
            // one of the copied assemblies.
            foreach (var type in new[] { typeof(BraneRix.GenericDetectors.GenericAmplitudeDetectorPlugin), typeof(BraneRix.PSGPTT.PTTToolPlugin), typeof(BraneRix.PSGPediatrics.PediatricApneaHypopneaDetectorPlugin),
                typeof(BraneRix.PSGDetectors.SleepScoringDetectorPlugin),
                typeof(BraneRix.RodentEEGDetectors.SpikeTrainDetectorPlugin),
                typeof(BraneRix.LargeAnimals.Analysis.LargeAnimalSleepDetectorPlugin) })
            {
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            }
            // Clears the loader's private field, so this load starts from an empty field.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);

            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins).Select(p => p.GetType().Name).ToArray();

            // Subset takes the found names as the superset: all seven must be found, and further
            // plugins are allowed.
            Assert.Subset(new HashSet<string>(found), new HashSet<string> {
                "GenericAmplitudeDetectorPlugin", "EMGActivityDetectorPlugin", "PTTToolPlugin", "PediatricApneaHypopneaDetectorPlugin", "SleepScoringDetectorPlugin", "SpikeTrainDetectorPlugin", "LargeAnimalSleepDetectorPlugin" });
        }

        /// <summary>Answers each Get…Value(name, default) with its default, and nothing else.</summary>
        private sealed class Defaults<T> : System.Runtime.Remoting.Proxies.RealProxy
        {
            private Defaults() : base(typeof(T)) { }
            public static T Make() => (T)new Defaults<T>().GetTransparentProxy();
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                // StartsWith is case-sensitive, so property getters (get_…) get null, as does a
                // Get call with any other argument count. For example, GetIntValue("x", 5) answers
                // 5.
                object value = call.MethodName.StartsWith("Get") && call.ArgCount == 2 ? call.GetArg(1) : null;
                return new System.Runtime.Remoting.Messaging.ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Calls a private instance event handler by name with a null sender and empty arguments,
        /// as if its control had raised the event.
        /// </summary>
        private static void Click(object form, string handler) =>
            form.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

        [Fact]
        public void PTT_tool_makes_a_PTT_signal_from_an_ECG_and_pleth_pair()
        {
            // R peaks each second (at k + 0.5 s, an S wave after each); the pleth rises over 0.1 s from 0.75 s after each, so it is half-way up 0.3 s after the peak
            var ecg = new MadeSignal(SignalTypes.EKG, 250, Samples(250, 120, t =>
                1e-3 * Math.Exp(-Math.Pow((t % 1 - 0.5) / 0.01, 2)) - 0.4e-3 * Math.Exp(-Math.Pow((t % 1 - 0.53) / 0.012, 2)) + 2e-6 * Math.Sin(2 * Math.PI * 1.3 * t)),
                // a resolution of 10 nV: the display filter zeroes what lies below half of it
                1e-8);
            // Adding 10 before % keeps the phase in [0, 1) for t below 0.75. The pulse rises as a
            // half cosine over 0.1 s and falls over the remaining 0.9 s. At t = 0.8 the phase is
            // 0.05, which gives 0.5 - 0.5·cos(π/2) = 0.5.
            var pleth = new MadeSignal(SignalTypes.Pleth, 100, Samples(100, 120, t =>
            {
                double p = (t - 0.75 + 10) % 1;
                return p < 0.1 ? 0.5 - 0.5 * Math.Cos(Math.PI * p / 0.1) : 0.5 + 0.5 * Math.Cos(Math.PI * (p - 0.1) / 0.9);
            }));
            // The recording has no scorings and only these two signals; the tool has to find the
            // ECG and pleth among them.
            var recording = new Recording(new RecordingInfo { Type = "EDF" }, new Signals(new ISignal[] { ecg, pleth }), new Scorings(), null, null);
            // The workspace proxy answers loaded, the recording, and default-returning properties
            // and application settings.
            var workspace = Answering<Lorvitor.ApplicationModel.IWorkspace>.Make(new Dictionary<string, object> {
                ["get_IsLoaded"] = true, ["get_Recording"] = recording,
                ["get_Properties"] = Defaults<Lorvitor.ComponentModel.IWorkspaceProperties>.Make(),
                ["get_Application"] = Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object> {
                    ["get_Settings"] = Defaults<Lorvitor.ComponentModel.IAppSettings>.Make() }) });
            // The tool must report a valid licence before the dialog is used.
            Assert.Equal(LicensingStatus.HasValidLicense, new BraneRix.PSGPTT.PTTToolPlugin().Licensing);

            using (var dialog = new BraneRix.PSGPTT.PTTToolDialog(workspace))
            {
                // The dialog's Load handler runs first, as a shown form would run it, and only
                // then the OK handler.
                Click(dialog, "PTTToolDialog_Load");
                // OK: the signal is computed behind the progress dialog and added
                Click(dialog, "_okButton_Click");
            }

            var ptt = recording.Signals[SignalTypes.PTT];
            Assert.NotNull(ptt);
            var session = ptt.Sessions.Items.Last();
            // A quarter of the samples from the middle of the session leaves out the start; more
            // than 100 must come back.
            var settled = session.ReadSamples(session.NumberOfSamples / 2, session.NumberOfSamples / 4, ReadOptions.None);
            Assert.True(settled.Length > 100);
            // The mean has to sit within 0.03 of the 0.3 s delay built into the two signals.
            Assert.InRange(settled.Average(), 0.27, 0.33);
        }

        [Fact]
        public void Generic_amplitude_detector_marks_a_burst_above_its_threshold()
        {
            var plugin = new BraneRix.GenericDetectors.GenericAmplitudeDetectorPlugin();
            // At 10 Hz over 120 s, with 0.1 everywhere except 30 to 35 s, where the level is the
            // given burst.
            Marker[] Detect(double burst) => Run(plugin, new Dictionary<string, (string, double, double[])> {
                ["Input"] = ("EMG", 10, Samples(10, 120, t => t >= 30 && t < 35 ? burst : 0.1)) });

            var found = Assert.Single(Detect(5.0));
            // Types are compared as strings.
            Assert.Equal(FullTypes.Signal.Elevated.ToString(), found.Key.Type.ToString());
            // The single marker of a burst of 5.0 spans about 30 to 35 s; a burst of 0.5 yields no
            // marker.
            Assert.InRange((found.Period.From - T0).TotalSeconds, 29.9, 30.1);
            Assert.InRange((found.Period.To - T0).TotalSeconds, 34.9, 35.2);
            Assert.Empty(Detect(0.5));
        }
    
        [Fact]
        public void Pediatric_detector_scores_an_apnea_where_the_flow_stops_and_the_effort_goes_on()
        {
            // A child's breathing every 2.5 s; the airflow (cannula and thermistor) stops from 60 to 75 s, the effort goes on
            Marker[] Detect(bool pause)
            {
                // With pause set, the flow drops to 1% of its amplitude from 60 to 75 s; the
                // effort keeps its full swing throughout.
                Func<double, double> flow = t => (pause && t >= 60 && t < 75 ? 0.01 : 1) * Math.Sin(2 * Math.PI * t / 2.5);
                Func<double, double> effort = t => Math.Sin(2 * Math.PI * t / 2.5);
                return Run(new BraneRix.PSGPediatrics.PediatricApneaHypopneaDetectorPlugin(), new Dictionary<string, (string, double, double[])> {
                    // Saturation stays at a constant 97 at 1 Hz; the other four inputs run at 25
                    // Hz over 180 s.
                    ["Saturation"] = ("SpO2", 1, Samples(1, 180, t => 97)),
                    ["CannulaFlow"] = ("Flow", 25, Samples(25, 180, flow)),
                    ["Thermistor"] = ("Thermistor", 25, Samples(25, 180, flow)),
                    ["Abdomen"] = ("Abdomen", 25, Samples(25, 180, effort)),
                    ["Thorax"] = ("Thorax", 25, Samples(25, 180, effort)) });
            }

            // Only apnea markers are counted, so other markers the detector adds do not fail the
            // test.
            var apnea = Assert.Single(Detect(true), m => FullTypes.Apnea.Any.Matches(m.Key));
            Assert.InRange((apnea.Period.From - T0).TotalSeconds, 57, 63);
            Assert.InRange((apnea.Period.To - T0).TotalSeconds, 72, 78);
            // Without the pause, no apnea of any kind may appear.
            Assert.DoesNotContain(Detect(false), m => FullTypes.Apnea.Any.Matches(m.Key));
        }

        [Fact]
        public void Pediatric_periodic_breathing_run_starts_at_the_central_after_a_long_gap()
        {
            // centrals at 0 s, then 30, 50, 70 and 90 s: the 25 s gap ends the first run, and the central after it opens the next
            var manager = new BraneRix.PSGPediatrics.PediatricXpneaManager();
            // Five centrals of 5 s each on the Flow signal; from 30 s on they are 15 s apart end
            // to start, while the first gap, from 5 to 30 s, is 25 s.
            foreach (int at in new[] { 0, 30, 50, 70, 90 })
                manager.AddScoredXpnea(new Marker(new Period(T0.AddSeconds(at), TimeSpan.FromSeconds(5)), FullTypes.Apnea.Central, new SignalType("Flow")));
            var found = new List<Marker>();
            // Each periodic-breathing marker the manager raises is collected.
            manager.PeriodicFound += (s, e) => found.Add(e.Data);

            // The private FlushPeriodic is called by reflection to close the run still open after
            // the last central.
            typeof(BraneRix.PSGPediatrics.PediatricXpneaManager).GetMethod("FlushPeriodic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(manager, null);

            var periodic = Assert.Single(found);
            Assert.Equal(T0.AddSeconds(30), periodic.Period.From);
            // One run, from the central at 30 s to the end of the one at 90 s (95 s); the lone
            // central at 0 s yields none.
            Assert.Equal(T0.AddSeconds(95), periodic.Period.To);
        }
    
        [Fact]
        public void Sleep_stage_correction_labels_each_epoch_with_its_own_stage()
        {
            // The PSG sleep scoring's HMM correction (010's StageSequenceCorrector, with its own tables): ten epochs
            // scored Stage_0, then ten Stage_2, come back as they went in, not one epoch late
            var type = typeof(BraneRix.PSGDetectors.SleepScoringDetectorPlugin).Assembly.GetType("StageSequenceCorrector", true);
            // Passing true to Activator lets a non-public constructor be used.
            var corrector = Activator.CreateInstance(type, true);
            var stages = Enumerable.Repeat("Stage_0", 10).Concat(Enumerable.Repeat("Stage_2", 10)).ToArray();

            // Decode receives the twenty labels as one array and returns one label per epoch.
            var decoded = (string[])type.GetMethod("Decode").Invoke(corrector, new object[] { stages });

            Assert.Equal(stages, decoded);
        }

        [Fact]
        public void Large_animal_sleep_staging_stays_behind_its_licence_check()
        {
            var plugin = new BraneRix.LargeAnimals.Analysis.LargeAnimalSleepDetectorPlugin();

            // Creating the detector throws a LicenseException, and the plugin reports an invalid
            // licence.
            Assert.Throws<System.ComponentModel.LicenseException>(() => plugin.CreateDetector());
            Assert.Equal(LicensingStatus.LicenseIsInvalid, plugin.Licensing);
        }
    }
}
