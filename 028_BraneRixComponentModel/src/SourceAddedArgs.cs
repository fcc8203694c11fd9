using System;

namespace BraneRix.ComponentModel
{

  /// <summary>
  /// Event data carrying the signal whose type was added to a collection.
  /// </summary>
  public class SourceAddedArgs : EventArgs
  {
    #region Fields

    private ISignal source;
    #endregion

    #region Methods

    /// <summary>
    /// Creates an EventArgs instance
    /// </summary>
    /// <param name="source">Source whose type is added in destination
    /// <see cref="ISignal"/></param>
    public SourceAddedArgs(ISignal source)
    {
      Source = source;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the source whose <see cref="BraneRix.ComponentModel.SignalType"/> is added in the <see cref="ISignals"/>
    /// </summary>
    public ISignal Source
    {
      get { return source; }
      set { source = value; }
    }
    #endregion
  }
}
