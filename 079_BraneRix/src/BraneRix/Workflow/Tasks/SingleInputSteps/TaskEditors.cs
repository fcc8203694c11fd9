using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    /// <summary>
    /// Written from its callers: the editors that the step plugins hand out (CreateEditor) and that no part holds. Each is the
    /// plainest working form: a property grid over the step's own settings, which the workflow editor sheet shows and saves.
    /// </summary>
    public class TaskPropertyEditor : UserControl, ITaskPaneActions, IWorkflowTaskEditor
    {
        readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        WorkflowTask _task;

        public TaskPropertyEditor()
        {
            Controls.Add(_grid);
            _grid.PropertyValueChanged += (s, e) => _task.MarkDirty();
        }

        public bool CanClose { get { return true; } }
        public bool HasInfo { get { return false; } }
        public int HelpID { get { return 0; } }
        public bool ShowNumber { get { return true; } }
        public bool CanCollapse { get { return true; } }
        public bool Closing()
        {
            return true;
        }
        public void UpdateData() { }

        public WorkflowTask Task
        {
            get { return _task; }
            set { _task = value; _grid.SelectedObject = value; }
        }

        public IWorkspace Workspace { set { } }
    }

    public class SelectPeriodEditor : TaskPropertyEditor { }
    public class SelectDayPeriodEditor : TaskPropertyEditor { }
    public class RunAnalysisEditor : TaskPropertyEditor { }
    public class ScoringComparisonEditor : TaskPropertyEditor { }
    public class ExportRecordingTaskEditor : TaskPropertyEditor { }
    public class GenerateSignalGridEditor : TaskPropertyEditor { }
    public class RecordingDurationValidationTaskEditor : TaskPropertyEditor { }
    public class GenerateReportEditor : TaskPropertyEditor { }
}
