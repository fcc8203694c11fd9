/*
 * Second wizard page: a radio choice of marker processing mode plus a trim flag, both copied into
 * the shared BoutFormat when OnApply runs; the page always reports itself valid.
 */
using System;
using System.Windows.Forms;

using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.DataSpreadSheet
{
    public partial class BoutValuesWizardPage : WizardPage
    {
        readonly IWorkspace _workspace;
        /// <summary>
        /// Same BoutFormat instance the types page fills.
        /// </summary>
        readonly BoutFormat _boutFormat;

        public BoutValuesWizardPage(IWorkspace workspace, BoutFormat boutFormat)
        {
            InitializeComponent();

            _workspace = workspace;
            _boutFormat = boutFormat;

            Title = Resources.Strings.BoutValuesWizardPageTitle;
            Description = Resources.Strings.BoutValuesWizardPageDescription;

            // Trim starts checked, set after InitializeComponent so it overrides the designer's
            // unchecked default.
            _trimCheckBox.Checked = true;
        }

        #region WizardPage Members

        public override void OnApply()
        {
            // Count starts checked in the designer, so one branch normally matches; if none did,
            // Processing would keep its previous value.
            if (_markerCountButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.Count;
            }
            else if (_markerIndexButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.Index;
            }
            else if (_markerDurationButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.Duration;
            }
            else if (_averageDurationButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.AverageDuration;
            }
            else if (_minimumDurationButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.MinimumDuration;
            }
            else if (_maximumDurationButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.MaximumDuration;
            }
            else if (_sdDurationButton.Checked)
            {
                _boutFormat.Processing = MarkerProcessingMode.SDDuration;
            }
            // Trim is written whichever mode is chosen.
            _boutFormat.Trim = _trimCheckBox.Checked;

        }

        public override void OnSetActive()
        {

        }

        public override void OnKillActive()
        {
           
        }

        /// <summary>
        /// Always true, since a processing mode is preselected and trim is optional.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        #endregion

    }
}
