namespace BraneRix.ComponentModel
{
  using System;

  /// <summary>
  /// Event data with a state and a handle for a callback run on the UI thread; both are set only by
  /// the constructor.
  /// </summary>
  public class SynchronousUICallbackEventArgs : EventArgs
  {
    #region Fields

    private object state;

    private object handle;

    #endregion

    #region Methods

    /// <summary>
    /// Initialize the UISynchronous event personalized
    /// </summary>
    public SynchronousUICallbackEventArgs(object state, object handle)
    {
      State = state;
      Handle = handle;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Get state of the event
    /// First input to SynchronousUICallbackEventArgs constructor
    /// </summary>
    public object State { get { return state; } private set { state = value; } }

    /// <summary>
    /// Get handle set for the event
    /// Second input to SynchronousUICallbackEventArgs constructor
    /// </summary>
    public object Handle { get { return handle; } private set { handle = value; } }

    #endregion
  }
}
