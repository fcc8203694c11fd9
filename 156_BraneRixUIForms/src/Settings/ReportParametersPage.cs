/*
 * Settings page that hosts the report parameters control. The application is handed to that
 * control only when the page initializes its settings. Apply does nothing at the page level.
 */
namespace BraneRix.UI.Forms.Settings
{
    using Lorvitor.ApplicationModel;
    using BraneRix.UI.Forms.Controls;
    using Lorvitor.CommonStrings;
    using System.Drawing;
    using Lorvitor.CommonImages;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class ReportParametersPage : SettingsPage
    {
        readonly IApplication _application;
        System.ComponentModel.IContainer components;
        ErrorProvider _errorProvider;
        ParametersManagementControl _parametersManagementControl1;

        public ReportParametersPage(IApplication application)
        {
            _application = application;
            InitializeComponent();
        }

        public override Image Image => Images.Options_1_32;

        public override string Heading => Strings.ReportParameters;

        private void InitializeData()
        {
            // This is the only place where the control receives the application.
            _parametersManagementControl1.Initialize(_application);
        }

        public override Task OnApply()
        {
            // Returns a task that is already complete and saves nothing at the page level.
            return Task.CompletedTask;
        }

        /// <summary>
        /// This method initializes the settings for this page.
        /// </summary>
        protected override Task InitializeSettings()
        {
            InitializeData();
            return Task.CompletedTask;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportParametersPage));
            _errorProvider = new ErrorProvider(components);
            _parametersManagementControl1 = new ParametersManagementControl();
            ((System.ComponentModel.ISupportInitialize)_errorProvider).BeginInit();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            _errorProvider.ContainerControl = this;
            // 
            // _parametersManagementControl1
            // 
            resources.ApplyResources(_parametersManagementControl1, "_parametersManagementControl1");
            _parametersManagementControl1.BackColor = Color.White;
            _parametersManagementControl1.Name = "_parametersManagementControl1";
            // 
            // ReportParametersPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_parametersManagementControl1);
            this.Name = "ReportParametersPage";
            ((System.ComponentModel.ISupportInitialize)_errorProvider).EndInit();
            this.ResumeLayout(false);
        }
    }
}
