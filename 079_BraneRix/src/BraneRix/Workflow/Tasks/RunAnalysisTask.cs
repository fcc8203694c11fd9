/*
 * Runs an analysis protocol on the workspace's recording as a workflow step and completes the step
 * when that run finishes. OnStarted starts at once, or, if the workspace is still loading, leaves
 * a LoadingFinished handler that does the same later. Both paths subscribe to AnalysisEnded and
 * then call RunProtocol. The protocol comes from embedded XML when present, otherwise from the
 * application's protocols by name. FinishRun completes the step when AnalysisEnded reports the
 * same protocol object finished, or when WorkDone is called. Clean detaches handlers on
 * completion, reset and stop.
 */
namespace BraneRix.Workflow.Tasks
{
    using BraneRix.ComponentModel;
    // the program's (new API) workspace, analysis and recording events, as Usings.cs points the other steps at them
    using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
    using RecordingArgs = Lorvitor.ApplicationModel.RecordingArgs;
    using AnalysisEventArgs = Lorvitor.ComponentModel.AnalysisEventArgs;
    using AnalysisEventHandler = System.EventHandler<Lorvitor.ComponentModel.AnalysisEventArgs>;
    using AnalysisEngineStatus = Lorvitor.ComponentModel.AnalysisEngineStatus;
    using IAnalysisProtocol = Lorvitor.ComponentModel.IAnalysisProtocol;
    using BraneRix.Workflow.Tasks.Properties;
    using System;
    using System.Windows.Forms;
    using System.Xml;

    [Serializable]
    public class RunAnalysisTask : WorkflowTask, IWorkDone
    {
        /// <summary>
        /// Stores protocol XML as the outer XML of its element; when non-empty, it takes precedence
        /// over the name in RunProtocol.
        /// </summary>
        private string _analysisProtocol;
        /// <summary>
        /// Holds the protocol object started by RunProtocol; OnAnalysisEnded matches events against
        /// it by reference.
        /// </summary>
        private IAnalysisProtocol _protocol;
        private string _protocolName;
        private DateTime _timestamp;
        /// <summary>
        /// Kept so that Clean and OnStopped can remove the same delegate instance OnStarted added;
        /// it is left out of serialization.
        /// </summary>
        [NonSerialized]
        private EventHandler<RecordingArgs> _loadingFinishedHandler;

        public RunAnalysisTask()
        {
        }

        public RunAnalysisTask(string protocolName)
        {
            this._protocolName = protocolName;
        }

        public RunAnalysisTask(RunAnalysisTask other) : base(other)
        {
            this._protocolName = other._protocolName;
            this._timestamp = other._timestamp;
            this._analysisProtocol = other._analysisProtocol;
        }

        public override WorkflowTask Clone()
        {
            return new RunAnalysisTask(this);
        }

        /// <summary>
        /// Sets the embedded XML without marking the step dirty.
        /// </summary>
        internal void SetAnalysisProtocol(string protocol)
        {
            this._analysisProtocol = protocol;
        }

        public string ProtocolName
        {
            get
            {
                return this._protocolName;
            }
            set
            {
                // Marks the step dirty on every assignment; there is no equality check here.
                this._protocolName = value;
                base.MarkDirty();
            }
        }

        public override string Label
        {
            get
            {
                // The format receives the title, a line break and the protocol name as arguments
                // 0, 1 and 2.
                return string.Format(Resources.RunAnalysisTaskFormat, LabelStrings.RunAnalysisTaskTitle, Environment.NewLine, this._protocolName);
            }
        }

        public override void Load(XmlNode node)
        {
            base.Load(node);
            // Each element is optional and a missing one leaves the current value; for example, a
            // node with only the name keeps EmbedProtocolDuringExport false on a new task.
            if (node[Resources.XMLAnalysisProtocolName] != null)
            {
                this._protocolName = node[Resources.XMLAnalysisProtocolName].InnerText;
            }
            if (node[Resources.XMLEmbedProtocol] != null)
            {
                // Only an exact match with the Yes resource text counts as true.
                this.EmbedProtocolDuringExport = node[Resources.XMLEmbedProtocol].InnerText == Resources.YesValue;
            }
            if (node[Resources.XMLAnalysisProtocol] != null)
            {
                // OuterXml keeps the element itself, so RunProtocol can reparse it as a complete
                // document with that element as root.
                this._analysisProtocol = node[Resources.XMLAnalysisProtocol].OuterXml;
            }
        }

        protected override void OnCompleted()
        {
            this.Clean(base.Instance);
        }

        protected override void OnContinue()
        {
        }

        protected override void OnReset()
        {
            this.Clean(base.Instance);
        }

        /// <summary>
        /// Both branches return IsAutomatic; only the timing of the subscription and protocol start
        /// differs.
        /// </summary>
        protected override bool OnStarted()
        {
            if (base.Instance.Workspace.IsLoaded)
            {
                this.StartAnalysis(base.Instance.Workspace);
                this.RunProtocol(base.Instance.Workspace);
            }
            else
            {
                // The delegate is created once per start and stored, so the same instance can be
                // detached later.
                this._loadingFinishedHandler = this.CreateLoadingFinishedHandler(base.Instance.Workspace);
                base.Instance.Workspace.LoadingFinished += this._loadingFinishedHandler;
            }
            return base.Instance.IsAutomatic;
        }

