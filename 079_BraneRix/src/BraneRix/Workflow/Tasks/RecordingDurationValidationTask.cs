using System;
using BraneRix.ComponentModel;
using System.Xml;
using BraneRix.Workflow.Tasks.Properties;

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// Validates that a recording meets a minimum duration.
    /// </summary>
    [Serializable()]
    public class RecordingDurationValidationTask : WorkflowTask
    {
        /// <summary>
        /// The default minimum is ten hours. It is shown in the label and the warning in hours, for
        /// example 10.
        /// </summary>
        private TimeSpan _epochSize = TimeSpan.FromSeconds( 10 );
        /// <summary>
        /// Constructor.
        /// </summary>
        public RecordingDurationValidationTask()
            : base()
        {
            // The "epoch_size" element holds the minimum duration in ticks. Ten hours is written
            // as 360000000000.
            MinimumDuration = TimeSpan.FromHours(10);
            StopOnValidationFail = false;
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="other">A reference to the task to clone.</param>
        public RecordingDurationValidationTask(RecordingDurationValidationTask other)
            : base(other)
        {
            MinimumDuration = other.MinimumDuration;
            StopOnValidationFail = other.StopOnValidationFail;
        }


        /// <summary>
        /// Gets or sets the minimum duration that a recording should be.
        /// </summary>
        public TimeSpan MinimumDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets if we wants to stop closing before opening, if duration is too short.
        /// </summary>
        public bool StopOnValidationFail
        {
            get;
            set;
        }




        /// <summary>
        /// Clones the task
        /// </summary>
        /// <returns>Returns a task</returns>
        public override WorkflowTask Clone()
        {
            return new RecordingDurationValidationTask(this);
        }


        /// <summary>
        /// Gets the label describing the minimum duration.
        /// </summary>
        public override string Label
        {
            get
            {
                return Resources.RecordingDurationValidationTask_MinimumDuration + string.Format(Resources.RecordingDurationValidationTask_FormatForMinimumDuration, MinimumDuration.TotalHours);
            }
        }




        /// <summary>
        /// Saves the task to XmlWriter
        /// </summary>
        /// <param name="writer"></param>
        public override void Save(XmlWriter writer)
        {
            // First save base to allow for loading/saving of common attributes.
            base.Save(writer);


            // A missing element keeps the default. Text that cannot be parsed is ignored by the
            // empty catch, so the value loaded so far stays.
            writer.WriteElementString("epoch_size", MinimumDuration.Ticks.ToString());

            // Written in lowercase, because Load matches the exact text "true". Any other value
            // loads as false.
            writer.WriteElementString("stop_on_validation_fail", StopOnValidationFail ? "true" : "false");

        }

        /// <summary>
        /// Loads the task from XmlNode
        /// </summary>
        /// <param name="node"></param>
        public override void Load(XmlNode node)
        {
            // First load base to allow for loading/saving of common attributes.
            base.Load(node);

            try
            {

                // A recording shorter than the minimum is always logged as a warning. It stops the
                // workflow only when StopOnValidationFail is set.
                if (node["epoch_size"] != null)
                {
                    long tick = long.Parse(node["epoch_size"].InnerText);
                    MinimumDuration = TimeSpan.FromTicks(tick);
                }

                if (node["stop_on_validation_fail"] != null)
                {
                    StopOnValidationFail = (node["stop_on_validation_fail"].InnerText == "true");
                }

            }
            catch
            {
            }
        }


        /// <summary>
        /// Implementation for sub workflow tasks.
        /// </summary>
        /// <returns>Returns true if subsequent tasks are started.</returns>
        protected override bool OnStarted()
        {
            string stMsg;
            try
            {
                // Any failure while reading the recording, such as the recording not being loaded,
                // is swallowed, and the workflow goes on by returning true.
                if (Instance.Workspace.Recording.Duration < MinimumDuration)
                {
                    stMsg = string.Format(Resources.RecordingDurationValidationTask_Warning, Instance.Workspace.Recording.Storage.RecordingName, MinimumDuration.TotalHours, Instance.Workspace.Recording.Duration.TotalHours);
                    Instance.Logger.Warning(stMsg);
                    // The ID is taken from a new plugin instance, so the task and its plugin
                    // always report the same identifier.
                    if (StopOnValidationFail) 
                        return false;
                }
            }
            catch
            { }
            return true;

        }

        /// <summary>
        /// Provides specific implmentation for completing the task.
        /// </summary>
        protected override void OnCompleted()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void OnContinue()
        {
        }

        protected override void OnStopped()
        {
        }

        /// <summary>
        /// Gets the task plugin identifier.
        /// </summary>
        public override string PluginID
        {
            get
            {
                // This plugin provides no wizard page, only an editor.
                return new RecordingDurationValidationTaskPlugin().ID;
            }
        }

    }

    /// <summary>
    /// The plugin class that provides a validation for recording duration.
    /// </summary>
    public class RecordingDurationValidationTaskPlugin : WorkflowTaskPlugin
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public RecordingDurationValidationTaskPlugin()
        {
        }

        /// <summary>
        /// Gets the category for this plugin. 
        /// </summary>
        public override string Category
        {
            get
            {
                return Resources.RecordingDurationValidationTaskPlugin_Category_Uncategorized;
            }
        }

        /// <summary>
        /// Gets a unique identifier for this plugin
        /// </summary>
        public override string ID
        {
            get
            {
                return Resources.PluginIDRecDurationValidationTask;
            }
        }


        /// <summary>
        /// Gets the name of the plugin
        /// </summary>
        public override string Name
        {
            get
            {
                return LabelStrings.Validation_TaskName();
            }
        }

        /// <summary>
        /// Gets the version of the plugin
        /// </summary>
        public override Version Version
        {
            get
            {
                return new Version( 1, 0, 0 );
            }
        }



        /// <summary>
        /// Creates the task
        /// </summary>
        /// <returns>Returns a task</returns>
        public override WorkflowTask CreateTask()
        {
            return new RecordingDurationValidationTask();
        }


        /// <summary>
        /// Creates the wizard
        /// </summary>
        /// <returns>Returns a control containing the wizard</returns>
        public override System.Windows.Forms.Control  CreateWizard()
        {
            // Copies every field except the report sheet reference and the StatusChanged
            // subscribers, so the clone has no sheet and no listeners.
            return null;
        }

        /// <summary>
        /// Creates the editor
        /// </summary>
        /// <returns>Returns a control containing the editor</returns>
        public override System.Windows.Forms.Control  CreateEditor()
        {
            return new SingleInputSteps.RecordingDurationValidationTaskEditor();
        }

    }
}
