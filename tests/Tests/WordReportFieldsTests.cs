/*
 * Tests the Lorvitor field of the report editor: a field inserted as the editor does is saved in
 * an RTF template, read back, given the recording's value and written into the document. The first
 * test builds the same workspace over the made night that the sheet tests use. The other tests
 * cover fields of another kind and drop-down fields with no parameters.
 */
using System.Collections.Generic;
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
    /// <summary>The Lorvitor field of the Word-style report editor, over ReportPartsTests' made night (10 apneas in 2 hours).</summary>
    public class WordReportFieldsTests
    {
        [Fact]
        public void A_Lorvitor_field_read_back_from_its_document_field_takes_the_recording_s_value()
        {
            var night = ReportPartsTests.MadeNight();
            var application = Answering<IApplication>.Make(new Dictionary<string, object>());
            var parameters = new Parameters(application, null);
            REIParameters.RegisterParameters(parameters);
            var rei = parameters.Cast<IParameter>().First();
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Parameters"] = parameters }),
                ["get_Statistics"] = night.Statistics,
            });

            // inserted as the editor does, saved in a template; the report is generated from the template's fields
            ApplicationField inserted = new LorvitorField(rei, true).ToCoreField();
            // The field sits between the literal text "AHI" and "per hour", so the saved report
            // can be checked for the field in place with its result.
            string template = @"{\rtf1 AHI {\field{\*\fldinst " + inserted.TypeName + " " + inserted.Parameters[0] + @"}{\fldrslt " + inserted.Text + @"}} per hour\par}";
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(template, StringStreamType.RichTextFormat, new LoadSettings());
                // The LorvitorField is rebuilt from the single Lorvitor field that the text
                // control read back, and it must keep the parameter's definition.
                var field = new LorvitorField(tx.ApplicationFields.Single(f => f.IsALorvitorField()));
                Assert.True(field.IsValidField);
                Assert.Equal(rei.Definition, field.Definition);

                // The value is computed from the workspace's statistics first, and only then
                // written into the document's field result.
                field.GenerateValueAsync(workspace);
                field.UpdateFieldWithValue(tx, workspace, true);

                tx.Save(out string report, StringStreamType.RichTextFormat);
                // Only the start of the instruction is checked, because the parameter part after
                // "REF LorvitorField-V1-" is not compared.
                Assert.Contains(@"AHI {\field{\*\fldinst REF LorvitorField-V1-", report);
                // 10 apneas in 2 hours of sleep
                Assert.Contains(@"{\fldrslt 5}} per hour", report);
            }
        }

        [Fact]
        public void A_field_of_another_kind_is_not_valid_and_keeps_no_value()
        {
            // A field whose parameter starts with another kind name is invalid; its Definition is
            // that leading part, "Other", and its ToolTip is "Unknown field".
            var unknown = new LorvitorField(new ApplicationField(ApplicationFieldFormat.MSWord, "MERGEFIELD", "x", new[] { "Other-V1-QQ==-QQ==" }));
            Assert.False(unknown.IsValidField);
            Assert.Equal("Other", unknown.Definition);
            Assert.Equal("Unknown field", unknown.ToolTip);

            // A drop-down field with null parameters still counts as valid, and its Value is
            // empty.
            var dropDown = new LorvitorField(new ApplicationField(ApplicationFieldFormat.MSWord, "FORMDROPDOWN", "x", null));
            Assert.True(dropDown.IsValidField);
            Assert.Equal("", dropDown.Value);
        }

        [Fact]
        public void A_pasted_drop_down_field_without_content_has_no_definition_and_is_copied_out_without_parameters()
        {
            var dropDown = new LorvitorField(new ApplicationField(ApplicationFieldFormat.MSWord, "FORMDROPDOWN", "x", null));
            Assert.Equal("", dropDown.Definition);
            Assert.Equal("", dropDown.ToolTip);
            // With no content, ToCoreField gives an empty parameter list rather than null.
            Assert.Empty(dropDown.ToCoreField().Parameters);
        }
    }
}
