/*
 * Turns each epoch of one input signal into an autoregressive power spectrum. ARSpectrumSignal
 * holds the spectrum size, model order and window, and persists them to property bags and XML.
 * InitializeSession hands a new Burg model built from those settings to an ARSpectrumSession. The
 * session reads epochs from its base class, windows each one, fits the model and appends a
 * SpectrumSize-point spectrum to one flat array, so a read of several epochs returns their spectra
 * back to back.
 */
using System;
using System.Collections.Generic;
using SP = BraneRix.SignalProcessing;
using System.ComponentModel;
using Detector = BraneRix.DetectorLibrary;
using System.Xml;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals {
  public class ARSpectrumSignal : DerivedEpochSignal {

    /// <summary>
    /// Point count of each epoch's spectrum; it is also the stride between spectra in the array the
    /// session returns.
    /// </summary>
    private int _spectrumSize = 200;
    /// <summary>
    /// Number of poles given to the Burg model; the AROrder setter keeps it between 2 and 200.
    /// </summary>
    private int _arorder = 20;
    private SP.Windowing.WindowType _windowType = SP.Windowing.WindowType.Blackman;

    [Browsable(false)]
    public override string Units {
      get {
        // Power units are the source units squared, e.g. "uV" becomes "uV^2".
        return String.Format("{0}^2", base.Units);
      }
    }
    [Description("Number of points used to represent the overall spectrum.")]
    [DefaultValue(200)]
    [Browsable(false)]
    [Category("Spectral")]
    public int SpectrumSize {
      get {
        return _spectrumSize;
      }
      set {
        _spectrumSize = value;
      }
    }
    [Category("Spectral")]
    [Browsable(false)]
    [DefaultValue(20)]
    [Description("Number of poles used to estimate the AR spectrum.")]
    public int AROrder {
      get {
        return _arorder;
      }
      set {
        // Values outside 2 to 200 are dropped without error, and the previous order stays.
        if (value > 1 && value <= 200) {
          _arorder = value;
        }
      }
    }
    [Description("Signal window used to minimize spectral spreading.")]
    [Browsable(false)]
    [DefaultValue(SP.Windowing.WindowType.Blackman)]
    [Category("Spectral")]
    public SP.Windowing.WindowType SignalWindow {
      get {
        return _windowType;
      }
      set {
        _windowType = value;
      }
    }
    public override BraneRix.ComponentModel.SignalType Type {
      get {
        return _signalType;
      }
      set {
        _signalType = value;
      }
    }
    public override bool Initialize() {
      ValidateInputSource();
      CreateSignalType("AR Spectrum");
      CreateLabel(Strings.ARSpectrumName);

      _name = "AR Spectrum - Derived Signal";
      SetSourceType(SourceType.ARSpectrum);

      return base.Initialize();
    }

    protected override void PopulateProperties(ComponentModel.PropertyBag properties) {
      base.PopulateProperties(properties);
      properties["SpectrumSize"] = _spectrumSize;
      properties["AROrder"] = _arorder;
      // The bag holds the window as its name, while SaveSignalProperties writes it as its integer
      // value; each loader reads its own form.
      properties["SignalWindow"] = _windowType.ToString();

    }

    protected override void ApplyProperties(ComponentModel.PropertyBag properties) {
      base.ApplyProperties(properties);

      if (properties.ValueExists("SpectrumSize", typeof(int))) {
        _spectrumSize = (int)properties["SpectrumSize"];
      }
      if (properties.ValueExists("AROrder", typeof(int))) {
        _arorder = (int)properties["AROrder"];
      }
      if (properties.ValueExists("SignalWindow", typeof(string))) {
        string strValue = (string)properties["SignalWindow"];
        // Parsing ignores case, so "blackman" gives the Blackman window; an unknown name makes
        // Enum.Parse throw.
        _windowType = (SP.Windowing.WindowType)Enum.Parse(typeof(SP.Windowing.WindowType), strValue, true);
      }
    }

    protected override ComponentModel.ISession InitializeSession(ComponentModel.ISession session) {
      // Each session gets its own model, and the current field values are copied in here, so later
      // property changes only affect sessions created afterwards.
      SP.Modeling.BurgModel model = new SP.Modeling.BurgModel();
      model.NumberOfPoles = _arorder;
      return new ARSpectrumSession(session, base.EpochDuration, model, _spectrumSize, _windowType, HasInvalidSamples);

    }

    protected override void LoadSignalProperties(XmlNode node) {
      base.LoadSignalProperties(node);
      // A missing element leaves the field at its current value.
      if (node["SpectrumSize"] != null) {
        _spectrumSize = Convert.ToInt32(node["SpectrumSize"].InnerText);
      }
      if (node["AROrder"] != null) {
        _arorder = Convert.ToInt32(node["AROrder"].InnerText);
      }
      if (node["SignalWindow"] != null) {
        // The window is stored as the enum's integer value, matching SaveSignalProperties below.
        _windowType = (SP.Windowing.WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);
      }
    }
    protected override void SaveSignalProperties(System.Xml.XmlWriter writer) {
      base.SaveSignalProperties(writer);
      writer.WriteElementString("SpectrumSize", _spectrumSize.ToString());
      writer.WriteElementString("AROrder", _arorder.ToString());
      writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
    }

    public override string GetSignalID() {
      // Same ID string as ARSpectrumSignalPlugin.ID.
      return "BraneRix.ARSpectrum";
    }
  }

  /// <summary>
  /// Per-session reader that computes one spectrum per epoch, using a model and settings fixed at
  /// construction.
  /// </summary>
  internal class ARSpectrumSession : DerivedEpochSession {

    private SP.Modeling.BurgModel _model;
    private int _spectrumSize;
    private SP.Windowing.WindowType _windowType;

    public ARSpectrumSession(ComponentModel.ISession session, TimeSpan epochSize,
      SP.Modeling.BurgModel model, int spectrumSize, SP.Windowing.WindowType windowType, bool hasInvalidValues)
      : base(session, epochSize, hasInvalidValues) {
      _model = model;
      _spectrumSize = spectrumSize;
      _windowType = windowType;
    }

    /// <summary>
    /// Epochs that fail estimation add SpectrumSize NaN values; epochs that are empty add nothing,
    /// so the result can be shorter than length times SpectrumSize and later spectra shift position.
    /// </summary>
    public override double[] ReadSamples(long index, long length, ComponentModel.ReadOptions options) {

      List<double> values = new List<double>();

      // Example: index 4 and length 3 with SpectrumSize 200 read epochs 4, 5 and 6 and return up
      // to 600 values, with the spectrum of epoch 4 first.
      for (long i = index; i < index + length; i++) {
        double[] data = base.ReadEpochSamples(i, options);
        if (data.Length > 0) {
          try {
            //Windowing
            data = SP.Windowing.SignalWindow.ApplyWindow(data, _windowType);

            SP.Modeling.ARMAParameters param = _model.Estimate(data);
            // The spectrum is built from the fitted denominator coefficients and the scaled power,
            // with SpectrumSize points per epoch.
            values.AddRange(SP.Spectral.SpectralUtilities.CalculateARSpectrum(
              param.Denumerator, param.PowerScale / SP.Windowing.SignalWindow.GetPowerScalingFactor(_windowType), _spectrumSize, false));
          }
          catch {
            // The catch has no exception type, so any failure in windowing, estimation or spectrum
            // calculation ends up here.
            for (int k = 0; k < _spectrumSize; k++) {
              values.Add(double.NaN);
            }
          }
        }
      }

      return values.ToArray();
    }
  }
}
