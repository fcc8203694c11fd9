using System;

namespace BraneRix.UI.Forms.Settings
{
  /// <summary>
  /// Error from a settings page. Tag normally holds the page that raised it, and the message and
  /// inner exception are kept as given.
  /// </summary>
  public class SettingsException : Exception
  {
    object _tag;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="message">Exception message</param>
    /// <param name="tag">Object designating settings exception, which usually is the settings page.</param>
    /// <param name="innerException">Inner exception to get wrapped</param>
    public SettingsException(string message, object tag, Exception innerException)
      : base(message, innerException)
    {
      _tag = tag;
    }

    public SettingsException(string message, object tag)
      : this(message, tag, null)
    {
    }

    public object Tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
  }
}
