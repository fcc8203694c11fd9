/*
 * A WinForms control that edits one setting: whether the title part shows company information,
 * stored as a bool under ShowCompanyInfo in a PropertyBag. The bag starts out holding true and can
 * be replaced through DataSource. On Load the check box is set from the bag, and Apply writes the
 * check box back into the bag. Toggling the check box only raises DataSourceChanged; the bag
 * changes only when Apply runs.
 */
using System;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using System.Windows.Forms;
using BraneRix.UI;


namespace BraneRix.ReportingSheets
{
	using CommonStrings = BraneRix.CommonStrings.Strings;
	public class ReportTitleEditor : UserControl, ITaskControl, ITaskPaneActions
	{
        private PropertyBag _properties;
        private IWorkspace _workspace;
		private IContainer components = null;
		private CheckBox _showCompanyInfoCheckBox;

		/// <summary>
		/// Internal so that ReportSmallTitleSubReport reads the setting under the same key.
		/// </summary>
		internal static class Schema
		{
			internal const string ShowCompanyInfo = "ShowCompanyInfo";
		}
		
		public ReportTitleEditor()
		{
			InitializeComponent();

			_showCompanyInfoCheckBox.Text = CommonStrings.Report_ShowCompanyInformation;

			_properties = new PropertyBag();
			// The default of true matches the report, which also shows company details when the
			// key is missing.
			_properties[Schema.ShowCompanyInfo] = true;
		}

		#region ITaskControl implementation

		public bool CanClose
		{
			get { return true; }
		}

		public bool HasInfo
		{
			get { return false; }
		}

		public int HelpID
		{
			get { return 0; }
		}

		public bool ShowNumber
		{
			get { return true; }
		}

		public bool CanCollapse
		{
			get { return true; }
		}

		public event EventHandler DataSourceChanged;

		#endregion

		#region ITaskControl Members

		bool ITaskControl.Closing()
		{
			return true;
		}

		void ITaskControl.Apply()
		{
			// Until Apply runs, the bag keeps its earlier value, whatever the check box shows.
			_properties[Schema.ShowCompanyInfo] = _showCompanyInfoCheckBox.Checked;
		}

		#endregion

		#region ITextPart editing properties

		public object DataSource
		{
			get
			{
				return _properties;
			}
			set
			{
				// Values that are not a PropertyBag, null included, are ignored, and the current
				// bag is kept.
				if (value is PropertyBag)
					_properties = value as PropertyBag;
			}
		}

        #endregion

        #region IWorkspace implementation

        /// <summary>
        /// Gets or sets the workspace associated with this task control.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        #endregion

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

		private void PlaceHolderEditor_Load(object sender, EventArgs e)
		{
			// Runs when the control loads, so the bag assigned through DataSource before then is
			// the one shown; a missing or non-bool value shows as checked.
			if (_properties.ValueExists(Schema.ShowCompanyInfo, typeof(bool)))
			{
				_showCompanyInfoCheckBox.Checked = (bool)_properties[Schema.ShowCompanyInfo];
			}
			else
			{
				_showCompanyInfoCheckBox.Checked = true;
			}
		}

		private void _sectionTitleTextBox_TextChanged(object sender, EventArgs e)
		{
			RaiseDataSourceChangedEvent();
		}

		private void _showCompanyInfoCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Tells listeners the setting changed, even though the bag is not updated until Apply.
			RaiseDataSourceChangedEvent();
		}

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportTitleEditor));
			this._showCompanyInfoCheckBox = new CheckBox();
			this.SuspendLayout();
			// 
			// _showCompanyInfoCheckBox
			// 
			resources.ApplyResources(this._showCompanyInfoCheckBox, "_showCompanyInfoCheckBox");
			this._showCompanyInfoCheckBox.Name = "_showCompanyInfoCheckBox";
			this._showCompanyInfoCheckBox.UseVisualStyleBackColor = true;
			this._showCompanyInfoCheckBox.CheckedChanged += new EventHandler(this._showCompanyInfoCheckBox_CheckedChanged);
			// 
			// ReportTitleEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._showCompanyInfoCheckBox);
			this.Name = "ReportTitleEditor";
			this.Load += new EventHandler(this.PlaceHolderEditor_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
