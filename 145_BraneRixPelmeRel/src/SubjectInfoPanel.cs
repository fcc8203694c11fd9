/*
 * Shows a recording subject's ID, name, gender, age and BMI in a two-column table of caption and
 * value labels. Setting Workspace unhooks the old workspace, fills the values if the new one is
 * already loaded, and listens for its loading and subject-info changes so UpdateFields refreshes
 * the values. DrawTo paints the panel and every label's text onto a given Graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

// Do not remove this name space for resource manager to work
namespace BraneRix.PelmeRel
{
    public partial class SubjectInfoPanel : UserControl
    {
        const string LabelSeparator = ":";

        #region Constructor(s)

        public SubjectInfoPanel()
        {
            InitializeComponent();
            this.infoPanel1.Title = Lorvitor.CommonStrings.Strings.PatientInformationLabel;

            _idLabel.AutoEllipsis = true;

            // Only direct children are set here, so nested labels get this font only by inheriting
            // it from their parent.
            foreach (Control ctl in this.Controls)
                ctl.Font = Lorvitor.CommonStyles.Fonts.Tahoma.Regular.Px12;

            _idLabel.Text = Lorvitor.CommonStrings.Strings.ID + LabelSeparator;
            _fullNameLabel.Text = Lorvitor.CommonStrings.Strings.Name + LabelSeparator;
            _genderLabel.Text = Lorvitor.CommonStrings.Strings.Gender + LabelSeparator;
            _ageLabel.Text = Lorvitor.CommonStrings.Strings.Age + LabelSeparator;
            _bmiLabel.Text = Lorvitor.CommonStrings.Strings.BMI + LabelSeparator;

            _idLabel.ForeColor = Lorvitor.CommonStyles.Colors.Black.SixtyPercent;
            _fullNameLabel.ForeColor = Lorvitor.CommonStyles.Colors.Black.SixtyPercent;
            _genderLabel.ForeColor = Lorvitor.CommonStyles.Colors.Black.SixtyPercent;
            _ageLabel.ForeColor = Lorvitor.CommonStyles.Colors.Black.SixtyPercent;
            _bmiLabel.ForeColor = Lorvitor.CommonStyles.Colors.Black.SixtyPercent;

            _genderLabel.Font = Lorvitor.CommonStyles.Fonts.Tahoma.Regular.Px12;
        }

        #region Properties

        IWorkspace _workspace;
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                // Detach from the previous workspace first so its events no longer refresh this
                // panel.
                if (_workspace != null)
                {
                    _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
                    // Null-conditional because the old workspace may never have loaded a
                    // recording.
                    if (_workspace.Recording?.Info?.SubjectInfo != null)
                    {
                        _workspace.Recording.Info.SubjectInfo.PropertyChanged -= OnUserInfoChanged;
                    }
                }
                _workspace = value;

                if (_workspace != null)
                {
                    // If already loaded, fill now; LoadingFinished is hooked either way so a later
                    // load also fills and subscribes.
                    if (_workspace.IsLoaded)
                    {
                        UpdateFields();
                        _workspace.Recording.Info.SubjectInfo.PropertyChanged += OnUserInfoChanged;
                    }
                    _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
                }
            }
        }

        #endregion

        #endregion

        #region Methods

        public void DrawTo(Graphics canvas)
        {
            this.infoPanel1.DrawTo(canvas);
            DrawLabels(this, canvas);
        }

        private void DrawLabels(Control c, Graphics canvas)
        {
            // Plain labels are painted as text; link labels are skipped and any other control is
            // searched recursively.
            if(c is Label && !(c is LinkLabel))
            {
                Label l = (Label)c;
                Rectangle r = l.Bounds;
                // Going through screen coordinates places nested labels relative to this control,
                // whatever their depth.
                Point pt = l.PointToScreen(Point.Empty);
                r.Location = this.PointToClient(pt);
                canvas.DrawString(l.Text, l.Font, Brushes.Black, r, StringFormat.GenericTypographic);
            }
            else
            {
                foreach(Control c1 in c.Controls)
                {
                    DrawLabels(c1, canvas);
                }
            }
        }
        void OnUserInfoChanged(object sender, EventArgs e)
        {
            UpdateFields();
        }

        void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            // register user info changed handler
            _workspace.Recording.Info.SubjectInfo.PropertyChanged += OnUserInfoChanged;
            UpdateFields();
        }

        void UpdateFields()
        {
            // Assumes a loaded recording, as both callers ensure.
            IRecordingInfo i = _workspace.Recording.Info;

            _idLabelValue.Text = i.SubjectInfo.ID;
            _fullNameValueLabel.Text = i.SubjectInfo.FullName;
            _genderValueLabel.Text = Lorvitor.ComponentModel.Utilities.GenderToString(i.SubjectInfo.Gender);
            // Prefers the age at recording time and falls back to SubjectAge; if both are null,
            // the label is blank.
            int? age = (int?)i.SubjectInfo.AgeAtTimeOfRecording ?? i.SubjectAge;
            this._ageValueLabel.Text = age.HasValue ? age.ToString() : string.Empty;

            double bmi = i.SubjectInfo.BMI;
            // A NaN BMI shows as blank rather than "NaN".
            _bmiValueLabel.Text = !double.IsNaN(bmi) ? bmi.ToString() : string.Empty;
        }
        #endregion

    }
}
