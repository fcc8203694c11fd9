/*
 * Registers the template editor plugin's entries on a Reports menu item in a shown form, opens the
 * menu and checks what its drop-down lists and does. The first test uses a RealProxy workspace
 * that answers calls from a dictionary by method name and records each DisplayReport argument.
 * That proxy shows that clicking a template displays it once, and a timer answers the modal
 * management dialog opened from the last entry. The second test puts a template and a category
 * folder with the same name side by side and checks that they become one entry whose submenu holds
 * the category's template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using BraneRix.ReportEngine;
using BraneRix.ReportingSheets;
using BraneRix.TXReportingSheets;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // the report viewer plugin's Reports menu (the Entry), as the main window registers it: the report folder's templates,
    // a clicked one displayed, and the management dialog opened from it
    public class ReportsMenuTests
    {
        // a workspace that records the reports it is asked to display
        class Recording : System.Runtime.Remoting.Proxies.RealProxy
        {
            /// <summary>
            /// The first argument of each DisplayReport call, in call order.
            /// </summary>
            public readonly List<object> Displayed = new List<object>();
            readonly Dictionary<string, object> _values;
            public Recording(Dictionary<string, object> values) : base(typeof(IWorkspace)) { _values = values; }
            /// <summary>
            /// Each call through the proxy returns the dictionary value for its method name, or
            /// null when the name is absent.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "DisplayReport") Displayed.Add(call.Args[0]);
                _values.TryGetValue(call.MethodName, out object value);
                // The return message carries the value and no out arguments.
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void Reports_menu_lists_templates_displays_a_clicked_one_and_opens_template_management()
        {
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-menu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Night.xml"), "<Report />");
            var reports = new ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(folder, null));
            var application = Answering<IApplication>.Make(new Dictionary<string, object>
                { ["get_ReportManager"] = reports, ["get_SheetPlugins"] = Answering<ISheetPlugins>.Make(new Dictionary<string, object>()) });
            var recorder = new Recording(new Dictionary<string, object> { ["get_Application"] = application, ["get_IsLoaded"] = true,
                ["GetService"] = Answering<BraneRix.UI.Core.IAppService>.Make(new Dictionary<string, object>()) });
            // Calls on the transparent proxy are routed to Invoke above.
            var workspace = (IWorkspace)recorder.GetTransparentProxy();
            var reportsMenu = new ToolStripMenuItem("Reports");
            var window = new Form();
            // The menu item sits in a MenuStrip on a shown form so that its drop-down can open.
            window.Controls.Add(new MenuStrip { Items = { reportsMenu } });
            window.Show();
            try
            {
                new BraneRix.TXReportingSheets.TXReportEditorSheetPlugin().Register(workspace, Answering<IMenuService>.Make(new Dictionary<string, object> { ["get_ReportsMenu"] = reportsMenu }));

                // The drop-down is opened before its items are read, as it would be for a user.
                reportsMenu.ShowDropDown();
                var items = reportsMenu.DropDownItems.OfType<ToolStripMenuItem>().ToArray();
                // The templates come first, with "..." appended to the management entry's text.
                Assert.Equal(new[] { "Night", Lorvitor.CommonStrings.Strings.ManageReports + "..." }, items.Select(i => i.Text));

                // a template clicked: displayed once the menu has closed
                items[0].PerformClick();
                reportsMenu.HideDropDown();
                Assert.Equal("Night", Assert.IsAssignableFrom<IReportDescription>(Assert.Single(recorder.Displayed)).Name);

                // Manage reports...: the management dialog on the same templates
                string[] listed = null;
                // The management entry's click blocks while its dialog is modal, so this timer,
                // ticking inside the dialog's loop, reads the list and closes the dialog to let
                // the click return.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<ManageReportDialog>().FirstOrDefault(f => f.Visible && f.Modal);
                    if (dialog == null) return;
                    timer.Stop();
                    listed = dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    dialog.Close();
                };
                timer.Start();
                reportsMenu.ShowDropDown();
                // The last item is the management entry.
                reportsMenu.DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
                timer.Dispose();
                // If the dialog never opened, listed stays null and this check fails.
                Assert.Equal(new[] { "Night" }, listed);
            }
            finally
            {
                window.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void A_category_named_like_an_uncategorised_template_is_listed_as_its_submenu()
        {
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-menu-" + Guid.NewGuid().ToString("N"));
            // A "Night" category folder holding "Sleep", next to a top-level template also named
            // "Night".
            Directory.CreateDirectory(Path.Combine(folder, "Night"));
            File.WriteAllText(Path.Combine(folder, "Night.xml"), "<Report />");
            File.WriteAllText(Path.Combine(folder, "Night", "Sleep.xml"), "<Report />");
            var reports = new ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(folder, null));
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_IsLoaded"] = true, ["get_Application"] = Answering<IApplication>.Make(
                new Dictionary<string, object> { ["get_ReportManager"] = reports, ["get_SheetPlugins"] = Answering<ISheetPlugins>.Make(new Dictionary<string, object>()) }) });
            var reportsMenu = new ToolStripMenuItem("Reports");
            using (var window = new Form { Controls = { new MenuStrip { Items = { reportsMenu } } } })
            {
                window.Show();
                new BraneRix.TXReportingSheets.TXReportEditorSheetPlugin().Register(workspace, Answering<IMenuService>.Make(new Dictionary<string, object> { ["get_ReportsMenu"] = reportsMenu }));
                reportsMenu.ShowDropDown();
                // Single requires exactly one "Night" item, so the template and the category share
                // one entry.
                var night = reportsMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Night");
                // the user closes the menu
                reportsMenu.HideDropDown();
                Assert.Equal(new[] { "Sleep" }, night.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            }
            // Runs after the using block has disposed the window, and only when the assertions
            // pass.
            Directory.Delete(folder, true);
        }
    }
}
