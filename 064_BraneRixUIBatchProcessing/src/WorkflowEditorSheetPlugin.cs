/*
 * Describes the workflow editor sheet type to the sheet system: a fixed ID string, a localized
 * name, version 1.0.0, the Workflows category and no thumbnail. Its CreateSheet overloads
 * construct a WorkflowEditorSheet, and the overload without a name passes an empty string, which
 * the sheet replaces with "New Workflow".
 */
using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.UI.BatchProcessing.Resources;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// A plugin used to make processing sheets.
    /// </summary>
    public sealed class WorkflowEditorSheetPlugin : SheetsPlugin
    {
        public WorkflowEditorSheetPlugin()
            : base()
        {
        }

        public override string ID
        {
            get { return "BraneRix.WorkflowEditor"; }
        }

        public override string Name
        {
            get { return Strings.WorkflowEditorName; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // The workspace given here lets the new sheet create its protocol in its constructor.
            return new WorkflowEditorSheet(workspace, string.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new WorkflowEditorSheet(workspace, name);
        }

        public override Type SheetType
        {
            get { return typeof(WorkflowEditorSheet); }
        }

        public override SheetCategory Category
        {
            get { return SheetCategory.Workflows; }
        }

        public override Image Thumbnail
        {
            // A null thumbnail means this sheet type supplies no preview image.
            get { return null; }
        }

        
    }
}
