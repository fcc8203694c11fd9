/*
 * Tests the report editor sheet through its plugin: the loader finds the plugin by its ID, a field
 * is inserted into a new template with undo and redo, and the generated report is exported to RTF
 * and PDF. Other tests load an RTF template from a report description and export a loaded template
 * silently. The Workspace helper builds a workspace over the made night whose application answers
 * with the registered REI parameters. The Fields helper reads a document's application fields back
 * from the editor's binary format.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.ReportEngine;
using BraneRix.TXReportingSheets;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DynamicParameters;
using TXTextControl;
using Xunit;

namespace Tests
{
    /// <summary>The Word-style report editor sheet, opened through its plugin over ReportPartsTests' made night (10 apneas in 2 hours).</summary>
    [Collection("PluginLoader")]
    public class WordReportEditorSheetTests
    {
        [Fact]
        public void The_programs_loader_lists_the_report_editor_sheet_by_the_id_the_program_opens_it_with()
        {
            // A folder named with a new GUID keeps runs apart, and the Plugins folder inside it
            // holds only the copied assembly.
            string plugins = Path.Combine(Path.GetTempPath(), "dalbevik-txsheets-" + System.Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            string dll = typeof(TXReportEditorSheetPlugin).Assembly.Location;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            // The loader's private static _plugins field is set to null by reflection before
            // loading, and the PluginLoader collection keeps xUnit from running these tests
            // alongside others that touch that static.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            Assert.Contains(found, p => p.ID == "BraneRix.TXReportEditorSheet" && p is ISheetPlugin);
        }

        // the made night's workspace, with the REI parameters registered; rei: the first of them
        private static IWorkspace Workspace(out IParameter rei)
        {
            var night = ReportPartsTests.MadeNight();
            // This application has no answers of its own; it only owns the Parameters set that the
            // REI parameters are registered into.
            var application = Answering<IApplication>.Make(new Dictionary<string, object>());
            var parameters = new Parameters(application, null);
            REIParameters.RegisterParameters(parameters);
            rei = parameters.Cast<IParameter>().First();
            // The workspace answers only the members keyed here by their accessor names: the
            // application that holds those parameters, the night's statistics, and IsClosing as
            // false.
            return Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Parameters"] = parameters }),
                ["get_Statistics"] = night.Statistics,
                ["get_IsClosing"] = false,
            });
        }

        [Fact]
        public void A_field_inserted_in_a_new_template_is_generated_exported_and_read_back()
        {
            var workspace = Workspace(out IParameter rei);
            // With no report description, the sheet starts in EditTemplate mode.
            var sheet = (TXReportEditorSheet)new TXReportEditorSheetPlugin().CreateSheet(workspace, "REI report", null);
            var editor = (WordReportEditorControl)sheet.CreateUI();
            sheet.IsVisible = true;
            Assert.Equal(ReportEditMode.EditTemplate, editor.ReportEditMode);

            // Undo removes the inserted field, leaving no fields, and redo puts back exactly one
            // Lorvitor field.
            editor.InsertField(rei);
            Assert.True(sheet.UndoAvailable);
            sheet.UndoAction();
            Assert.Empty(Fields(editor.Document));
            sheet.RedoAction();
            Assert.Single(Fields(editor.Document), f => f.IsALorvitorField());

            // Run's generated document goes into the editor, so the exports below write the filled
            // report, not the template.
            editor.AddBinaryText(sheet.Run(), true);
            string path = Path.Combine(Path.GetTempPath(), "WordReportEditorSheetTests.rtf");
            sheet.Export(path);
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(path, StreamType.RichTextFormat, new LoadSettings());
                // exported fields are flattened to their text
                Assert.Empty(tx.ApplicationFields);
                // 10 apneas in 2 hours of sleep
                Assert.Equal("5.00", tx.Text.Trim());
            }
            // The PDF export is read back as text and must give the same single value as the RTF.
            sheet.Export(Path.ChangeExtension(path, ".pdf"));
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(Path.ChangeExtension(path, ".pdf"), StreamType.AdobePDF, new LoadSettings());
                Assert.Equal("5.00", tx.Text.Trim());
            }
            // Export picks its format from the file extension, and an extension it does not know
            // throws NotSupportedException.
            Assert.Throws<System.NotSupportedException>(() => sheet.Export(Path.ChangeExtension(path, ".xyz")));
        }

        [Fact]
        public void A_report_folders_rtf_template_is_shown_and_generated_with_its_field_filled()
        {
            var workspace = Workspace(out IParameter rei);
            ApplicationField field = new LorvitorField(rei, true).ToCoreField();
            string path = Path.Combine(Path.GetTempPath(), "dalbevik-rtf-" + System.Guid.NewGuid().ToString("N") + ".rtf");
            // The field is written as RTF: its instruction is the field's type name and first
            // parameter, and its result is the field's text.
            File.WriteAllText(path, @"{\rtf1 {\field{\*\fldinst " + field.TypeName + " " + field.Parameters[0] + @"}{\fldrslt " + field.Text + @"}}\par}");
            var template = new FileReportDescription(path, "");
            var sheet = (TXReportEditorSheet)new TXReportEditorSheetPlugin().CreateSheet(workspace, "REI report", template);
            var editor = (WordReportEditorControl)sheet.CreateUI();

            // The editor shows the template's content, which must hold exactly one Lorvitor field.
            editor.AddBinaryText(template.Content, true);
            Assert.Single(Fields(editor.Document), f => f.IsALorvitorField());
            // The action is set to EditNew before Run, and the report is then generated from the
            // template.
            sheet.Action = EditAction.EditNew;
            // 10 apneas in 2 hours of sleep
            Assert.Equal("5.00", Fields(sheet.Run()).Single(f => f.IsALorvitorField()).Text);
        }

        [Fact]
        public void A_silent_export_of_a_loaded_template_writes_the_generated_report()
        {
            var workspace = Workspace(out IParameter rei);
            ApplicationField field = new LorvitorField(rei, true).ToCoreField();
            string template = Path.Combine(Path.GetTempPath(), "dalbevik-silent-" + System.Guid.NewGuid().ToString("N") + ".rtf");
            File.WriteAllText(template, @"{\rtf1 {\field{\*\fldinst " + field.TypeName + " " + field.Parameters[0] + @"}{\fldrslt " + field.Text + @"}}\par}");
            var description = new FileReportDescription(template, "");
            var sheet = (TXReportEditorSheet)new TXReportEditorSheetPlugin().CreateSheet(workspace, "REI report", description);
            sheet.CreateUI();
            // the template loaded into the sheet's temp file, as a hidden sheet keeps it
            sheet.Load(new MemoryStream(description.Content));

            string path = Path.ChangeExtension(template, ".txt");
            // The silent export to a .txt path writes the generated report as plain text.
            sheet.GenerateAndExportSilent(path);
            // 10 apneas in 2 hours of sleep
            Assert.Equal("5.00", File.ReadAllText(path).Trim());
        }

        /// <summary>
        /// Create must come before Load, and the field list is built with ToList before the text
        /// control is disposed.
        /// </summary>
        private static List<ApplicationField> Fields(byte[] doc)
        {
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(doc, BinaryStreamType.InternalUnicodeFormat, new LoadSettings());
                return tx.ApplicationFields.ToList();
            }
        }
    }
}
