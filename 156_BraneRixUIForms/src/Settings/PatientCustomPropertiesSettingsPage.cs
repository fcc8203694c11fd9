/*
 * Settings page whose only content is a custom patient properties control that fills the page.
 * InitializeSettings loads the control from the workspace recording indexer's custom fields and
 * the settings manager passed to the constructor. OnApply runs the base apply first and then has
 * the control apply its edits. The page answers false to every tab-group match.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Dialogs;

using Strings = Lorvitor.CommonStrings.Strings;
namespace BraneRix.UI.Forms.Settings
{
    [DesignTimeVisible(false)]
    public class PatientCustomPropertiesSettingsPage : SettingsPage
    {
        #region Private Members
        private IWorkspace _workspace;
        private SettingsProperties _applicationSettingsManager;
        private System.ComponentModel.IContainer components;
        private CustomPatientPropertiesControl _customProperties;
        #endregion Private Members

        #region Constructor
        public PatientCustomPropertiesSettingsPage(IWorkspace workspace, SettingsProperties applicationSettingsManager)
        {
            _workspace = workspace;
            _applicationSettingsManager = applicationSettingsManager;
            this.InitializeComponent();
        }
        #endregion Constructor

        #region Overrides
        /// <summary>
        /// Returns false for any tab group name passed in.
        /// </summary>
        public override bool MatchesTabGroup(string tabGroup)
        {
            return false;
        }

        public override string Heading
        {
            get { return Strings.CustomFields; }
        }

        public override Task OnApply()
        {
            base.OnApply();
            // The task returned by base.OnApply is not awaited, so the control applies its changes
            // straight after the base call starts.
            _customProperties.ApplyChanges();
            return Task.CompletedTask;
        }

        public override Image Image
        {
            get
            {
                return Images.FormEdit;
            }
        }
        #endregion Overrides

        #region Protected Overrides
        protected override Task InitializeSettings()
        {
            // The second argument is null. The workspace must already expose its application and
            // recording indexer, or this line throws.
            _customProperties.PopulateProperties(_workspace.Application.RecordingIndexer.CustomFields, null, _applicationSettingsManager);
            return Task.CompletedTask;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Protected Overrides

        #region Private Methods
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PatientCustomPropertiesSettingsPage));
            this._customProperties = new CustomPatientPropertiesControl();
            this.SuspendLayout();
            // 
            // _customProperties
            // 
            resources.ApplyResources(this._customProperties, "_customProperties");
            this._customProperties.Name = "_customProperties";
            // 
            // PatientCustomPropertiesSettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._customProperties);
            this.Name = "PatientCustomPropertiesSettingsPage";
            this.ResumeLayout(false);
        }
        #endregion Private Methods
    }
}