        private EventHandler<RecordingArgs> CreateLoadingFinishedHandler(IWorkspace workspace)
        {
            // Captures the workspace passed in at start, not whichever one is current when loading
            // finishes.
            return delegate (object sender, RecordingArgs args) {
                this.StartAnalysis(workspace);
                this.RunProtocol(workspace);
            };
        }

        protected override void OnStopped()
        {
            // Stopping drops a pending wait for loading before Clean also removes the analysis
            // handler.
            base.Instance.Workspace.LoadingFinished -= this._loadingFinishedHandler;
            this._loadingFinishedHandler = null;
            this.Clean(base.Instance);
        }

        public override void Save(XmlWriter writer)
        {
            base.Save(writer);
            writer.WriteElementString(Resources.XMLAnalysisProtocolName, this._protocolName);
            writer.WriteElementString(Resources.XMLEmbedProtocol, this.EmbedProtocolDuringExport ? Resources.YesValue : Resources.NoValue);
            // The raw XML is written only when embedding is on and there is XML. WriteRaw copies
            // it unescaped, so it lands as a child element; when the text came from Load, Load
            // finds it again under the same name.
            if (this.EmbedProtocolDuringExport && !string.IsNullOrEmpty(this._analysisProtocol))
            {
                writer.WriteRaw(this._analysisProtocol);
            }
        }

        private void OnAnalysisEnded(object sender, AnalysisEventArgs args)
        {
            // Other protocols' runs, and any status other than Finished, are ignored.
            if ((args.Analysis.Protocol == this._protocol) && (args.Analysis.Status == AnalysisEngineStatus.Finished))
            {
                this.FinishRun();
            }
        }

        private void Clean(IWorkflowRunner runner)
        {
            // A step that waited for the workspace to load stops waiting once it is done or reset.
            runner.Workspace.LoadingFinished -= this._loadingFinishedHandler;
            this._loadingFinishedHandler = null;
            // AnalysisEnded is detached only for a loaded workspace. A delegate built from the
            // same method on the same instance compares equal, so this new delegate removes the
            // one StartAnalysis added.
            if (runner.Workspace.IsLoaded)
            {
                runner.Workspace.Analysis.AnalysisEnded -= new AnalysisEventHandler(this.OnAnalysisEnded);
            }
        }

        public void RunProtocol(IWorkspace workspace)
        {
            // The protocol runs only while the step is running (started, its protocol not yet done).
            if (base.Status == TaskState.Running)
            {
                // Embedded XML wins: a new protocol is created under the unnamed-protocol resource
                // name and loaded from the stored element.
                if (!string.IsNullOrEmpty(this._analysisProtocol))
                {
                    this._protocol = workspace.Application.AnalysisProtocolManager.Create(Resources.UnnamedProtocol);
                    XmlDocument document = new XmlDocument();
                    // With no resolver, LoadXml fetches no external DTDs or entities.
                    document.XmlResolver = null;
                    document.LoadXml(this._analysisProtocol);
                    ((IPersistsXML)this._protocol).Load(document.DocumentElement);
                }
                else
                {
                    // Find may return null; then nothing is started, and no completion arrives
                    // through AnalysisEnded for this run.
                    this._protocol = workspace.Application.AnalysisProtocolManager.Protocols.Find(this._protocolName);
                }
                if (this._protocol != null)
                {
                    // Adds the subject ID suffix only when the recording has one; otherwise the
                    // log line ends with the protocol name.
                    string str = string.IsNullOrEmpty(workspace.Recording.Info.SubjectInfo.ID) ? string.Empty : string.Format(Resources.SubjectIDFormat, workspace.Recording.Info.SubjectInfo.ID);
                    base.Instance.Logger.Info(Resources.RunningAnalysisProtocol + this._protocol.Name + str);
                    // Passes the workspace's epoch size, its active periods and the runner's
                    // automatic flag.
                    workspace.Analysis.Start(this._protocol, base.Instance.Workspace.EpochSize, base.Instance.Workspace.Periods.Active, base.Instance.IsAutomatic);
                }
            }
        }

        private void StartAnalysis(IWorkspace workspace)
        {
            workspace.Analysis.AnalysisEnded += new AnalysisEventHandler(this.OnAnalysisEnded);
        }

        /// <summary>
        /// Expects _protocol to have been set by RunProtocol, because it logs its name.
        /// </summary>
        private void FinishRun()
        {
            base.Instance.Logger.Info("Protocol " + this._protocol.Name);
            base.Completed();
        }

        /// <summary>
        /// Lets code outside this class finish the step; workItem is not examined.
        /// </summary>
        public void WorkDone(object workItem)
        {
            this.FinishRun();
        }

        public override string PluginID
        {
            get
            {
                // Reads the ID from a new plugin instance, so the task and RunAnalysisTaskPlugin
                // share one value.
                return new RunAnalysisTaskPlugin().ID;
            }
        }

        public bool EmbedProtocolDuringExport { get; set; }

        public override double CurrentProgress
        {
            get
            {
                // Reports the workspace's analysis progress, not a value kept by this step.
                return base.Instance.Workspace.Analysis.Progress;
            }
        }

        public override bool SupportsProgress
        {
            get
            {
                return true;
            }
        }
    }
}
