/*
 * Builds a windowed FIR filter over a single source and persists the filter settings.
 * OnCreateSession picks a designer method by cutoff type, feeds it the source session's sampling
 * rate, and wraps the result in an FIRFilterSession. The fields it reads are set through the
 * properties, loaded from XML elements or applied from a property bag, and the same fields produce
 * the label suffix. A session keeps the filter it was given, so later setting changes affect only
 * sessions created afterwards.
 */
using System;
using System.ComponentModel;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals
{
  public class FIRFilterSignal : DerivedSignal
  {
    #region Fields

    /// <summary>
    /// Defaults give a 100-tap Hamming design with cutoffs 0.3 and 0.6, while _filterType starts at
    /// the enum's zero value.
    /// </summary>
    private int _filterSize = 100;
    private double _highCutoff = 0.6;
    private WindowType _signalWindow = WindowType.Hamming;
    private FilterCutoffType _filterType;
    private double _lowCutoff = 0.3;
    /// <summary>
    /// Set only by ApplyProperties; XML loading leaves it unchanged.
    /// </summary>
    private bool _isLoaded;

    #endregion

    protected override void OnInitialize()
    {
      if (Sources.Length != 1)
        throw new ArgumentOutOfRangeException(Resources.Exceptions.TooManyInputDataSources);
      SetSourceType(SourceType.Filtered);
    }

    protected override ISession OnCreateSession(ISession session)
    {
      IFilter filter = null;
      // HighPass receives _lowCutoff, so that one field is the single cutoff for both low- and
      // high-pass designs, and the band designs use both cutoffs.
      switch (_filterType)
      {
        case FilterCutoffType.LowPass:
          filter = FIRWindowFilterDesigner.LowPass(session.SamplingRate, _lowCutoff, _signalWindow, _filterSize);
          break;
        case FilterCutoffType.HighPass:
          filter = FIRWindowFilterDesigner.HighPass(session.SamplingRate, _lowCutoff, _signalWindow, _filterSize);
          break;
        case FilterCutoffType.BandPass:
          filter = FIRWindowFilterDesigner.BandPass(session.SamplingRate, _lowCutoff, _highCutoff, _signalWindow, _filterSize);
          break;
        case FilterCutoffType.BandStop:
          filter = FIRWindowFilterDesigner.BandStop(session.SamplingRate, _lowCutoff, _highCutoff, _signalWindow, _filterSize);
          break;
      }
      // A cutoff type matched by no case leaves filter null, and null is returned instead of a
      // session.
      return filter != null ? new FIRFilterSession(session, filter) : null;
    }

    #region Access to Properties

    [Browsable(false)]
    public bool IsLoaded
    {
      get {return _isLoaded;}
    }

    [Browsable(false)]
    public override string Label
    {
      get
      {
        // The label is the source label followed by the suffix from GetFilterTypeString; without
        // sources a resource string is returned instead.
        if (Sources.Length > 0)
        {
          string filterTypeString = GetFilterTypeString();
          return Sources[0].Label + filterTypeString;
        }
        return Resources.Strings.NotAvailable;
      }
      set
      {
        base.Label = value;
      }
    }

    private string GetFilterTypeString()
    {
      string filterTypeString = string.Empty;
      // Each format string receives the same cutoffs that the matching designer call uses, and an
      // unmatched type yields an empty suffix.
      switch (_filterType)
      {
        case FilterCutoffType.LowPass:
          filterTypeString = string.Format(Resources.Strings.LPTypeString, _lowCutoff);
          break;
        case FilterCutoffType.HighPass:
          filterTypeString = string.Format(Resources.Strings.HPFilterType, _lowCutoff);
          break;
        case FilterCutoffType.BandPass:
          filterTypeString = string.Format(Resources.Strings.BPFilterType, _lowCutoff, _highCutoff);
          break;
        case FilterCutoffType.BandStop:
          filterTypeString = string.Format(Resources.Strings.BSFilterType, _lowCutoff, _highCutoff);
          break;
      }
      return filterTypeString;
    }

    [Browsable(false)]
    public int FilterSize
    {
      get { return _filterSize; }
      set { _filterSize = value; }
    }

    [Browsable(false)]
    public WindowType SignalWindow
    {
      get { return _signalWindow; }
      set { _signalWindow = value; }
    }

    [Browsable(false)]
    public FilterCutoffType FilterType
    {
      get { return _filterType; }
      set { _filterType = value; }
    }

    [Browsable(false)]
    public double LowCutoff
    {
      get { return _lowCutoff; }
      set { _lowCutoff = value; }
    }

    /// <summary>
    /// Cutoff is a second name for the same _lowCutoff field that LowCutoff exposes.
    /// </summary>
    [Browsable(false)]
    public double Cutoff
    {
      get { return _lowCutoff; }
      set { _lowCutoff = value; }
    }

    [Browsable(false)]
    public double HighCutoff
    {
      get { return _highCutoff; }
      set { _highCutoff = value; }
    }
    #endregion

    #region Load and Save ISignal Properties

    protected override void LoadSignalProperties(XmlNode node)
    {
      base.LoadSignalProperties(node);

      // Each element is optional, so a missing one keeps the current value. High and Low hold
      // cutoffs in the text form written by Utilities.DoubleValueToString, and the enums are
      // stored as integers.
      if (node[Schema.FilterSize] != null)
        _filterSize = Convert.ToInt32(node[Schema.FilterSize].InnerText);
      if (node[Schema.High] != null)
        _highCutoff = Utilities.DoubleStringToValue(node[Schema.High].InnerText);
      if (node[Schema.Low] != null)
        _lowCutoff = Utilities.DoubleStringToValue(node[Schema.Low].InnerText);
      if (node[Schema.FilterType] != null)
        _filterType = (FilterCutoffType) Convert.ToInt32(node[Schema.FilterType].InnerText);
      if (node[Schema.SignalWindow] != null)
        _signalWindow = (WindowType) Convert.ToInt32(node[Schema.SignalWindow].InnerText);
    }

    protected override void SaveSignalProperties(XmlWriter writer)
    {
      base.SaveSignalProperties(writer);

      // Writes every setting, with enums as integers, under the element names that
      // LoadSignalProperties reads back.
      writer.WriteElementString(Schema.FilterSize, _filterSize.ToString());
      writer.WriteElementString(Schema.High, Utilities.DoubleValueToString(_highCutoff));
      writer.WriteElementString(Schema.Low, Utilities.DoubleValueToString(_lowCutoff));
      writer.WriteElementString(Schema.FilterType, ((int) _filterType).ToString());
      writer.WriteElementString(Schema.SignalWindow, ((int) _signalWindow).ToString());
    }

    /// <summary>
    /// The bag uses the keys HighCutOff and LowCutOff rather than the XML names High and Low, and
    /// stores both enums as their names instead of integers.
    /// </summary>
    protected override void PopulateProperties(PropertyBag properties)
    {
      //Preserve legacy names in the property bag but exclude them from the edit control value because those
      //values do not have the same format as the controls value now. It uses strings instead of integer indexes.
      properties[Schema.FilterSize] = _filterSize;
      properties[Schema.HighCutOff] = _highCutoff;
      properties[Schema.SignalWindow] = _signalWindow.ToString();
      properties[Schema.FilterType] = _filterType.ToString();
      properties[Schema.LowCutOff] = _lowCutoff;
    }

    protected override void ApplyProperties(PropertyBag properties)
    {
      //Preserve legacy names in the property bag but exclude them from the edit control value because those
      //values do not have the same format as the controls value now. It uses strings instead of integer indexes.
      if (properties.ValueExists(Schema.FilterSize, typeof(int)))
        _filterSize = (int)properties[Schema.FilterSize];
      // Each key is applied only when ValueExists reports it with the expected type, so other keys
      // are skipped. Enum names are parsed case-insensitively, and a name matching no member makes
      // Enum.Parse throw.
      if (properties.ValueExists(Schema.HighCutOff, typeof(double)))
        _highCutoff = (double)properties[Schema.HighCutOff];
      if (properties.ValueExists(Schema.SignalWindow, typeof(string)))
        _signalWindow = (WindowType)Enum.Parse(typeof(WindowType), (string)properties[Schema.SignalWindow], true);
      if (properties.ValueExists(Schema.FilterType, typeof(string)))
        _filterType = (FilterCutoffType)Enum.Parse(typeof(FilterCutoffType), (string)properties[Schema.FilterType], true);
      if (properties.ValueExists(Schema.LowCutOff, typeof(double)))
        _lowCutoff = (double)properties[Schema.LowCutOff];
      // Set after every call, even when the bag held none of the keys.
      _isLoaded = true;
    }

    #endregion

    #region Schema

    /// <summary>
    /// Holds the element and bag key names; SignalID is also what GetSignalID returns.
    /// </summary>
    private static class Schema
    {
      #region Constants

      internal const string FilterSize = "FilterSize";
      internal const string HighCutOff = "HighCutOff";
      internal const string SignalWindow = "SignalWindow";
      internal const string FilterType = "FilterType";
      internal const string LowCutOff = "LowCutOff";

      /// <summary>
      /// XML element names for the cutoffs, distinct from the bag keys above.
      /// </summary>
      internal const string High = "High";
      internal const string Low = "Low";

      internal const string SignalID = "BraneRix.FIRFilterSignal";

      #endregion
    }

    #endregion

    public override string GetSignalID()
    {
      return Schema.SignalID;
    }

  }
}
