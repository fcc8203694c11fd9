/*
 * Panel that shows and edits the time stamp format of the editor's active column. On load it
 * copies the format's time format into four radio buttons and its custom string into a text box,
 * then marks itself loaded. ApplyChanges later writes the controls back and raises one property
 * change. Every read and write goes through _editor.TimeStampFormat, so the active column must
 * carry a TimeStampFormat, or these calls fail on null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonImages;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// GUI component of the <see cref="SignalGridTimeStampEditor"/>.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class SignalGridTimeStampEditorUI : UserControl
    {
        private SignalGridTimeStampEditor  _editor;
        /// <summary>
        /// Set only after the Load handler has filled the controls, so ApplyChanges never copies
        /// the controls' designer defaults over the real format.
        /// </summary>
        private bool _hasLoaded    = false;
        private System.Windows.Forms.ColorDialog _textColorDialog;
        private System.Windows.Forms.TextBox _customFormatTextBox;
        private System.Windows.Forms.RadioButton _customtimeFormatButton;
        private System.Windows.Forms.RadioButton _longTimeFormatButton;
        private System.Windows.Forms.RadioButton _fullTimeFormatButton;
        private System.Windows.Forms.RadioButton _secondsTimeFormatButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a new <see cref="SignalGridTimeStampEditorUI"/>.
        /// </summary>
        /// <param name="editor">Associated editor.</param>
        public SignalGridTimeStampEditorUI(SignalGridTimeStampEditor editor)
            {
            InitializeComponent() ;
            _editor = editor;
            }

        /// <summary>
        /// Called when this UI is loaded.
        /// </summary>
        /// <param name="sender">Source/sender of the event.</param>
        /// <param name="e">Associated arguments.</param>
        private void SignalGridTimeStampEditorUI_Load(object sender, System.EventArgs e)
        {
            UpdateProperties();
            // Set after UpdateProperties so the panel only counts as loaded once its controls hold
            // the format's values.
            _hasLoaded = true;
        }

        private void UpdateProperties()
        {
            // Each button is checked only when the stored TimeFormat equals its own value, so at
            // most one is checked.
            _customtimeFormatButton.Checked  = (_editor.TimeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.CustomTime);
            _longTimeFormatButton.Checked    = (_editor.TimeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.LongTime) ;
            _customFormatTextBox.Text        = _editor.TimeStampFormat.CustomTimeFormat ;
            _fullTimeFormatButton.Checked    = (_editor.TimeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.FullTime) ;
            _secondsTimeFormatButton.Checked = (_editor.TimeStampFormat.TimeFormat == TimeStampFormat.TimeFormats.Seconds) ;

        }

        private void OnCheckChanged(object sender, EventArgs e)
        {
            // Wired to the CheckedChanged events of the custom and long buttons. Checking any
            // other button unchecks the custom one, which raises its event too, so the text box is
            // disabled whenever custom is not selected.
            _customFormatTextBox.Enabled = _customtimeFormatButton.Checked ;
        }

        /// <summary>
        /// Called when changes to a user control should be applied.
        /// </summary>
        internal void ApplyChanges()
        {
            // Returns before the panel has loaded, leaving the format untouched.
            if (!_hasLoaded)
                return;

            // The custom text is stored whichever button is checked, so a pattern typed earlier
            // survives a switch to another mode.
            _editor.TimeStampFormat.CustomTimeFormat = _customFormatTextBox.Text ;

            // The buttons are tested in a fixed order. For example, if only the seconds button is
            // checked, none of the first three branches match and Seconds is stored.
            if (_longTimeFormatButton.Checked)
            {
                _editor.TimeStampFormat.TimeFormat = TimeStampFormat.TimeFormats.LongTime;
            }
            else if (_fullTimeFormatButton.Checked)
            {
                _editor.TimeStampFormat.TimeFormat = TimeStampFormat.TimeFormats.FullTime;
            }
            else if (_customtimeFormatButton.Checked)
            {
                _editor.TimeStampFormat.TimeFormat = TimeStampFormat.TimeFormats.CustomTime;
            }
            else
            {
                _editor.TimeStampFormat.TimeFormat = TimeStampFormat.TimeFormats.Seconds;
            }
            // Raised once after both fields are written, so listeners see the final pair of
            // values.
            _editor.TimeStampFormat.RaisePropertyChanged();
        }

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGridTimeStampEditorUI));
            this._textColorDialog = new System.Windows.Forms.ColorDialog();
            this._customFormatTextBox = new System.Windows.Forms.TextBox();
            this._customtimeFormatButton = new System.Windows.Forms.RadioButton();
            this._longTimeFormatButton = new System.Windows.Forms.RadioButton();
            this._fullTimeFormatButton = new System.Windows.Forms.RadioButton();
            this._secondsTimeFormatButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _customFormatTextBox
            // 
            resources.ApplyResources(this._customFormatTextBox, "_customFormatTextBox");
            this._customFormatTextBox.Name = "_customFormatTextBox";
            // 
            // _customtimeFormatButton
            // 
            resources.ApplyResources(this._customtimeFormatButton, "_customtimeFormatButton");
            this._customtimeFormatButton.Name = "_customtimeFormatButton";
            this._customtimeFormatButton.TabStop = true;
            this._customtimeFormatButton.UseVisualStyleBackColor = true;
            this._customtimeFormatButton.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _longTimeFormatButton
            // 
            resources.ApplyResources(this._longTimeFormatButton, "_longTimeFormatButton");
            this._longTimeFormatButton.Name = "_longTimeFormatButton";
            this._longTimeFormatButton.TabStop = true;
            this._longTimeFormatButton.UseVisualStyleBackColor = true;
            this._longTimeFormatButton.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _fullTimeFormatButton
            // 
            resources.ApplyResources(this._fullTimeFormatButton, "_fullTimeFormatButton");
            this._fullTimeFormatButton.Name = "_fullTimeFormatButton";
            this._fullTimeFormatButton.TabStop = true;
            this._fullTimeFormatButton.UseVisualStyleBackColor = true;
            // 
            // _secondsTimeFormatButton
            // 
            resources.ApplyResources(this._secondsTimeFormatButton, "_secondsTimeFormatButton");
            this._secondsTimeFormatButton.Name = "_secondsTimeFormatButton";
            this._secondsTimeFormatButton.TabStop = true;
            this._secondsTimeFormatButton.UseVisualStyleBackColor = true;
            // 
            // SignalGridTimeStampEditorUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._secondsTimeFormatButton);
            this.Controls.Add(this._fullTimeFormatButton);
            this.Controls.Add(this._customFormatTextBox);
            this.Controls.Add(this._customtimeFormatButton);
            this.Controls.Add(this._longTimeFormatButton);
            this.Name = "SignalGridTimeStampEditorUI";
            this.Load += new System.EventHandler(this.SignalGridTimeStampEditorUI_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
}
}
