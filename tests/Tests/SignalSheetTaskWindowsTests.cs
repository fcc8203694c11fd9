using System;
using System.Linq;
using System.Windows.Forms;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Xunit;

namespace Tests
{
    // 151's task windows and settings sheet, each created through its plugin as the main window creates it, over a
    // recording written by 111's writer (SignalSheetViewsTests.OpenRecording: thorax and abdomen, 120 s), shown under Xvfb.
    [Collection("PluginLoader")]
    public class SignalSheetTaskWindowsTests
    {
        // the control docked in a form at the screen's corner; a picture of the screen under it in the temp folder
        internal static void Show(Control control, string png, Action check)
        {
            using (var form = new Form { Width = 640, Height = 480, StartPosition = FormStartPosition.Manual, Location = System.Drawing.Point.Empty })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                check();
                using (var bmp = new System.Drawing.Bitmap(form.Width, form.Height))
                {
                    using (var g = System.Drawing.Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, System.Drawing.Point.Empty, form.Size);
                    bmp.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), png), System.Drawing.Imaging.ImageFormat.Png);
                }
                form.Close();
            }
        }

        // a signal sheet of all signals open in the workspace, and the task window's control beside it (as the main window docks it)
        static void ShowBesideSheet(IWorkspace workspace, ITaskWindowPlugin plugin, string png, Action<Control> check)
        {
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.CreateTemplate = new AllSignalsTemplate();
            SheetsTests.Show(sheet, png, c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                var control = plugin.CreateControl(workspace);
                control.Dock = DockStyle.Right;
                control.Width = 300;
                c.Parent.Controls.Add(control);
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                check(control);
            });
            workspace.Sheets.Close(sheet);
        }

        // the application of SignalSheetTests, whose event manager also answers an empty list of event groups
        public class AppProxy : SignalSheetTests.AppProxy
        {
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args)
            {
                var answer = base.Invoke(method, args);
                if (method.Name != "get_Events") return answer;
                var events = System.Reflection.DispatchProxy.Create<Lorvitor.ComponentModel.IEventManager, ParametersAndTechNotesTests.ArgsProxy>();
                ((ParametersAndTechNotesTests.ArgsProxy)(object)events).Answer = (m, a) => m.Name == "get_Groups" ? Groups : m.Invoke(answer, a);
                return events;
            }
            static readonly Lorvitor.ComponentModel.IEventGroups Groups = Empty<Lorvitor.ComponentModel.IEventGroups>();
        }

        static T Empty<T>()
        {
            var proxy = System.Reflection.DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = (m, a) => m.Name == "GetEnumerator" ? Enumerable.Empty<Lorvitor.ComponentModel.IEventGroup>().GetEnumerator()
                : m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null;
            return proxy;
        }

        static BraneRix.UI.Core.Workspace OpenRecording() => SignalSheetViewsTests.OpenRecording(System.Reflection.DispatchProxy.Create<IApplication, AppProxy>());

        [Fact]
        public void The_signal_selection_window_lists_the_recording_signals()
        {
            var workspace = OpenRecording();
            ShowBesideSheet(workspace, new SignalSelectionControlPlugin(), "signal-selection.png", control =>
                Assert.Equal(new[] { "Abdomen", "Thorax" }, All(control).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => i.Text).OrderBy(t => t)));
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
