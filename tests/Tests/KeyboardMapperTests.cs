/*
 * Builds a real EventManager over a fresh settings database, hands it to a WorkspaceWindow made
 * without its constructor, opens the KeyboardMapper on that window and drives the dialog's private
 * controls by reflection. Only the window's _workspace and _mainMenu fields are set. The workspace
 * proxy answers Application and the application proxy answers Events, which gives the dialog the
 * event types and the menu shortcuts it checks against. After OK the test checks both the
 * in-memory event type and the saved SettingsValue row. The finally block resets the databases the
 * test set and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.Data.Sqlite;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW.EventTypes;
using Xunit;

namespace Tests
{
    // The keyboard mapper (opened by ShowKeyboardmapperCommand) lists the labelled event types of a real EventManager
    // with their keys, stages a key pressed in its box, and on OK saves it. The main window is made without its
    // constructor (it needs the application's start) and given only the workspace and menu the dialog reads (test only).
    // the settings databases are process-wide too
    [Collection("PluginLoader")]
    public class KeyboardMapperTests
    {
        /// <summary>
        /// Each member call on the proxy is answered by the given function, chosen by its
        /// MethodInfo. The lambdas here return null for any member they don't name.
        /// </summary>
        static T Proxy<T>(Func<MethodInfo, object> answer)
        {
            var proxy = DispatchProxy.Create<T, UndoTests.AnswerProxy>();
            ((UndoTests.AnswerProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>
        /// This reads a private instance field by name. It throws if the field is missing, so a
        /// renamed control fails the test loudly.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void The_mapper_shows_the_event_types_keys_and_saves_a_newly_assigned_key()
        {
            var path = Path.Combine(Path.GetTempPath(), "km-" + Guid.NewGuid().ToString("N") + ".ndb");
            try
            {
                using (var data = DefaultData.Create(path))
                {
                    // the installed event types (each labelled) and the user's own unlabelled one
                    EventManager.SaveEventTypes(new List<IEventType> { EventUtilities.CreatePositionType("Unlabelled", "Unlabelled", Color.Blue) }, data);
                    var events = ExeHandlersTests.InstalledEvents(data);
                    // Obstructive apnea is given Ctrl+A in memory only, so the list has one row
                    // that already shows a key.
                    events.Types[FullTypes.Apnea.Obstructive].Properties.ShortcutKey = (long)(Keys.Control | Keys.A);
                    string apnea = events.Types[FullTypes.Apnea.Obstructive].Properties.Label, arousal = events.Types[FullTypes.Arousal.Default].Properties.Label;

                    var application = Proxy<IApplication>(m => m.Name == "get_Events" ? events : null);
                    // GetUninitializedObject skips the constructor, so every field stays at its
                    // default. SuppressFinalize keeps the finalizer from running on this
                    // half-built form.
                    var window = (Lorvitor.Dalbevik.WorkspaceWindow)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Lorvitor.Dalbevik.WorkspaceWindow));
                    GC.SuppressFinalize(window);
                    typeof(Lorvitor.Dalbevik.WorkspaceWindow).GetField("_workspace", BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(window, Proxy<IWorkspace>(m => m.Name == "get_Application" ? application : null));
                    var menu = new BraneRix.Viewer.AppMenu();
                    menu.Items.Add(new ToolStripMenuItem("File", null, new ToolStripMenuItem("Save") { ShortcutKeys = Keys.Control | Keys.S }));
                    typeof(Lorvitor.Dalbevik.WorkspaceWindow).GetField("_mainMenu", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, menu);

                    using (var mapper = new Lorvitor.Dalbevik.Dialogs.KeyboardMapper())
                    {
                        // Initialize reads the window's workspace and menu, which are the two
                        // fields set above.
                        mapper.Initialize(window);
                        mapper.Show();
                        var list = (ListView)Field(mapper, "_keyboardCommandsListView");
                        var rows = list.Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);
                        Assert.Equal((Keys.Control | Keys.A).ToString(), rows[apnea]);
                        Assert.Equal("", rows[arousal]);
                        // The count is one less than the event types, so exactly one type is left
                        // out of the list. ToDictionary would also throw if two listed types
                        // shared a label.
                        Assert.Equal(events.Types.Count() - 1, rows.Count);

                        // Ctrl+S is the menu's: refused; Ctrl+R is free: assigned to Arousal
                        list.Items.Cast<ListViewItem>().Single(i => i.Text == arousal).Selected = true;
                        var box = (TextBox)Field(mapper, "_shortCutKeytextBox");
                        // OnPreviewKeyDown is protected on Control, so it is invoked by reflection
                        // to feed the box a key as if it had been pressed.
                        var press = typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                        press.Invoke(box, new object[] { new PreviewKeyDownEventArgs(Keys.Control | Keys.S) });
                        // Ctrl+S is Save's shortcut in the menu set on the window, so the dialog
                        // rejects it and shows the in-use message.
                        Assert.Equal("KeyAlreadyInUse", ((Label)Field(mapper, "_errorLabel")).Text);
                        press.Invoke(box, new object[] { new PreviewKeyDownEventArgs(Keys.Control | Keys.R) });
                        Assert.Equal("Ctrl+R", box.Text);
                        ((Button)Field(mapper, "_assignKeyButton")).PerformClick();
                        Assert.Equal("Ctrl+R", list.Items.Cast<ListViewItem>().Single(i => i.Text == arousal).SubItems[1].Text);

                        // The dialog result is set before Close because the staged keys are
                        // applied when it closes with OK.
                        mapper.DialogResult = DialogResult.OK;
                        mapper.Close();
                    }

                    Assert.Equal((long)(Keys.Control | Keys.R), events.Types[FullTypes.Arousal.Default].Properties.ShortcutKey);
                    // Single requires exactly one EventType settings row, the new Arousal key, and
                    // throws if there are none or several.
                    var saved = data.Filtered<SettingsValue>("category = 'EventType'").ConvertTo<SettingsValue>().Single();
                    Assert.Equal((FullTypes.Arousal.Default.ToString(), "ShortcutKey", (long)(Keys.Control | Keys.R)), (saved.Name, saved.Key, Convert.ToInt64(saved.Value)));
                }
            }
            finally { SettingsPropertiesManager.SetDatabases(null, null); EventManager.SetDatabases(null); File.Delete(path); }
        }
    }
}
