/*
 * Edits a LargeAnimalSleepDetectorSettings object through four numeric boxes and three check
 * boxes. Assigning DataSource copies the settings into the controls via FromSettings, and reading
 * DataSource first runs Apply, which copies the controls back, so the caller sees the current
 * edits. Three of the numeric values are shown at 1000 times their stored value and divided by
 * 1000 on the way back. Each text or check change, each passing validation and an OK from the
 * advanced dialog raises DataSourceChanged so the host can react.
 */
using System;
using System.Windows.Forms;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;

using Lorvitor.ComponentModel.UI;

namespace BraneRix.LargeAnimals.Analysis
  {
  public class LargeAnimalSleepDetectorPropertyPage: UserControl, ITaskControl, ITaskPaneActions
    {
    /// <summary>
    /// Object being edited; null when nothing, or something of another type, was assigned to
    /// DataSource, and then FromSettings and Apply do nothing.
    /// </summary>
    LargeAnimalSleepDetectorSettings settings;
    IWorkspace workspace;

    /// <summary>
    /// Shows range and parse messages beside the numeric boxes; it is created inside the components
    /// container, so Dispose releases it.
    /// </summary>
    private System.Windows.Forms.ErrorProvider errorProvider;
    private UI.Forms.Controls.NumericTextBox m_MinRelativeSlope;
    private UI.Forms.Controls.NumericTextBox m_MinExclusivePeakToPeakAmplitude;
    private UI.Forms.Controls.NumericTextBox m_MinSlope;
    private UI.Forms.Controls.NumericTextBox m_MinAmplitude;
    private System.Windows.Forms.Label lb_MinExclusivePeakLabel;
    private System.Windows.Forms.Label lb_MinSlopeLabel;
    private System.Windows.Forms.Label lb_MinRelativeSlopeLabel;
    private System.Windows.Forms.Label lb_MinAmplitudeLabel;
    private System.Windows.Forms.CheckBox m_AnalyzeSWS2;
    private System.Windows.Forms.CheckBox m_AnalyzeREM;
    private System.Windows.Forms.Label lb_MinRelativeSlope;
    private System.Windows.Forms.Label lb_MinSlope;
    private System.Windows.Forms.Label lb_Amplitude;
    private System.Windows.Forms.CheckBox m_UseStage1MethodCb;
    private System.Windows.Forms.Button m_AdvancedBtn;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public LargeAnimalSleepDetectorPropertyPage()
      {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      }

    #region Data Access

    /// <summary>
    /// BaseDuration is shown as is, while LowFrequency, HighFrequency and MidFrequency are
    /// multiplied by 1000, so the default LowFrequency of 0.0002 appears as 0.2. Setting Text and
    /// Checked here fires TextChanged and CheckedChanged, so loading also raises DataSourceChanged.
    /// </summary>
    void FromSettings()
      {
      if ( settings != null )
        {
        this.m_MinAmplitude.Text = settings.BaseDuration.ToString();
        this.m_MinSlope.Text = (settings.LowFrequency * 1000).ToString();
        this.m_MinRelativeSlope.Text = (settings.HighFrequency * 1000).ToString();
        this.m_MinExclusivePeakToPeakAmplitude.Text = (settings.MidFrequency * 1000).ToString();
        this.m_AnalyzeREM.Checked = settings.UseFirstFlag;
        this.m_AnalyzeSWS2.Checked = settings.UseSecondFlag;
        this.m_UseStage1MethodCb.Checked = settings.UseThirdFlag;
        }
      }

    #endregion Data Access

    #region ITaskControl Members
    public event EventHandler DataSourceChanged;

    /// <summary>
    /// Always lets the page close.
    /// </summary>
    public bool Closing()
      {
      return true;
      }

    /// <summary>
    /// Reverses FromSettings: each box is parsed with the invariant culture, and the three scaled
    /// values are divided by 1000, so typing 0.5 in m_MinSlope stores 0.0005. A box whose text does
    /// not parse leaves its setting unchanged instead of failing, while the check boxes are copied
    /// every time.
    /// </summary>
    public void Apply()
      {
      double value;

      if ( settings != null )
        {
        if ( Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant( this.m_MinAmplitude.Text, out value ) )
          settings.BaseDuration = value;
        if ( Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant( this.m_MinSlope.Text, out value ) )
          settings.LowFrequency = value / 1000.0;
        if ( Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant( this.m_MinRelativeSlope.Text, out value ) )
          settings.HighFrequency = value / 1000.0;
        if ( Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant( this.m_MinExclusivePeakToPeakAmplitude.Text, out value ) )
          settings.MidFrequency = value / 1000.0;

        settings.UseFirstFlag = this.m_AnalyzeREM.Checked;
        settings.UseSecondFlag = this.m_AnalyzeSWS2.Checked;

        settings.UseThirdFlag = this.m_UseStage1MethodCb.Checked;
        }
      }

    public object DataSource
      {
      get 
        {
        // Flush the controls into settings first so the returned object includes edits not yet
        // applied.
        Apply();
        return settings;
        }
      set 
        {
        // Assigning the same object again skips reloading, so text typed into the controls is not
        // overwritten.
        if ( settings != value )
          {
          // A value that is not a LargeAnimalSleepDetectorSettings becomes null here.
          settings = value as LargeAnimalSleepDetectorSettings;
          FromSettings();
          }
        }
      }

    public IWorkspace Workspace
      {
      get { return workspace; }
      set { workspace = value; }
      }

    #endregion ITaskControl Members

    #region ITaskPaneActions Members
    /// <summary>
    /// Raises DataSourceChanged with this page as sender, only when someone is subscribed.
    /// </summary>
    public void RaiseDataSourceChangedEvent()
      {
      if (DataSourceChanged != null)
        DataSourceChanged(this, EventArgs.Empty);
      }
    #endregion ITaskPaneActions Members

    #region ITaskPaneActions Members

    public bool CanClose
      {
      get { return true; }
      }

    public bool ShowNumber { get { return true; } }

    public bool CanCollapse { get { return true; } }

    public bool HasInfo
      {
      get { return false; }
      }
    public int HelpID
      {
      get { return 1706; }
      }

    #endregion

    #region Events
    /// <summary>
    /// Shared TextChanged handler of all four numeric boxes, so every keystroke counts as a change.
    /// </summary>
    private void OnEdit( object sender, EventArgs e )
      {
      RaiseDataSourceChangedEvent();
      }

    /// <summary>
    /// Setting Cancel to true keeps focus in the box until its text passes Validate.
    /// </summary>
    private void OnMinSleepWakeEditValidating( object sender, System.ComponentModel.CancelEventArgs e )
      {
      e.Cancel = Validate( m_MinAmplitude, 0, 100000 );
      }

    /// <summary>
    /// Returns true when the text is bad, which is the value CancelEventArgs.Cancel needs. Bounds
    /// are inclusive and apply to the displayed number, so for the scaled boxes a displayed 100000
    /// equals 100 stored. On success it clears the errors on every control of the page, not just
    /// this one, and raises DataSourceChanged.
    /// </summary>
    private bool Validate( UI.Forms.Controls.NumericTextBox edit, double minValue, double maxValue )
      {
      double value;
      if ( Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant( edit.Text, out value ) )
        {
        if ( value >= minValue && value <= maxValue )
          {
          errorProvider.Clear();
          RaiseDataSourceChangedEvent();
          return false;
          }
        else
          {
          errorProvider.SetError( edit, String.Format( "The value must be between {0} and {1}.", minValue, maxValue ) );
          return true;
          }
        }
      else
        {
        errorProvider.SetError( edit, "The value is invalid." );
        return true;
        }
      }

    private void OnMinSlopeEditValidating( object sender, System.ComponentModel.CancelEventArgs e )
      {
      e.Cancel = Validate( m_MinSlope, 0, 100000 );
      }

    private void OnMinExclusivePeakToPeakAmplitudeEditValidating( object sender, System.ComponentModel.CancelEventArgs e )
      {
      e.Cancel = Validate( m_MinExclusivePeakToPeakAmplitude, 0, 100000 );
      }

    private void OnMinRelativeSlopeValidating( object sender, System.ComponentModel.CancelEventArgs e )
      {
      e.Cancel = Validate( m_MinRelativeSlope, 0, 100000 );
      }

    #endregion


    private void OnSettingsLoad( object sender, EventArgs e )
      {
      }

    /// <summary>
    /// Opens the advanced dialog on the same settings object; only an OK result raises
    /// DataSourceChanged, and the using block disposes the dialog once it closes.
    /// </summary>
    private void OnAdvancedSettings( object sender, EventArgs e )
      {
      using ( AdvancedSettingsDialog dialog = new AdvancedSettingsDialog( settings ) )
        {
        if ( dialog.ShowDialog( this ) == DialogResult.OK )
          {
          RaiseDataSourceChangedEvent();
          }
        }
      }

    /// <summary>
    /// Shared CheckedChanged handler of all three check boxes.
    /// </summary>
    private void m_AnalyzeWake_CheckedChanged(object sender, EventArgs e)
    {
      RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// Disposes the designer container, which owns errorProvider, before the base control.
    /// </summary>
    protected override void Dispose( bool disposing )
      {
      if ( disposing )
        {
        if ( components != null )
          {
          components.Dispose();
          }
        }
      base.Dispose( disposing );
      }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      this.errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
      this.lb_MinAmplitudeLabel = new System.Windows.Forms.Label();
      this.lb_MinRelativeSlopeLabel = new System.Windows.Forms.Label();
      this.lb_MinSlopeLabel = new System.Windows.Forms.Label();
      this.lb_MinExclusivePeakLabel = new System.Windows.Forms.Label();
      this.m_MinAmplitude = new UI.Forms.Controls.NumericTextBox();
      this.m_MinSlope = new UI.Forms.Controls.NumericTextBox();
      this.m_MinExclusivePeakToPeakAmplitude = new UI.Forms.Controls.NumericTextBox();
      this.m_MinRelativeSlope = new UI.Forms.Controls.NumericTextBox();
      this.m_AnalyzeREM = new System.Windows.Forms.CheckBox();
      this.m_AnalyzeSWS2 = new System.Windows.Forms.CheckBox();
      this.lb_Amplitude = new System.Windows.Forms.Label();
      this.lb_MinSlope = new System.Windows.Forms.Label();
      this.lb_MinRelativeSlope = new System.Windows.Forms.Label();
      this.m_UseStage1MethodCb = new System.Windows.Forms.CheckBox();
      this.m_AdvancedBtn = new System.Windows.Forms.Button();
      ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).BeginInit();
      this.SuspendLayout();
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // lb_MinAmplitudeLabel
      // 
      this.lb_MinAmplitudeLabel.Location = new System.Drawing.Point( 3, 11 );
      this.lb_MinAmplitudeLabel.Name = "lb_MinAmplitudeLabel";
      this.lb_MinAmplitudeLabel.Size = new System.Drawing.Size( 132, 24 );
      this.lb_MinAmplitudeLabel.TabIndex = 0;
      this.lb_MinAmplitudeLabel.Text = "Minimum Amplitude:";
      this.lb_MinAmplitudeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lb_MinRelativeSlopeLabel
      // 
      this.lb_MinRelativeSlopeLabel.Location = new System.Drawing.Point( 3, 35 );
      this.lb_MinRelativeSlopeLabel.Name = "lb_MinRelativeSlopeLabel";
      this.lb_MinRelativeSlopeLabel.Size = new System.Drawing.Size( 132, 24 );
      this.lb_MinRelativeSlopeLabel.TabIndex = 2;
      this.lb_MinRelativeSlopeLabel.Text = "Minimum Relative Slope:";
      this.lb_MinRelativeSlopeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lb_MinSlopeLabel
      // 
      this.lb_MinSlopeLabel.Location = new System.Drawing.Point( 3, 59 );
      this.lb_MinSlopeLabel.Name = "lb_MinSlopeLabel";
      this.lb_MinSlopeLabel.Size = new System.Drawing.Size( 132, 24 );
      this.lb_MinSlopeLabel.TabIndex = 5;
      this.lb_MinSlopeLabel.Text = "Minimum Slope:";
      this.lb_MinSlopeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lb_MinExclusivePeakLabel
      // 
      this.lb_MinExclusivePeakLabel.Location = new System.Drawing.Point( 3, 83 );
      this.lb_MinExclusivePeakLabel.Name = "lb_MinExclusivePeakLabel";
      this.lb_MinExclusivePeakLabel.Size = new System.Drawing.Size( 132, 24 );
      this.lb_MinExclusivePeakLabel.TabIndex = 8;
      this.lb_MinExclusivePeakLabel.Text = "Artifact Amplitude:";
      this.lb_MinExclusivePeakLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // m_MinAmplitude
      // 
      this.m_MinAmplitude.Location = new System.Drawing.Point( 141, 8 );
      this.m_MinAmplitude.Name = "m_MinAmplitude";
      this.m_MinAmplitude.Size = new System.Drawing.Size( 59, 20 );
      this.m_MinAmplitude.TabIndex = 1;
      this.m_MinAmplitude.TextChanged += new System.EventHandler( this.OnEdit );
      this.m_MinAmplitude.Validating += new System.ComponentModel.CancelEventHandler( this.OnMinSleepWakeEditValidating );
      // 
      // m_MinSlope
      // 
      this.m_MinSlope.Location = new System.Drawing.Point( 141, 32 );
      this.m_MinSlope.Name = "m_MinSlope";
      this.m_MinSlope.Size = new System.Drawing.Size( 59, 20 );
      this.m_MinSlope.TabIndex = 3;
      this.m_MinSlope.TextChanged += new System.EventHandler( this.OnEdit );
      this.m_MinSlope.Validating += new System.ComponentModel.CancelEventHandler( this.OnMinSlopeEditValidating );
      // 
      // m_MinExclusivePeakToPeakAmplitude
      // 
      this.m_MinExclusivePeakToPeakAmplitude.Location = new System.Drawing.Point( 141, 56 );
      this.m_MinExclusivePeakToPeakAmplitude.Name = "m_MinExclusivePeakToPeakAmplitude";
      this.m_MinExclusivePeakToPeakAmplitude.Size = new System.Drawing.Size( 59, 20 );
      this.m_MinExclusivePeakToPeakAmplitude.TabIndex = 6;
      this.m_MinExclusivePeakToPeakAmplitude.TextChanged += new System.EventHandler( this.OnEdit );
      this.m_MinExclusivePeakToPeakAmplitude.Validating += new System.ComponentModel.CancelEventHandler( this.OnMinExclusivePeakToPeakAmplitudeEditValidating );
      // 
      // m_MinRelativeSlope
      // 
      this.m_MinRelativeSlope.Location = new System.Drawing.Point( 141, 80 );
      this.m_MinRelativeSlope.Name = "m_MinRelativeSlope";
      this.m_MinRelativeSlope.Size = new System.Drawing.Size( 59, 20 );
      this.m_MinRelativeSlope.TabIndex = 9;
      this.m_MinRelativeSlope.TextChanged += new System.EventHandler( this.OnEdit );
      this.m_MinRelativeSlope.Validating += new System.ComponentModel.CancelEventHandler( this.OnMinRelativeSlopeValidating );
      // 
      // m_AnalyzeREM
      // 
      this.m_AnalyzeREM.AutoSize = true;
      this.m_AnalyzeREM.Location = new System.Drawing.Point( 262, 10 );
      this.m_AnalyzeREM.Name = "m_AnalyzeREM";
      this.m_AnalyzeREM.Size = new System.Drawing.Size( 174, 17 );
      this.m_AnalyzeREM.TabIndex = 11;
      this.m_AnalyzeREM.Text = "Annotate REM";
      this.m_AnalyzeREM.UseVisualStyleBackColor = true;
      this.m_AnalyzeREM.CheckedChanged += new System.EventHandler( this.m_AnalyzeWake_CheckedChanged );
      // 
      // m_AnalyzeSWS2
      // 
      this.m_AnalyzeSWS2.AutoSize = true;
      this.m_AnalyzeSWS2.Location = new System.Drawing.Point( 262, 34 );
      this.m_AnalyzeSWS2.Name = "m_AnalyzeSWS2";
      this.m_AnalyzeSWS2.Size = new System.Drawing.Size( 165, 17 );
      this.m_AnalyzeSWS2.TabIndex = 12;
      this.m_AnalyzeSWS2.Text = "Annotate N2";
      this.m_AnalyzeSWS2.UseVisualStyleBackColor = true;
      this.m_AnalyzeSWS2.CheckedChanged += new System.EventHandler( this.m_AnalyzeWake_CheckedChanged );
      // 
      // lb_Amplitude
      // 
      this.lb_Amplitude.AutoSize = true;
      this.lb_Amplitude.Location = new System.Drawing.Point( 206, 35 );
      this.lb_Amplitude.Name = "lb_Amplitude";
      this.lb_Amplitude.Size = new System.Drawing.Size( 22, 13 );
      this.lb_Amplitude.TabIndex = 4;
      this.lb_Amplitude.Text = "µV";
      // 
      // lb_MinSlope
      // 
      this.lb_MinSlope.AutoSize = true;
      this.lb_MinSlope.Location = new System.Drawing.Point( 206, 59 );
      this.lb_MinSlope.Name = "lb_MinSlope";
      this.lb_MinSlope.Size = new System.Drawing.Size( 22, 13 );
      this.lb_MinSlope.TabIndex = 7;
      this.lb_MinSlope.Text = "µV";
      // 
      // lb_MinRelativeSlope
      // 
      this.lb_MinRelativeSlope.AutoSize = true;
      this.lb_MinRelativeSlope.Location = new System.Drawing.Point( 206, 83 );
      this.lb_MinRelativeSlope.Name = "lb_MinRelativeSlope";
      this.lb_MinRelativeSlope.Size = new System.Drawing.Size( 22, 13 );
      this.lb_MinRelativeSlope.TabIndex = 10;
      this.lb_MinRelativeSlope.Text = "µV";
      // 
      // m_UseStage1MethodCb
      // 
      this.m_UseStage1MethodCb.AutoSize = true;
      this.m_UseStage1MethodCb.Location = new System.Drawing.Point( 262, 58 );
      this.m_UseStage1MethodCb.Name = "m_UseStage1MethodCb";
      this.m_UseStage1MethodCb.Size = new System.Drawing.Size( 158, 17 );
      this.m_UseStage1MethodCb.TabIndex = 19;
      this.m_UseStage1MethodCb.Text = "Use Stage 1 SWS";
      this.m_UseStage1MethodCb.UseVisualStyleBackColor = true;
      this.m_UseStage1MethodCb.CheckedChanged += new System.EventHandler( this.m_AnalyzeWake_CheckedChanged );
      // 
      // m_AdvancedBtn
      // 
      this.m_AdvancedBtn.Location = new System.Drawing.Point( 18, 123 );
      this.m_AdvancedBtn.Name = "m_AdvancedBtn";
      this.m_AdvancedBtn.Size = new System.Drawing.Size( 117, 23 );
      this.m_AdvancedBtn.TabIndex = 20;
      this.m_AdvancedBtn.Text = "Advanced Settings...";
      this.m_AdvancedBtn.UseVisualStyleBackColor = true;
      this.m_AdvancedBtn.Click += new System.EventHandler( this.OnAdvancedSettings );
      // 
      // MultipleArtifactRemovalSettingsPropertyPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.m_AdvancedBtn );
      this.Controls.Add( this.m_UseStage1MethodCb );
      this.Controls.Add( this.lb_MinRelativeSlope );
      this.Controls.Add( this.lb_MinSlope );
      this.Controls.Add( this.lb_Amplitude );
      this.Controls.Add( this.m_AnalyzeSWS2 );
      this.Controls.Add( this.m_AnalyzeREM );
      this.Controls.Add( this.m_MinRelativeSlope );
      this.Controls.Add( this.m_MinExclusivePeakToPeakAmplitude );
      this.Controls.Add( this.m_MinSlope );
      this.Controls.Add( this.m_MinAmplitude );
      this.Controls.Add( this.lb_MinExclusivePeakLabel );
      this.Controls.Add( this.lb_MinSlopeLabel );
      this.Controls.Add( this.lb_MinRelativeSlopeLabel );
      this.Controls.Add( this.lb_MinAmplitudeLabel );
      this.Name = "MultipleArtifactRemovalSettingsPropertyPage";
      this.Size = new System.Drawing.Size( 533, 160 );
      this.Load += new System.EventHandler( this.OnSettingsLoad );
      ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).EndInit();
      this.ResumeLayout( false );
      this.PerformLayout();

      }
    #endregion

    }
  }
