/*
 * Defines a signal whose samples come from a DerivativeSession wrapped around exactly one source
 * session. It labels itself after that source and appends a per-second suffix to the inherited
 * units.
 */
#region Usings

using System;
using System.ComponentModel;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Resources;

#endregion

namespace BraneRix.DataEngine.DerivedSignals
{
  public class DerivativeSignal : DerivedSignal
  {
    #region Methods

    protected override void OnInitialize()
    {
      // Any source count other than one, including zero, throws before the source type is set.
      if (Sources.Length != 1)
        throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
      SetSourceType(SourceType.Multiple);
    }

    protected override ISession OnCreateSession(ISession session)
    {
      return new DerivativeSession(session);
    }

    #endregion

    #region Properties

    [Browsable(false)]
    public override string Label
    {
      get
      {
        // With no sources the inherited label is returned, and assignments to Label are discarded
        // by the empty setter.
        if (Sources.Length > 0)
          return string.Format("{0} ({1})", Sources[0].Label, Strings.Derivative);
        return base.Label;
      }
      set
      {
      }
    }

    public override string Units
    {
      get
      {
        return base.Units + Strings.PerSecond;
      }
    }

    #endregion

    protected override void PopulateProperties(PropertyBag properties)
    {
    }

    protected override void ApplyProperties(PropertyBag properties)
    {
    }

    public override string GetSignalID()
    {
      return new DerivativeSignalPlugin().ID;
    }
  }
}
