/*
 * Defines a signal that removes 50 Hz or 60 Hz interference from a single source. Its sessions
 * wrap the source session in a PowerlineFilterSession with a notch filter designed for the
 * source's sampling rate. The chosen frequency is the only setting. It is kept in _filterType,
 * persisted as the enum name in XML and in property bags, and shown as a suffix on the label.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;

#endregion

namespace BraneRix.DataEngine.DerivedSignals
{
  public class PowerlineFilterSignal : DerivedSignal
  {
    #region Fields

    /// <summary>
    /// 60 Hz applies whenever nothing is loaded or applied.
    /// </summary>
    private PowerlineFilterType _filterType = PowerlineFilterType.Powerline60Hz;

    #endregion

    #region Methods

    protected override void OnInitialize()
    {
      if (Sources.Length != 1)
        throw new ArgumentOutOfRangeException(Resources.Exceptions.TooManyInputDataSources);
      SetSourceType(SourceType.Filtered);
    }

    protected override ISession OnCreateSession(ISession session)
    {
      IFilter filter = null;
      // Any value other than Powerline50Hz, including an integer cast from old settings that names
      // no member, gives a 60 Hz notch.
      var notch = 60d;
      if (_filterType == PowerlineFilterType.Powerline50Hz)
        notch = 50d;

      // The rate is taken from the session argument;
      // 0.98 is passed as the third notch design parameter.
      filter = NotchFilterDesigner.CreateNotchFilter(session.SamplingRate, notch, 0.98);

      return filter != null ? new PowerlineFilterSession(session, filter) : null;
    }

    protected override void PopulateProperties(PropertyBag properties)
    {
      if (properties != null)
        properties[Schema.FilterType] = _filterType.ToString();
    }

    protected override void ApplyProperties(PropertyBag properties)
    {
      #region for 4.2.8 backwards compatibility check both int and existing value time
      // Names are parsed case-sensitively here. An integer value is cast directly instead, with 0
      // giving 50 Hz and 1 giving 60 Hz.
      if (properties.ValueExists(Schema.FilterType, typeof(String)))
      {
        _filterType = (PowerlineFilterType)Enum.Parse(typeof(PowerlineFilterType), properties[Schema.FilterType].ToString());
      }
      else // 4.2.8 and earlier
        if (properties.ValueExists(Schema.FilterType, typeof(Int32)))
        {
          _filterType = (PowerlineFilterType)((Int32)properties[Schema.FilterType]);
        }
      #endregion
    }

    public override string GetSignalID()
    {
      return Schema.SignalID;
    }

    #endregion

    #region Access to properties

    [Browsable(false)]
    [Description("Specify if the filter should remove 50Hz or 60Hz interference.")]
    [DefaultValue(PowerlineFilterType.Powerline60Hz)]
    [Category("Filter Design")]
    public PowerlineFilterType FilterType
    {
      get { return _filterType; }
      set { _filterType = value; }
    }

    [Browsable(false)]
    public override string Label
    {
      get
      {
        // Example: a source labelled X gives "X [PL: 60Hz]" by default; without sources the label
        // is N/A.
        if (Sources.Length > 0)
        {
          string filterTypeString = GetFilterTypeString();
          return Sources[0].Label + filterTypeString;
        }
        return "N/A";
      }
      set
      {
        base.Label = value;
      }
    }

    private string GetFilterTypeString()
    {
      string filterTypeString = string.Empty;
      switch (_filterType)
      {
        case PowerlineFilterType.Powerline50Hz:
          filterTypeString = " [PL: 50Hz]";
          break;
        case PowerlineFilterType.Powerline60Hz:
          filterTypeString = " [PL: 60Hz]";
          break;
      }
      return filterTypeString;
    }

    #endregion

    #region Load and Save ISignal Properties

    protected override void LoadSignalProperties(XmlNode node)
    {
      base.LoadSignalProperties(node);

      // Reads the enum name written by SaveSignalProperties. Enum.Parse throws on text that is
      // neither a member name nor a number.
      if (node[Schema.FilterType] != null)
        _filterType = (PowerlineFilterType)Enum.Parse(typeof(PowerlineFilterType), node[Schema.FilterType].InnerText);
    }

    protected override void SaveSignalProperties(XmlWriter writer)
    {
      base.SaveSignalProperties(writer);

      writer.WriteElementString(Schema.FilterType, _filterType.ToString());
    }

    #endregion

    #region Schema

    private static class Schema
    {
      #region Constants

      internal const string FilterType = "FilterType";

      internal const string SignalID = "BraneRix.PowerlineFilterSignal";

      #endregion
    }

    #endregion

    #region PowerlineFilterType Enumeration

    /// <summary>
    /// The integer values matter because ApplyProperties casts integers from older property bags
    /// straight to this enum.
    /// </summary>
    public enum PowerlineFilterType
    {
      Powerline50Hz = 0,
      Powerline60Hz = 1
    }

    #endregion
  }
}
