using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.SheetModels;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.ComponentModel;
using NAudio.Wave;
using Xunit;

namespace Tests
{
    // The sound player over a recording written and loaded as the program does (the format, the LoadManager),
    // and a workspace's layout saved and restored through the WorkspaceLayoutManager over the user-database provider.
    public class UICoreJobsTests
    {
        static readonly DateTime Start = LorvitorTasksTests.Start;

        // Answers an interface's calls with their arguments (any other value type gets its default).
        public class Calls : DispatchProxy
        {
            public Func<string, object[], object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) =>
                Answer(method.Name, args) ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
            public static T Of<T>(Func<string, object[], object> answer)
            {
                var proxy = Create<T, Calls>();
                ((Calls)(object)proxy).Answer = answer;
                return proxy;
            }
        }

        static BufferedWaveProvider Buffered(SoundPlayer player, int bytes)
        {
            var field = typeof(SoundPlayer).GetField("_bufferedWaveProvider", BindingFlags.Instance | BindingFlags.NonPublic);
            for (var until = DateTime.Now.AddSeconds(20); DateTime.Now < until; Thread.Sleep(20))
                if (field.GetValue(player) is BufferedWaveProvider provider && provider.BufferedBytes >= bytes)
                    return provider;
            throw new TimeoutException();
        }

        [Fact]
        public void SoundPlayer_buffers_the_audio_from_half_a_second_after_the_asked_time_and_starts_afresh_after_Stop()
        {
            // 2 s of 8 kHz audio: sample i holds i, stored (and read unscaled) as 2 * (i - 1).
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.Audio, "Audio", 8000, Enumerable.Range(0, 16000).Select(i => (double)i).ToArray());
            var recording = LorvitorTasksTests.Load(dir);
            byte[] Expected(int from) => Enumerable.Range(from, 16000 - from).SelectMany(i => BitConverter.GetBytes((short)(2 * (i - 1)))).ToArray();
            var player = new SoundPlayer(recording.Signals);
            Assert.True(player.IsValidTime(Start.AddSeconds(1)));
            // From 0.5 s the worker reads from 1 s (index 8000) to the end into a 16-bit mono buffer at 8 kHz.
            player.PlayFromTime(Start.AddSeconds(0.5));
            var first = Buffered(player, 16000);
            Assert.Equal(new WaveFormat(8000, 16, 1), first.WaveFormat);
            var bytes = new byte[16000];
            first.Read(bytes, 0, bytes.Length);
            Assert.Equal(Expected(8000), bytes);
            Assert.Equal(Start.AddSeconds(2), player.CurrentTime);

            // Stopped, the worker ends; playing again from the start buffers from index 4000 in a new buffer.
            player.Stop();
            Thread.Sleep(200);
            player.PlayFromTime(Start);
            var second = Buffered(player, 24000);
            Assert.NotSame(first, second);
            bytes = new byte[24000];
            second.Read(bytes, 0, bytes.Length);
            Assert.Equal(Expected(4000), bytes);
            player.Dispose();
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void A_workspace_layout_saved_from_one_workspace_brings_its_sheets_into_another()
        {
            ISheetPlugin plugin = null;
            plugin = Calls.Of<ISheetPlugin>((m, a) => m == "get_ID" ? "signals" : m == "get_Category" ? (object)SheetCategory.SignalSheet
                : m != "CreateSheet" ? null : NewSheet((string)a[1], plugin));
            var plugins = Calls.Of<ISheetPlugins>((m, a) => m == "FindSheet" ? plugin : m == "get_Sheets" ? new[] { plugin } : null);
            using (var local = DefaultData.CreateInMemory())
            {
                var layouts = new WorkspaceLayoutManager(new SettingsProviderFactory(local, null, null).WorkspaceLayoutSettingsProvider);
                layouts.Initialize(plugins);
                var application = Calls.Of<IApplication>((m, a) => m == "get_WorkspaceLayoutManager" ? layouts : m == "get_SheetPlugins" ? (object)plugins : null);

                // Saved as a new layout (as DocumentCommands does), then a sheet added and the active layout saved again.
                var first = new Workspace(false, application);
                first.Sheets.Add(NewSheet("Night", plugin), false);
                var id = Guid.NewGuid();
                layouts.Save(id, "Review", first.Sheets);
                first.SetWorkspacePerspective(id, false);
                first.Sheets.Add(NewSheet("Arousals", plugin), false);
                first.SaveWorkspaceLayout();

                var second = new Workspace(false, application);
                second.SetWorkspacePerspective(id, true);
                Assert.Equal("Review", second.LoadedPerspective.Label);
                Assert.Equal(new[] { "Night", "Arousals" }, second.Sheets.Select(s => s.Name));
                Assert.All(second.Sheets, s => Assert.Same(plugin, s.Plugin));
            }
        }

        // a layout, a sheet template and a saved workspace whose signal sheet's tool panel keeps an address among its
        // settings, a type that they never hold, are not read back
        [Fact]
        public void A_layout_template_or_workspace_holding_a_type_that_they_never_hold_is_not_read()
        {
            var model = new SignalSheetModelBase { ToolViews = new List<ToolViewModel> { new ToolViewModel { ID = "notes", Properties = new PropertyBag { ["Link"] = new Uri("http://localhost/") } } } };
            var plugin = Calls.Of<ISheetPlugin>((m, a) => m == "get_Category" ? (object)SheetCategory.SignalSheet : null);
            var sheet = Calls.Of<ISheet>((m, a) => m == "get_Plugin" ? plugin : m == "GetModel" ? model : null);
            Assert.Throws<SerializationException>(() => new WorkspaceSheetsModel(new WorkspaceSheetsModel(new[] { sheet }).Save(), new ISheetPlugin[0]));
            Assert.Throws<SerializationException>(() => TemplateDescription.ToTemplate(new ISheetPlugin[0], AppUtilities.TemplateToBlob(new SignalSheetTemplate { SheetModel = model }), "Notes"));
            Assert.Null(WorkspaceModel.Load(new WorkspaceModel { Sheets = { model } }.GetBinarySerializedData(), null, new ISheetPlugin[0]));
        }

        static ISheet NewSheet(string name, ISheetPlugin plugin)
        {
            ISheet sheet = null;
            var guid = Guid.NewGuid();
            sheet = Calls.Of<ISheet>((m, a) => m == "get_Name" ? name : m == "get_Plugin" ? plugin : m == "get_SheetGuid" ? (object)guid
                : m == "GetModel" ? new SheetModel(sheet) : null);
            return sheet;
        }
    }
}
