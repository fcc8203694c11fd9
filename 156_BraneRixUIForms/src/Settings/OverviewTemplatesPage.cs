/*
 * A settings page that lists the application's sheet templates so the user can review them and
 * delete some. InitializeSettings fills the list from the workspace, and DeletedTemplates passes
 * on whatever the user removed. OnApply does no work itself, so deletions count only where
 * DeletedTemplates is read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
#pragma warning disable 1591
    public class OverviewTemplatesPage : SettingsPage
    {
        private Lorvitor.ApplicationModel.IWorkspace _workspace;
        private SheetTemplatesListBox _templateListBox;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The workspace may be null; the list then stays empty, because InitializeSettings skips
        /// loading.
        /// </summary>
        public OverviewTemplatesPage(Lorvitor.ApplicationModel.IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
        }

        public override string Heading
        {
            get { return CommonStrings.Strings.Overview; }
        }

        public override Image Image
        {
            get { return BraneRix.UI.Forms.Properties.Resources.Gantt_Chart_32_n_p; }
        }

        /// <summary>
        /// Empty on purpose in effect: this page's results are read from DeletedTemplates rather
        /// than applied here.
        /// </summary>
        public override async System.Threading.Tasks.Task OnApply()
        {
        }

        /// <summary>
        /// This passes through the list box's own record of templates the user deleted since it was
        /// filled.
        /// </summary>
        public Lorvitor.ApplicationModel.ISheetTemplate[] DeletedTemplates
        {
            get { return _templateListBox.DeletedTemplates; }
        }


        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            // The list is filled from the application's current templates each time the settings
            // are loaded.
            if (_workspace != null)
                _templateListBox.SetTemplates(_workspace.Application.Templates.SheetTemplates, true, false, null);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverviewTemplatesPage));
            this._templateListBox = new SheetTemplatesListBox();
            this.SuspendLayout();
            // 
            // _templateListBox
            // 
            resources.ApplyResources(this._templateListBox, "_templateListBox");
            this._templateListBox.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            this._templateListBox.Name = "_templateListBox";
            // 
            // OverviewTemplatesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._templateListBox);
            this.Name = "OverviewTemplatesPage";
            this.ResumeLayout(false);

        }

        #endregion
    }
#pragma warning restore 1591
}
