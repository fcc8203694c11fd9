using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using Xunit;

namespace Tests
{
    // The signal sheet: created through its plugin by the Workspace over a recording written by the writer
    // (SheetsTests.OpenRecording: thorax and abdomen, 120 s), filled by its all-signals template as the main window
    // applies it, shown under Xvfb (signal-sheet.png in the temp folder); an epoch scored on its canvas.
    [Collection("PluginLoader")]
    public class SignalSheetTests
    {
        // SheetsTests' application, with event types that can be listed (none) and looked up (a proxy each), and no event groups
        public class AppProxy : SheetsTests.AppProxy
        {
            static T Answer<T>(Func<MethodInfo, object[], object> answer)
            {
                var proxy = DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
                // value types not answered get their default (a proxy can't hand back null for them)
                ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = (m, a) => answer(m, a)
                    ?? (m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null);
                return proxy;
            }
            static readonly IEventTypes Types = Answer<IEventTypes>((m, a) => m.Name == "GetEnumerator" ? Enumerable.Empty<IEventType>().GetEnumerator()
                : m.Name == "get_Item" ? Answer<IEventType>((n, b) => n.Name == "get_Properties" ? Answer<IEventTemplate>((q, c) => q.Name == "get_Label" ? "label" : null) : null) : m.Name == "get_Count" ? (object)0 : null);
            static readonly IEventGroups Groups = Answer<IEventGroups>((m, a) => m.Name == "GetEnumerator" ? Enumerable.Empty<IEventGroup>().GetEnumerator() : null);
            static readonly IEventManager Events = Answer<IEventManager>((m, a) => m.Name == "get_Types" ? Types : m.Name == "get_Groups" ? Groups : null);
            // the application settings: each setting's default (the settings' own default argument where one is given)
            static readonly IAppSettings Settings = Answer<IAppSettings>((m, a) => a != null && a.Length == 2 && m.ReturnType == a[1]?.GetType() ? a[1] : null);
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_Events" ? Events : method.Name == "get_Settings" ? Settings : base.Invoke(method, args);
        }

        [Fact]
        public void The_loader_lists_the_signal_sheet_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "signalsheet-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            File.Copy(typeof(SignalSheetPlugin).Assembly.Location, Path.Combine(plugins, "BraneRix.SignalSheets.dll"));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            Assert.Contains(found, p => p.GetType().Name == "SignalSheetPlugin" && p.Type == PluginType.Sheet);
        }

