/*
 * Defines a signal with a single source whose sessions negate that source's samples. It copies the
 * source's signal type at initialization and labels itself after the source.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
  public class InvertedSignal : DerivedSignal
  {
    #region Fields

    private SignalType _signalType;

    #endregion

    protected override void OnInitialize()
    {
      if (Sources.Length != 1)
        throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
      // The type is captured once here, so Type reports the source's type as it was when
      // OnInitialize ran unless it is set later.
      _signalType = Sources[0].Type;
      SetSourceType(SourceType.Single);
    }

    protected override ISession OnCreateSession(ISession session)
    {
      return new InvertedSession(session);
    }

    protected override void PopulateProperties(PropertyBag properties)
    {
    }

    protected override void ApplyProperties(PropertyBag properties)
    {
    }

    #region Properties

    [Browsable(false)]
    public override SignalType Type
    {
      get
      {
        return _signalType;
      }
      set
      {
        _signalType = value;
      }
    }

    [Browsable(false)]
    public override string Label
    {
      get
      {
        if (Sources.Length > 0)
          return string.Format("{0} ({1})", Sources[0].Label, Strings.InvertedLabel);
        // Without sources the label is only the inverted-label text, and assignments to Label are
        // discarded.
        return string.Format("{0}", Strings.InvertedLabel);
      }
      set
      {
      }
    }

    #endregion

    public override string GetSignalID()
    {
      return "BraneRix.InvertedSignal";
    }
  }
}
