/*
 * Loads each listed assembly, builds every listed screen type through its constructor with the
 * fewest parameters, and keeps only the failures that come from missing resources or from inside
 * InitializeComponent. All failures go into one list that is asserted once at the end, so a single
 * run reports every broken screen instead of stopping at the first. Native libraries are set up
 * before the loop because one screen on the list needs them. The second test builds the main
 * window, checks its layout and File menu text, and closes it, all within a FormsContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace Tests
{
    // The screens that the program creates and that read their form resources (texts, images, layout) in
    // InitializeComponent, each made through its smallest constructor with null and default arguments; the main window made and
    // shown as the window tests make it.
    [Collection("PluginLoader")]
    public class FormResourcesTests
    {
        /// <summary>
        /// Each entry has the form "assembly: type type ...". The text before the colon goes to
        /// Assembly.Load, and the rest is split on spaces into full type names. Each piece joined
        /// with + begins with a space, so the last name of one piece and the first name of the next
        /// stay apart.
        /// </summary>
        private static readonly string[] Screens =
        {
            "BraneRix.DataSpreadSheet: BraneRix.DataSpreadSheet.BoutTypesWizardPage" +
                " BraneRix.DataSpreadSheet.MarkerTypesWizardPage",
            "BraneRix.MarkerGridSheet: BraneRix.MarkerGridSheet.MarkerTypesWizardPage",
            "BraneRix.PSGPediatrics: BraneRix.PSGPediatrics.PediatricXpneaDetectorPropertyPage",
            "BraneRix.SignalSheets: BraneRix.SignalSheets.EditActiveScoringGroup" +
                " BraneRix.SignalSheets.SaveScoringDialog BraneRix.SignalSheets.ToolViews.ManualTitrationToolViewControl" +
                " BraneRix.SignalSheets.ToolViews.PapPressureToolViewControl" +
                " BraneRix.SignalSheets.Designers.DerivedSignalFormattingControl" +
                " BraneRix.SignalSheets.Controls.AxisFormattingControl" +
                " BraneRix.SignalSheets.Controls.Signal3DPropertiesControl" +
                " BraneRix.SignalSheets.Controls.SignalPropertiesControl" +
                " BraneRix.SignalSheets.Controls.SignalSheetPropertiesControl" +
                " BraneRix.SignalSheets.Controls.SleepStagingSettings BraneRix.SignalSheets.Controls.StagingHistoryControl" +
                " BraneRix.SignalSheets.Controls.WorkspaceFormattingControl",
            "BraneRix.TXReportingSheets: BraneRix.TXReportingSheets.Charts.HypnogramEditorForm" +
                " BraneRix.TXReportingSheets.Charts.MarkerViewEditorForm BraneRix.TXReportingSheets.Charts.PapEditorForm" +
                " BraneRix.TXReportingSheets.Charts.PositionGraphEditorForm" +
                " BraneRix.TXReportingSheets.Charts.SpectogramEditorForm",
            "BraneRix.UI.BatchProcessing: BraneRix.UI.BatchProcessing.DefaultStepEditorControl" +
                " BraneRix.UI.BatchProcessing.ManageWorkflowsDialog BraneRix.UI.BatchProcessing.SelectWorkflowDialog" +
                " BraneRix.UI.BatchProcessing.WorkflowProperties BraneRix.UI.BatchProcessing.WorkflowWizard",
            "BraneRix.VLINKInterface: BraneRix.VLINKInterface.VLinkIncomingMessagesDialog",
            "BraneRix.VideoPlayer: BraneRix.VideoPlayer.OnlineVideoRenderer",
            "Core: BraneRix.Devices.AddEditSensorDialog BraneRix.Devices.AddRecordingTemplateDialog" +
                " BraneRix.UI.Forms.FileSystemListView BraneRix.UI.Forms.OpenRecordingDialog" +
                " BraneRix.UI.Forms.Settings.AllSettingsPage BraneRix.UI.Forms.Settings.CustomDerivedSignalInputPage" +
                " BraneRix.UI.Forms.Settings.DerivedSignalInputPage BraneRix.UI.Forms.Settings.DerivedSignalPage" +
                " BraneRix.UI.Forms.Settings.LorvitorUpgrade BraneRix.UI.Forms.Settings.PluginPropertyDialog BraneRix.UI.Forms.Settings.ReferenceSignalsPage" +
                " BraneRix.UI.Forms.Settings.SelectSignalType2 BraneRix.UI.Forms.Settings.SignalGroupEditor2" +
                " BraneRix.UI.Forms.Settings.SignalTypeEditor2 BraneRix.UI.Forms.Dialogs.ExportSelectFileFormatPage" +
                " BraneRix.UI.Forms.Dialogs.ExportSelectRecordingPeriodPage" +
                " BraneRix.UI.Forms.Dialogs.ExportSelectSignalsPage BraneRix.UI.Forms.Dialogs.ExportSelectSubjectInfoPage" +
                " BraneRix.UI.Forms.Dialogs.InitializeOnlineDeviceDialog BraneRix.UI.Forms.Dialogs.LicenseDialog" +
                " BraneRix.UI.Forms.Dialogs.MarkerNotesEditDialog BraneRix.UI.Forms.Dialogs.NewSignalTemplateDialog" +
                " BraneRix.UI.Forms.Dialogs.SignalInfoDialog BraneRix.UI.Forms.Dialogs.SignalTemplateDialog" +
                " BraneRix.UI.Forms.Controls.HypnogramControl BraneRix.UI.Forms.Controls.MarkerFilterDescriptionUI" +
                " BraneRix.UI.Forms.Controls.SelectPeriodControl BraneRix.UI.Forms.Controls.TimeBasedChartSettings" +
                " BraneRix.UI.Forms.Controls.ConnectionTypes.SerialConnectionControl",
            "Dalbevik: Lorvitor.Dalbevik.Dialogs.RenameSheetDialog Lorvitor.Dalbevik.Dialogs.ViewEULADialog" +
                " Lorvitor.Dalbevik.Controls.FindInSheetListView Docking.DockContainerForm",
            "Lorvitor.CloudConnector.Drarovel: Lorvitor.CloudConnector.Drarovel.DrarovelDownloadDialog" +
                " Lorvitor.CloudConnector.Drarovel.DrarovelLoginRequiredDialog" +
                " Lorvitor.CloudConnector.Drarovel.DrarovelSettingsDialog" +
                " Lorvitor.CloudConnector.Drarovel.DrarovelUploadDialog",
        };

        [Fact]
        public void Screens_the_program_creates_find_what_their_InitializeComponent_reads()
        {
            // Mono: FileSystemListView's shell image list comes from libWin32.so (stubs/Win32), looked for beside the shadow-copied
            // Core.dll (a call that finds none fails for the rest of the run)
            SignalSheetViewsTests.Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly);
            // Each entry is "type: exception type", so when Assert.Empty fails its message names
            // every failing screen together.
            var failed = new List<string>();
            foreach (var entry in Screens)
            {
                // Splitting on ':' works only because no assembly or type name here contains a
                // colon. parts[0] is the assembly name, and parts[1] is everything after the
                // colon, which still begins with a space.
                var parts = entry.Split(':');
                // An assembly that cannot be found throws straight out of the test; it is not
                // added to the failure list.
                var assembly = Assembly.Load(parts[0]);
                // For "BraneRix.VideoPlayer: BraneRix.VideoPlayer.OnlineVideoRenderer", splitting
                // parts[1] gives an empty token before the name, and RemoveEmptyEntries drops it.
                foreach (var name in parts[1].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    // GetType with throwOnError set to true throws on a misspelt name, which fails
                    // the whole test. Constructors of any visibility are considered. OrderBy is
                    // stable, so when two constructors have the same number of parameters, the one
                    // GetConstructors lists first is used.
                    var ctor = assembly.GetType(name, true).GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                        .OrderBy(c => c.GetParameters().Length).First();
                    // Value-type parameters get Activator.CreateInstance, which yields 0, false or
                    // a zeroed struct; reference-type parameters get null. Anything the
                    // constructor throws reaches the catches below wrapped in
                    // TargetInvocationException.
                    try { ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? System.Activator.CreateInstance(p.ParameterType) : null).ToArray()); }
                    // a null argument may stop a constructor after its InitializeComponent: only what that reads counts
                    catch (TargetInvocationException e) when (e.InnerException is MissingManifestResourceException || (e.InnerException.StackTrace ?? "").Contains("InitializeComponent"))
                    {
                        // Only the type name of the inner exception is recorded, for example
                        // NullReferenceException; that is enough to tell, from the assertion
                        // message, which screen failed and how.
                        failed.Add(name + ": " + e.InnerException.GetType().Name);
                    }
                    catch (TargetInvocationException) { }
                }
            }
            // When this fails, xUnit prints the collected strings.
            Assert.Empty(failed);
        }

        [Fact]
        public void Main_window_is_filled_by_its_tool_strip_container_and_its_File_menu_has_a_text()
        {
            // The window is created, checked and closed inside this using block, so the context is
            // disposed only after Closed has run.
            using (new FormsContext())
            {
                var window = MainWindowCommandsTests.Window();
                // OfType only searches the window's direct child controls, and Single fails if
                // there are none or several ToolStripContainers.
                var container = window.Controls.OfType<System.Windows.Forms.ToolStripContainer>().Single();
                Assert.Equal(System.Windows.Forms.DockStyle.Fill, container.Dock);
                // Comparing the size with ClientSize checks that the Fill layout was actually
                // applied, not just that the Dock value was set.
                Assert.Equal(window.ClientSize, container.Size);
                // Items["_fileMenu"] looks the item up by its Name. A missing item returns null
                // and the Text access throws; an empty text fails NotEmpty.
                Assert.NotEmpty(window.MainMenuStrip.Items["_fileMenu"].Text);
                // Closing the window here, still inside the using, means the window never outlives
                // the context.
                MainWindowCommandsTests.Closed(window);
            }
        }
    }
}
