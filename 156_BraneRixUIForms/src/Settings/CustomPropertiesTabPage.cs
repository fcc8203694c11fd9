/*
 * A settings tab page tied to one tab group name, which serves as both its heading and its only
 * match in MatchesTabGroup. The constructor stores the workspace and group name and builds the
 * designer layout. It then hands the workspace and its subject's GUID to AddCustomProperties, so
 * InitializeComponent has to run before that call.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using System.Drawing;

namespace BraneRix.UI.Forms.Settings
{
	[DesignTimeVisible(false)]
	public class CustomPropertiesTabPage : SettingsPage
	{
        #region Private Class Members

        private string _tabGroupName = string.Empty;
		private IWorkspace _workspace = null;
        private System.ComponentModel.IContainer components;

        #endregion


        public CustomPropertiesTabPage(IWorkspace workspace, string tabGroupName)
		{
            _tabGroupName   = tabGroupName;
			_workspace      = workspace;

			InitializeComponent();

            // This reads workspace.SubjectInfo, so a null workspace or null SubjectInfo throws
            // here, during construction.
            AddCustomProperties(_workspace, _workspace.SubjectInfo.SubjectGuid);
		}

        public override bool MatchesTabGroup(string tabGroup)
        {
            // This is ordinal, case-sensitive string equality, so "Notes" does not match "notes".
            return tabGroup == _tabGroupName;
        }

		public override string Heading
        {
            get { return _tabGroupName; }
        }

        public override Image Image
        {
            get { return Images.User_Bookmarks; }
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomPropertiesTabPage));
			this.SuspendLayout();
			// 
			// CustomPropertiesTabPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "CustomPropertiesTabPage";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        #endregion
    }
}
