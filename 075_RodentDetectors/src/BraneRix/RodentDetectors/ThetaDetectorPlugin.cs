/*
 * Packages a theta detector as a licensed plugin. ThetaDetectorPlugin is the factory that creates
 * a ThetaDetector, a ThetaSettings object and a ThetaDetectorPropertyPage editor. The detector
 * validates its license when constructed and runs one ThetaDetectionPhase built from its Settings.
 * The property page mirrors five ThetaSettings values in numeric text boxes: it copies settings
 * into the boxes when DataSource is assigned, copies the boxes back into the settings on Apply, on
 * field validation or when DataSource is read, and signals edits through DataSourceChanged.
 * ThetaSettings persists its values under resource-id keys and declares one theta marker and one
 * input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;
using BraneRix.Licensing;
using BraneRix.SignalProcessing;

namespace BraneRix.RodentDetectors
{
  /// <summary>
  /// LicenseManager.Validate throws LicenseException when no valid license can be granted, so
  /// constructing this detector fails without one. The granted License is kept until Dispose.
  /// </summary>
  [LicenseProvider(typeof(BasicLicenseProvider)), PluginComponent(typeof(ThetaDetectorPlugin))]
  public class ThetaDetector : DetectorBase<ThetaSettings>, System.IDisposable
  {
    private License license = null;

    public ThetaDetector()
    {
      // Validate the license - do not remove this line!
      license = LicenseManager.Validate(typeof(ThetaDetector), this);
    }

    /// <summary>
    /// Clears the field after disposing the license, so a second call does nothing.
    /// </summary>
    public void Dispose() 
    {
      if (license != null) 
      {
        license.Dispose();
        license = null;
      }
    }

    protected override void Initialize()
    {
      // The detector runs a single phase, built from the current Settings object.
      this.AddPhase(new ThetaDetectionPhase(this.Settings));
    }
  }

  /// <summary>
  /// Each Create method returns a new instance on every call, so detectors, settings and property
  /// pages are never shared between callers.
  /// </summary>
  public sealed class ThetaDetectorPlugin : AppDetectorPlugin
  {
    public ThetaDetectorPlugin()
    {
    }

    public override string Category
    {
      get
      {
        return TextResources.LocalizedText05;
      }
    }

    public override IDetector CreateDetector()
    {
      return new ThetaDetector();
    }

    public override int HelpID
    {
      get
      {
        return 1704;
      }
    }

    public Image Image
    {
      get
      {
        return TextResources.GetBitmap();
      }
    }

    public override DetectorSettings CreateSettings()
    {
      return new ThetaSettings();
    }

    public override Control CreateUI()
    {
      return new ThetaDetectorPropertyPage();
    }

    public override string ID
    {
      get
      {
        return StringResolver.GetString(587984579);
      }
    }

    public override string Name
    {
      get
      {
        return TextResources.LocalizedText15;
      }
    }

    public override Version Version
    {
      get
      {
        return new Version(2, 0, 0);
      }
    }

    public override string Description
    {
      get
      {
        return TextResources.LocalizedText14;
      }
    }
  }

  /// <summary>
  /// Edits a ThetaSettings instance through five numeric text boxes. DeltaLow and DeltaHigh are not
  /// exposed on this page.
  /// </summary>
  public class ThetaDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
  {
    private ThetaSettings m_settings = null;
    private IWorkspace m_workspace;
    private EventHandler dataSourceChanged;
    private System.Windows.Forms.GroupBox groupBox1;
    private BraneRix.UI.Forms.Controls.NumericTextBox txDeltaHigh;
    private BraneRix.UI.Forms.Controls.NumericTextBox txDeltaLow;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label label10;
    private BraneRix.UI.Forms.Controls.NumericTextBox txThetaRatio;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label30;
    private BraneRix.UI.Forms.Controls.NumericTextBox txJoinInterval;
    private System.Windows.Forms.Label label32;
    private System.Windows.Forms.Label label33;
    private BraneRix.UI.Forms.Controls.NumericTextBox txMinDuration;
    private System.ComponentModel.IContainer components = null;

    public ThetaDetectorPropertyPage()
    {
      this.InitializeComponent();
    }

    #region Public properties
    /// <summary>
    /// Custom accessors keep the handler list in dataSourceChanged so that
    /// RaiseDataSourceChangedEvent can invoke it directly.
    /// </summary>
    public event System.EventHandler DataSourceChanged
    {
      add
      {
        dataSourceChanged = (System.EventHandler)System.Delegate.Combine(dataSourceChanged, value);
      }
      remove
      {
        dataSourceChanged = (System.EventHandler)System.Delegate.Remove(dataSourceChanged, value);
      }
    }

    public bool Closing()
    {
      return true;
    }

    /// <summary>
    /// Parses each box with the invariant culture. Text that does not parse leaves that setting
    /// unchanged instead of raising an error. Nothing happens if no settings object is attached.
    /// </summary>
    public void Apply()
    {
      double value;
      if (m_settings != null)
      {
        // txDeltaLow and txDeltaHigh carry ThetaLow and ThetaHigh here and in UpdateUI, so each
        // box reads and writes the same property in both directions.
        if (DoubleUtils.TryParseInvariant(txDeltaLow.Text, out value))
          m_settings.ThetaLow = value;
        if (DoubleUtils.TryParseInvariant(txDeltaHigh.Text, out value))
          m_settings.ThetaHigh = value;
        if (DoubleUtils.TryParseInvariant(txThetaRatio.Text, out value))
          m_settings.ThetaRatio = value;
        if (DoubleUtils.TryParseInvariant(txMinDuration.Text, out value))
          m_settings.MinimumDuration = value;
        if (DoubleUtils.TryParseInvariant(txJoinInterval.Text, out value))
          m_settings.JoinInterval = value;
      }
    }

    /// <summary>
    /// Reading runs Apply first, so the caller receives the settings with any pending text-box
    /// edits already applied.
    /// </summary>
    public object DataSource
    {
      get
      {
        this.Apply();
        return this.m_settings;
      }
      set
      {
        if (this.m_settings != value)
        {
          // A value that is not a ThetaSettings becomes null. UpdateUI then does nothing, so the
          // boxes keep their previous text.
          m_settings = value as ThetaSettings;
          this.UpdateUI();
        }
      }
    }

    public IWorkspace Workspace
    {
      get
      {
        return m_workspace;
      }
      set
      {
        this.m_workspace = value;
      }
    }

    /// <summary>
    /// Does nothing when no handler is subscribed.
    /// </summary>
    public void RaiseDataSourceChangedEvent()
    {
      if (dataSourceChanged != null)
        dataSourceChanged(this, System.EventArgs.Empty);
    }

    public bool CanClose
    {
      get
      {
        return true;
      }
    }

    public bool ShowNumber { get { return true; } }
    public bool CanCollapse { get { return true; } }
    public bool HasInfo
    {
      get
      {
        return true;
      }
    }

    public int HelpID
    {
      get
      {
        return 1704;
      }
    }
    #endregion

    /// <summary>
    /// Copies the five settings into their boxes. This is the reverse of Apply and uses the same
    /// box-to-property pairs.
    /// </summary>
    private void UpdateUI()
    {
      if (m_settings != null)
      {
        txDeltaLow.Text = m_settings.ThetaLow.ToString();
        txDeltaHigh.Text = m_settings.ThetaHigh.ToString();
        txThetaRatio.Text = m_settings.ThetaRatio.ToString();
        txMinDuration.Text = m_settings.MinimumDuration.ToString();
        txJoinInterval.Text = m_settings.JoinInterval.ToString();
      }
    }

    /// <summary>
    /// Runs on each box's Validating event: it copies the text into the settings before notifying
    /// listeners. It never sets e.Cancel, so validation never keeps focus in the box.
    /// </summary>
    private void OnSettingChanged(object sender, System.ComponentModel.CancelEventArgs e)
    {
      Apply();
      this.RaiseDataSourceChangedEvent();
    }

    /// <summary>
    /// Runs on every TextChanged event and only notifies listeners. The settings are updated later
    /// by Validating or by a read of DataSource.
    /// </summary>
    private void OnSettingChanged(object sender, System.EventArgs e)
    {
      this.RaiseDataSourceChangedEvent();
    }

    #region Component Designer generated code
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        if (components != null)
          components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Each of the five numeric boxes is wired to both OnSettingChanged overloads: one for
    /// Validating and one for TextChanged.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txThetaRatio = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.label27 = new System.Windows.Forms.Label();
      this.txDeltaHigh = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.txDeltaLow = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.label13 = new System.Windows.Forms.Label();
      this.label30 = new System.Windows.Forms.Label();
      this.txJoinInterval = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.label32 = new System.Windows.Forms.Label();
      this.label33 = new System.Windows.Forms.Label();
      this.txMinDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      this.groupBox1.Controls.Add(this.txThetaRatio);
      this.groupBox1.Controls.Add(this.label10);
      this.groupBox1.Controls.Add(this.label22);
      this.groupBox1.Controls.Add(this.label27);
      this.groupBox1.Controls.Add(this.txDeltaHigh);
      this.groupBox1.Controls.Add(this.txDeltaLow);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Location = new System.Drawing.Point(14, 14);
      this.groupBox1.Name = StringResolver.GetString(587974843);
      this.groupBox1.Size = new System.Drawing.Size(247, 77);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = StringResolver.GetString(587974859);
      this.txThetaRatio.Location = new System.Drawing.Point(80, 46);
      this.txThetaRatio.Name = StringResolver.GetString(587983451);
      this.txThetaRatio.Size = new System.Drawing.Size(46, 20);
      this.txThetaRatio.TabIndex = 1;
      this.txThetaRatio.Validating += new System.ComponentModel.CancelEventHandler(this.OnSettingChanged);
      this.txThetaRatio.TextChanged += new System.EventHandler(this.OnSettingChanged);
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(8, 49);
      this.label10.Name = StringResolver.GetString(587973764);
      this.label10.Size = new System.Drawing.Size(66, 13);
      this.label10.TabIndex = 0;
      this.label10.Text = StringResolver.GetString(587983458);
      this.label22.AutoSize = true;
      this.label22.Location = new System.Drawing.Point(128, 23);
      this.label22.Name = StringResolver.GetString(587979411);
      this.label22.Size = new System.Drawing.Size(10, 13);
      this.label22.TabIndex = 2;
      this.label22.Text = StringResolver.GetString(587982941);
      this.label27.AutoSize = true;
      this.label27.Location = new System.Drawing.Point(192, 23);
      this.label27.Name = StringResolver.GetString(587974710);
      this.label27.Size = new System.Drawing.Size(20, 13);
      this.label27.TabIndex = 4;
      this.label27.Text = StringResolver.GetString(587979565);
      this.txDeltaHigh.Location = new System.Drawing.Point(140, 20);
      this.txDeltaHigh.Name = StringResolver.GetString(587983197);
      this.txDeltaHigh.Size = new System.Drawing.Size(46, 20);
      this.txDeltaHigh.TabIndex = 3;
      this.txDeltaHigh.Validating += new System.ComponentModel.CancelEventHandler(this.OnSettingChanged);
      this.txDeltaHigh.TextChanged += new System.EventHandler(this.OnSettingChanged);
      this.txDeltaLow.Location = new System.Drawing.Point(80, 20);
      this.txDeltaLow.Name = StringResolver.GetString(587983205);
      this.txDeltaLow.Size = new System.Drawing.Size(46, 20);
      this.txDeltaLow.TabIndex = 1;
      this.txDeltaLow.Validating += new System.ComponentModel.CancelEventHandler(this.OnSettingChanged);
      this.txDeltaLow.TextChanged += new System.EventHandler(this.OnSettingChanged);
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(8, 23);
      this.label7.Name = StringResolver.GetString(587974907);
      this.label7.Size = new System.Drawing.Size(66, 13);
      this.label7.TabIndex = 0;
      this.label7.Text = StringResolver.GetString(587983510);
      this.groupBox2.Controls.Add(this.label13);
      this.groupBox2.Controls.Add(this.label30);
      this.groupBox2.Controls.Add(this.txJoinInterval);
      this.groupBox2.Controls.Add(this.label32);
      this.groupBox2.Controls.Add(this.label33);
      this.groupBox2.Controls.Add(this.txMinDuration);
      this.groupBox2.Location = new System.Drawing.Point(287, 14);
      this.groupBox2.Name = StringResolver.GetString(587974676);
      this.groupBox2.Size = new System.Drawing.Size(235, 77);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = StringResolver.GetString(587974692);
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(178, 49);
      this.label13.Name = StringResolver.GetString(587975057);
      this.label13.Size = new System.Drawing.Size(47, 13);
      this.label13.TabIndex = 13;
      this.label13.Text = StringResolver.GetString(587974729);
      this.label30.AutoSize = true;
      this.label30.Location = new System.Drawing.Point(32, 49);
      this.label30.Name = StringResolver.GetString(587973408);
      this.label30.Size = new System.Drawing.Size(67, 13);
      this.label30.TabIndex = 11;
      this.label30.Text = StringResolver.GetString(587974766);
      this.txJoinInterval.Location = new System.Drawing.Point(105, 46);
      this.txJoinInterval.Name = StringResolver.GetString(587974777);
      this.txJoinInterval.Size = new System.Drawing.Size(67, 20);
      this.txJoinInterval.TabIndex = 12;
      this.txJoinInterval.Validating += new System.ComponentModel.CancelEventHandler(this.OnSettingChanged);
      this.txJoinInterval.TextChanged += new System.EventHandler(this.OnSettingChanged);
      this.label32.AutoSize = true;
      this.label32.Location = new System.Drawing.Point(178, 23);
      this.label32.Name = StringResolver.GetString(587973461);
      this.label32.Size = new System.Drawing.Size(47, 13);
      this.label32.TabIndex = 10;
      this.label32.Text = StringResolver.GetString(587974729);
      this.label33.AutoSize = true;
      this.label33.Location = new System.Drawing.Point(5, 23);
      this.label33.Name = StringResolver.GetString(587973793);
      this.label33.Size = new System.Drawing.Size(94, 13);
      this.label33.TabIndex = 8;
      this.label33.Text = StringResolver.GetString(587975076);
      this.txMinDuration.Location = new System.Drawing.Point(105, 20);
      this.txMinDuration.Name = StringResolver.GetString(587975116);
      this.txMinDuration.Size = new System.Drawing.Size(67, 20);
      this.txMinDuration.TabIndex = 9;
      this.txMinDuration.Validating += new System.ComponentModel.CancelEventHandler(this.OnSettingChanged);
      this.txMinDuration.TextChanged += new System.EventHandler(this.OnSettingChanged);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Name = StringResolver.GetString(587984613);
      this.Size = new System.Drawing.Size(529, 102);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }

  /// <summary>
  /// Defaults set here match the fallbacks used when loading. The delta, theta and ratio values use
  /// the same keys as the corresponding values in the sleep-scoring settings.
  /// </summary>
  public class ThetaSettings : AppDetectorSettings
  {
    private double deltaLow = 1;
    private double deltaHigh = 4;
    private double thetaLow = 6;
    private double thetaHigh = 9;
    private double minimumDuration = 5.0;
    private double thetaRatio = 5.0;
    private double joinInterval = 5;

    public ThetaSettings()
    {
    }

    #region Public properties
    public double DeltaLow
    {
      get
      {
        return this.deltaLow;
      }
      set
      {
        this.deltaLow = value;
      }
    }

    public double DeltaHigh
    {
      get
      {
        return this.deltaHigh;
      }
      set
      {
        this.deltaHigh = value;
      }
    }

    public double ThetaLow
    {
      get
      {
        return this.thetaLow;
      }
      set
      {
        this.thetaLow = value;
      }
    }

    public double ThetaHigh
    {
      get
      {
        return this.thetaHigh;
      }
      set
      {
        this.thetaHigh = value;
      }
    }

    public double MinimumDuration
    {
      get
      {
        return this.minimumDuration;
      }
      set
      {
        this.minimumDuration = value;
      }
    }

    public double ThetaRatio
    {
      get
      {
        return this.thetaRatio;
      }
      set
      {
        this.thetaRatio = value;
      }
    }

    public double JoinInterval
    {
      get
      {
        return this.joinInterval;
      }
      set
      {
        this.joinInterval = value;
      }
    }
    #endregion

    /// <summary>
    /// Explicit doubles keep each fallback typed as double, matching the field. Every fallback
    /// equals that field's initializer.
    /// </summary>
    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
      deltaLow = settingsDescription.LoadIfExists(StringResolver.GetString(587984184), (double)1);
      deltaHigh = settingsDescription.LoadIfExists(StringResolver.GetString(587984201), (double)4);
      thetaLow = settingsDescription.LoadIfExists(StringResolver.GetString(587984217), (double)6);
      thetaHigh = settingsDescription.LoadIfExists(StringResolver.GetString(587984234), (double)9);
      minimumDuration = settingsDescription.LoadIfExists(StringResolver.GetString(587974939), 5.0);
      joinInterval = settingsDescription.LoadIfExists(StringResolver.GetString(587974949), 5.0);
      thetaRatio = settingsDescription.LoadIfExists(StringResolver.GetString(587984152), 5.0);
    }

    /// <summary>
    /// Writes the seven values under the keys ApplyDetectorSpecificSettings reads.
    /// </summary>
    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
      settingsDescription.Add(StringResolver.GetString(587984184), deltaLow);
      settingsDescription.Add(StringResolver.GetString(587984201), deltaHigh);
      settingsDescription.Add(StringResolver.GetString(587984217), thetaLow);
      settingsDescription.Add(StringResolver.GetString(587984234), thetaHigh);
      settingsDescription.Add(StringResolver.GetString(587974939), minimumDuration);
      settingsDescription.Add(StringResolver.GetString(587974949), joinInterval);
      settingsDescription.Add(StringResolver.GetString(587984152), thetaRatio);
    }

    protected override string GetSettingsSummary()
    {
      // The placeholders are filled in this order: theta band, delta band, theta ratio, minimum
      // duration, then join interval.
      return string.Format(StringResolver.GetString(587984389), this.ThetaLow, this.ThetaHigh, this.DeltaLow, this.DeltaHigh, this.ThetaRatio, this.MinimumDuration, this.JoinInterval);
    }

    protected override void CreateMarkerDescriptions()
    {
      // Declares one marker type, with a 1-second span and both flags false.
      this.AddMarkerDescription(FullTypes.Signal.Theta, StringResolver.GetString(587975268), System.Drawing.Color.Green, TimeSpan.FromSeconds(1), false, false);
    }

    protected override void CreateInputSources()
    {
      // Declares one input, described with true and passed 60. Its name uses the same resource id
      // as the marker above.
      this.AddInputSource(KnownInputs.Describe(StringResolver.GetString(587975268), true), 60);
    }
  }
}
