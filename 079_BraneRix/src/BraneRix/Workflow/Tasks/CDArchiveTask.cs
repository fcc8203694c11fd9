/*
 * Workflow task that burns the recording's storage directory to a CD through XPBurnCD. Every
 * constructor, copies included, creates its own burner and subscribes OnBurnComplete and
 * OnBurnFailed, which log through the runner in Instance, mark the task completed and close the
 * burner. BurnRecording queues every file under the directory tree and then starts the burn, so
 * Instance must be set before it is called and stay set until a burn event arrives.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using BraneRix.XPBurn;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public class CDArchiveTask : WorkflowTask
    {
        private XPBurnCD _cdBurner;
        private bool _allowStepToFail;
        private IWorkflowRunner _instance;

        public CDArchiveTask()
        {
            InitBurner();
        }

        /// <summary>
        /// The copy gets a new burner of its own; _allowStepToFail and _instance are not copied by
        /// this constructor.
        /// </summary>
        public CDArchiveTask( CDArchiveTask other )
            : base( other )
        {
            InitBurner();
        }

        private void InitBurner()
        {
            _cdBurner = new XPBurnCD();
            _cdBurner.BurnComplete += new NotifyCompletionStatus( OnBurnComplete );
            _cdBurner.BurnFailed += new NotifyCompletionStatus( OnBurnFailed );
        }

        public IWorkflowRunner Instance
        {
            get
            {
                return this._instance;
            }
            set
            {
                this._instance = value;
            }
        }
        #region Event Handlers

        /// <summary>
        /// Success and failure end the same way: log, then Completed, then close the burner. The
        /// status argument is not read.
        /// </summary>
        void OnBurnFailed( uint status )
        {
            _instance.Logger.Error( ArchiveResource.CD_Archive_Burn_Failed );
            base.Completed();
            this._cdBurner.Close();
        }

        void OnBurnComplete( uint status )
        {
            _instance.Logger.Info( ArchiveResource.CD_Archive_Burn_Success );
            base.Completed();
            this._cdBurner.Close();
        }

        #endregion

        #region Archiving support

        public XPBurnCD Burner
        {
            get
            {
                return _cdBurner;
            }
        }

        public bool AllowStepToFail
        {
            get
            {
                return _allowStepToFail;
            }
            set
            {
                _allowStepToFail = value;
            }
        }

        public override WorkflowTask Clone()
        {
            return new CDArchiveTask( this );
        }

        /// <summary>
        /// AddDirectoryToCD queues the files before RecordDisc starts, so the burn covers the
        /// directory tree as it stands at this call.
        /// </summary>
        public void BurnRecording()
        {
            // Add files to burn list
            AddDirectoryToCD( Instance.Workspace.Recording.Storage.Directory );

            // Burn disc
            _cdBurner.RecordDisc( false, true );
        }

        #endregion

        #region WorkflowTask Overrides

        /// <summary>
        /// Only the base state is written and read; this class adds none of its own fields to the
        /// XML.
        /// </summary>
        public override void Save( XmlWriter writer )
        {
            base.Save( writer );
        }

        public override void Load( XmlNode node )
        {
            base.Load( node );
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Recurses depth first, adding the files of subdirectories before those of the directory
        /// itself. Each file is added with its full path as both arguments.
        /// </summary>
        private void AddDirectoryToCD( string directory )
        {
            // Add any subdirectories, parsing them too.
            string[] subDirs = Directory.GetDirectories( directory );
            foreach ( string subdir in subDirs )
            {
                AddDirectoryToCD( subdir );
            }

            // Add the filenames from the passed in folder
            string[] archiveFiles = Directory.GetFiles( directory );
            foreach ( string archiveFile in archiveFiles )
            {
                _cdBurner.AddFile( archiveFile, archiveFile );
            }
        }

        #endregion

        #region WorkflowTask methods
        /// <summary>
        /// Does no work at start; the burn is begun by BurnRecording.
        /// </summary>
        protected override bool OnStarted()
        {
            return false;
        }

        protected override void OnCompleted()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void OnStopped()
        {
        }

        protected override void OnContinue()
        {

        }


        #endregion


        public override string PluginID
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