        // the recording (thorax 10 Hz, abdomen 5 Hz: 100 sin(t), 120 s) opened by the workspace, and its signal sheet
        static (BraneRix.UI.Core.Workspace, SignalSheet) OpenSheet(params string[] unipolarEeg)
        {
            // Mono: the canvas's region and scroll calls go to libWin32.so (stubs/Win32)
            SignalSheetViewsTests.Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(SignalSheetPlugin).Assembly);
            // a recording written by the writer, as SheetsTests.OpenRecording makes it
            var dir = Path.Combine(Path.GetTempPath(), "signalsheet-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var (type, label, rate) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax", 10.0), (SignalTypes.AbdomenBeltAC, "Abdomen", 5.0) }
                .Concat(unipolarEeg.Select(e => (SignalType.Parse("EEG", e), e, 10.0))))
            {
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1", IsBipolar = !unipolarEeg.Contains(label) };
                var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(DateTime.Parse("2024-03-01 22:00:00"));
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, (int)(rate * 120)).Select(i => 100 * Math.Sin(i / rate)).ToArray()));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.CreateTemplate = new AllSignalsTemplate();
            return (workspace, sheet);
        }

        [Fact]
        public void The_signal_sheet_shows_the_recording_traces_and_an_epoch_scored_on_its_canvas_changes_the_scoring()
        {
            var (workspace, sheet) = OpenSheet();
            SheetsTests.Show(sheet, "signal-sheet.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                // as the main window's docking tab shows it
                sheet.IsVisible = true;
                Assert.Equal(new[] { "Abdomen", "Thorax" }, sheet.Signals.Select(s => s.Info.Label).OrderBy(l => l));
                Assert.Equal(2, sheet.SignalCanvas.Views.OfType<SignalView>().Count());
                Assert.Equal(DateTime.Parse("2024-03-01 22:00:00"), sheet.TimeAxis.Min);
                Assert.Equal(120, (sheet.TimeAxis.Max - sheet.TimeAxis.Min).TotalSeconds, 2);
                Assert.Equal(TimeSpan.FromSeconds(30), sheet.TimeAxis.WindowSpan);
            });

            // the canvas's scoring strip puts its caret on the epoch in the window's middle; the epoch is scored N2
            var canvas = (SignalCanvas)sheet.SignalCanvas;
            canvas.ScoringView.SelectEpoch(new System.Drawing.Point(canvas.ScoringView.Width / 2, 10), false);
            var caret = canvas.ScoringCaret;
            Assert.Equal(workspace.EpochSize, caret.Duration);
            canvas.SleepStageEpoch(workspace.DateToEpoch(caret.From), FullTypes.Sleep.N2);
            var scored = workspace.Recording.Scorings.Active.Find(caret.Period).ToMarkers().Where(m => m.Key.Type.CompareTo(FullTypes.Sleep.N2) == 0).ToArray();
            Assert.Equal(new[] { caret.Period.From }, scored.Select(m => m.Period.From));
            // as the main window closes it: the canvas stops drawing
            workspace.Sheets.Close(sheet);
        }

        [Fact]
        public void The_sheets_Properties_applies_a_changed_sheet_setting_and_Cancel_leaves_it()
        {
            var (workspace, sheet) = OpenSheet();
            using (SheetsTests.AddDialogs(workspace, new SignalSheetPlugin()))
                SheetsTests.Show(sheet, "signal-sheet-properties.png", c =>
                {
                    sheet.CreateTemplate.Apply(sheet);
                    var grid = sheet.DrawMajorGrid;
                    // the sheet's context menu ▸ Properties; the dialog's sheet tab: its major grid toggled, then Cancel or OK
                    void Properties(System.Windows.Forms.DialogResult answer)
                    {
                        var menu = new System.Windows.Forms.ContextMenuStrip();
                        sheet.AddContextMenuItems(menu.Items);
                        using (SheetsTests.AnswerProperties(Lorvitor.CommonStrings.Strings.SheetProperties, p => ((System.Windows.Forms.CheckBox)p.Controls.Find("_drawMajorGrid", true).Single()).Checked ^= true, answer))
                            menu.Items.OfType<System.Windows.Forms.ToolStripMenuItem>().Single(i => i.Text == Lorvitor.CommonStrings.Strings.Properties).PerformClick();
                    }
                    Properties(System.Windows.Forms.DialogResult.Cancel);
                    Assert.Equal(grid, sheet.DrawMajorGrid);
                    Properties(System.Windows.Forms.DialogResult.OK);
                    Assert.Equal(!grid, sheet.DrawMajorGrid);
                });
        }

        // the pixels of the trace's colour, as the view draws itself on its canvas
        static string Ink(SignalView view)
        {
            var b = view.PixelBounds;
            using (var bmp = new Bitmap(b.Width, b.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.TranslateTransform(-b.X, -b.Y);
                    view.Draw(new BraneRix.SignalSheets.Drawing.DrawEventArgs(g, 0, null, b, false, false));
                }
                return string.Concat(Enumerable.Range(0, b.Width * b.Height).Select(i => bmp.GetPixel(i % b.Width, i / b.Width).ToArgb() == view.SignalColor.ToArgb() ? '1' : '0'));
            }
        }

        [Fact]
        public void A_low_pass_filter_restored_on_a_trace_changes_the_samples_it_draws()
        {
            var (workspace, sheet) = OpenSheet();
            // as printing draws it: the polygons at once
            sheet.CanCalculateInBackground = false;
            SheetsTests.Show(sheet, "signal-sheet-filtered.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                // the sheet's model, its thorax trace given a 0.1 Hz low-pass filter, restored on the sheet
                var model = (Lorvitor.ApplicationModel.SheetModels.SignalSheetModelBase)sheet.GetModel();
                model.Views.OfType<Lorvitor.ApplicationModel.SheetModels.SignalViews.SignalView>().Single(v => v.Label == "Thorax").HFF = 0.1;
                model.RestoreSheet(sheet, false, false, false);
                var view = (SignalView)sheet.SignalCanvas.GetView(sheet.Signals.Single(s => s.Info.Label == "Thorax"));
                Assert.Equal(0.1, view.HFF);
                var filtered = Ink(view);
                view.HFF = 0;
                view.CreateFilter();
                var plain = Ink(view);
                Assert.Contains('1', filtered);
                Assert.Contains('1', plain);
                Assert.NotEqual(plain, filtered);
            });
            workspace.Sheets.Close(sheet);
        }

        [Fact]
        public void The_measure_tool_labels_its_span_in_seconds_as_the_sheets_other_time_texts_do()
        {
            var (workspace, sheet) = OpenSheet();
            SheetsTests.Show(sheet, "signal-sheet-measure.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                sheet.ActiveSignal = sheet.Signals.Single(s => s.Info.Label == "Thorax");
                // as the shift-drag's mouse task places it: from 10 s to 11.2 s into the window (on the thorax's 10 Hz samples)
                var canvas = (SignalCanvas)sheet.SignalCanvas;
                var measure = new MeasureXYView(sheet.TimeAxis);
                canvas.ForegroundLayer.Views.Add(measure);
                measure.Start = sheet.TimeAxis.Low + TimeSpan.FromSeconds(10);
                measure.Stop = measure.Start + TimeSpan.FromSeconds(1.2);
                using (var bmp = new Bitmap(2000, 1000))
                using (var g = Graphics.FromImage(bmp))
                using (var font = new Font("Tahoma", 8.0f))
                {
                    measure.Draw(new BraneRix.SignalSheets.Drawing.DrawEventArgs(g, 0, null, new Rectangle(0, 0, 2000, 1000), false, false));
                    // the time label's box is sized to its text and a 4 px margin
                    var label = (Rectangle)typeof(MeasureXYView).GetField("_timeTextBounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(measure);
                    Assert.Equal((int)(g.MeasureString("1.2s (0.83 Hz)", font).Width + 4), label.Width);
                }
            });
            workspace.Sheets.Close(sheet);
        }

        // the sheet's Add signal handler (reference or derived) run as its menu runs it, on a sheet over the belts and the unipolar
        // EEG C3 and O1 (no standard derivation of theirs), the program's dialogs owned by a main form; the wizard that opens walked
        // by `walk`, then closed if still open; gives the signals added to the recording
        static ISignal[] AddSignal(string handler, Action<BraneRix.UI.Forms.WizardDialog> walk, out SignalSheet sheet)
        {
            var (workspace, opened) = OpenSheet("C3", "O1");
            sheet = opened;
            var before = workspace.Recording.Signals.ToArray();
            // the user-configurable derived signals (043's), which the program's plugin scan gives the workspace
            typeof(BraneRix.UI.Core.Workspace).GetField("_customDerivedSignals", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(workspace,
                new Lorvitor.DataManagementFW.CustomDerivedSignalsManager(typeof(Lorvitor.DerivedSignals.CustomDerivedSignals.CustomDerivedSignalPlugin).Assembly.GetExportedTypes()
                    .Where(t => !t.IsAbstract && typeof(Lorvitor.DerivedSignals.CustomDerivedSignals.CustomDerivedSignalPlugin).IsAssignableFrom(t)).Select(t => (IPlugin)Activator.CreateInstance(t)).ToArray()));
            using (var main = new System.Windows.Forms.Form())
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                workspace.AddService(typeof(BraneRix.UI.Core.IAppService), Answering<BraneRix.UI.Core.IAppService>.Make(new System.Collections.Generic.Dictionary<string, object> { ["get_MainForm"] = main }));
                workspace.AddService(typeof(IDialogs), new BraneRix.UI.Forms.Controls.Dialogs { Workspace = workspace });
                timer.Tick += (o, e) =>
                {
                    var wizard = System.Windows.Forms.Application.OpenForms.OfType<BraneRix.UI.Forms.WizardDialog>().FirstOrDefault(f => f.Visible);
                    if (wizard == null) return;
                    timer.Stop();
                    try { walk(wizard); }
                    finally { wizard.Close(); }
                };
                var shown = sheet;
                SheetsTests.Show(sheet, "signal-sheet-add.png", c =>
                {
                    shown.CreateTemplate.Apply(shown);
                    shown.IsVisible = true;
                    timer.Start();
                    typeof(SignalSheet).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shown, new object[] { null, EventArgs.Empty });
                });
                workspace.Sheets.Close(sheet);
            }
            return workspace.Recording.Signals.Except(before).ToArray();
        }

        static void Finish(BraneRix.UI.Forms.WizardDialog wizard) =>
            ((System.Windows.Forms.Button)typeof(BraneRix.UI.Forms.WizardDialog).GetField("_finishButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard)).PerformClick();

        // the reference wizard: the first input and, where given, the reference chosen by label; then its properties page
        static Action<BraneRix.UI.Forms.WizardDialog> Reference(string signal, string reference) => wizard =>
        {
            foreach (var (box, label) in new[] { ("_inputSignal1ComboBox", signal), ("_inputSignal2ComboBox", reference) }.Where(b => b.Item2 != null))
            {
                var combo = (System.Windows.Forms.ComboBox)wizard.Controls.Find(box, true).Single();
                combo.SelectedItem = combo.Items.Cast<ISignal>().Single(s => s.Info.Label == label);
            }
            wizard.Wizard.Next();
            Finish(wizard);
        };

        [Fact]
        public void Add_signal_reference_puts_the_signal_referenced_to_the_second_input_in_the_recording_and_on_the_sheet()
        {
            var added = Assert.Single(AddSignal("OnCreateReferencedSignal", Reference("C3", "O1"), out var sheet));
            Assert.Equal("C3-O1", added.Info.Label);
            Assert.Contains(added, sheet.Signals);
            // C3 minus O1, both written as 100 sin(t)
            Assert.All(added.Sessions.Items.First().ReadSamples(0, 100, ReadOptions.None), v => Assert.Equal(0, v, 6));
        }

        [Fact]
        public void A_derived_signal_wizard_without_an_input_cannot_finish_and_adds_nothing()
        {
            // its input page stays invalid: Finish is off (the derived signal page would refuse an empty input)
            Assert.Empty(AddSignal("OnCreateDerivedSignal", wizard => { wizard.Wizard.Next(); Finish(wizard); }, out _));
        }

        [Fact]
        public void Add_signal_derived_puts_the_chosen_derivation_of_the_chosen_input_in_the_recording_and_on_the_sheet()
        {
            var added = Assert.Single(AddSignal("OnCreateDerivedSignal", wizard =>
            {
                ((System.Windows.Forms.ListView)wizard.Controls.Find("_availableSignals", true).Single()).Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "Thorax").Selected = true;
                wizard.Wizard.Next();
                Finish(wizard);
            }, out var sheet));
            Assert.Contains(added, sheet.Signals);
            Assert.Equal("Thorax", Assert.IsAssignableFrom<BraneRix.DataEngine.DerivedSignals.DerivedSignalBase>(added).Sources.Single().Info.Label);
        }

        [Fact]
        public void The_main_windows_copy_command_puts_the_active_traces_samples_on_the_clipboard()
        {
            var (workspace, sheet) = OpenSheet();
            SheetsTests.Show(sheet, "signal-sheet-copy.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                sheet.ActiveSignal = sheet.Signals.Single(s => s.Info.Label == "Thorax");
                var copy = new Lorvitor.Dalbevik.Commands.CopyCommand(new System.Windows.Forms.ToolStripMenuItem());
                workspace.CommandManager.Add(copy);
                copy.Invoke().Wait();
            });
            // the window's 30 s at 10 Hz: a line a sample, its time and its value (100 sin(t), as written in steps of 0.5)
            var lines = System.Windows.Forms.Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(300, lines.Length);
            for (var i = 0; i < lines.Length; i += 50)
            {
                var fields = lines[i].Split('\t');
                var t = (DateTime.Parse(fields[0]) - DateTime.Parse("2024-03-01 22:00:00")).TotalSeconds;
                Assert.Equal(100 * Math.Sin(t), double.Parse(fields[1]), 0);
            }
            workspace.Sheets.Close(sheet);
        }

        // a copied view's fill (a clone of the default fill) and a stroke set to black draw as set
        [Fact]
        public void A_cloned_default_fill_and_a_stroke_set_to_black_draw_their_colours()
        {
            var fill = new BraneRix.SignalSheets.Drawing.SolidFill();
            using (var brush = (SolidBrush)((BraneRix.SignalSheets.Drawing.SolidFill)fill.Clone()).ToBrush(new RectangleF(0, 0, 10, 10), 1f))
                Assert.Equal(fill.Color.ToArgb(), brush.Color.ToArgb());
            using (var pen = new BraneRix.SignalSheets.Drawing.Stroke { Color = Color.Black }.ToPen(new RectangleF(0, 0, 10, 10), 1f))
                Assert.Equal(Color.Black.ToArgb(), pen.Color.ToArgb());
        }

        class Group : BraneRix.SignalSheets.Drawing.Composite { }

        // a composite's bounds, reset when a child moves, come back as the children's
        [Fact]
        public void A_composite_whose_child_moved_is_found_where_its_child_now_is()
        {
            var group = new Group { Bounds = new Rectangle(0, 0, 10, 10) };
            var box = new BraneRix.SignalSheets.Drawing.Box(new Rectangle(0, 0, 10, 10));
            group.Views.Add(box);
            box.Bounds = new Rectangle(20, 0, 10, 10);
            Assert.True(group.ContainsLocation(new Point(25, 5)));
        }
    }
}
