using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.UI.BatchProcessing
{
	/// <summary>
	/// Summary description for BatchRunnerSheet.
    /// </summary>
    [LicenseProvider(typeof(BasicLicenseProvider))]
	public class BatchRunnerSheet : AppSheet, IDisposable
    {
        private WorkflowRunnerControl _userControl;
        private License _license;
		#region Constructors

		/// <summary>
        /// Default constructor invokes license provider.
		/// </summary>
		private BatchRunnerSheet()
		{
			// Both constructors validate the license, so an instance is never created without one;
			// LicenseManager.Validate throws LicenseException when validation fails.
			this._license = 
				LicenseManager.Validate(typeof(BatchRunnerSheet), this);
		}
		/// <summary>
        /// Constructor for BatchRunnerSheet.
		/// </summary>
		/// <param name="workspace"></param>
		/// <param name="name"></param>
        public BatchRunnerSheet(IWorkspace workspace, string name)
			: base(workspace, (name == string.Empty) ? Properties.Resources.BatchRunner : name)
		{
			this._license = 
				LicenseManager.Validate(typeof(BatchRunnerSheet), this);
			this.SheetTabColor = Color.LightGray;
			
		}

		#endregion

        #region Overridden methods

        /// <summary>
        /// No sheet model is provided.
        /// </summary>
        public override SheetModel GetModel()
        {
            return null;
        }

        /// <summary>
        /// Detach the user control from this sheet on closing.
        /// </summary>
        public override void Closing()
        {
            // Assumes CreateUI has already run. Clearing Sheet detaches the control from this
            // sheet before the base class closes it.
            _userControl.Sheet = null;

            base.Closing();
        }

        /// <summary>
        /// Creates and returns the sheet UI.
        /// </summary>
        /// <returns>WorkflowRunnerControl.</returns>
        public override Control CreateUI()
        {    
            // A new control is created on each call, and it becomes the sheet's Control.
            _userControl = new WorkflowRunnerControl();
            _userControl.Sheet = this;
            Control = _userControl;
            
            return _userControl;
        }

        /// <summary>
        /// Always reports the sheet as loaded.
        /// </summary>
        public override bool IsLoaded
        {
            get
            {
               return true;
            }
        }

        public override int GroupCategory { get { return new BatchSheetPlugin().GroupCategory; } }

        /// <summary>
        /// When cloning this sheet, return an instance of the corresponding plugin.
        /// </summary>
        public override ISheetPlugin Plugin
        {
            // A new plugin instance is returned on every read; nothing is cached.
            get { return new BatchSheetPlugin(); }
        }
        /// <summary>
        /// Gets base directory for Workflow output.
        /// </summary>
        public string OutputDir
        {
            // Yields "<MyDocuments>\My Workflow Runs". The folder is not created here, and the
            // folder name is a literal rather than the localized MyWorkflowRuns string.
            get { return System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "My Workflow Runs"); }
        }

        #endregion

        /// <summary>
        /// Releases the license obtained in the constructor.
        /// </summary>
        public void Dispose()
        {
            if (_license != null)
            {
                _license.Dispose();
            }
        }
    }
}
