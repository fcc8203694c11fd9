using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines an interface for automatically creating instances of IDerivedSignal using a number of IPlugins. Usage: First, implement the IDerivedSignalsFactory
    /// in a module and register this type as a module component using the key "ID". Then, whenever IRecording.Signals is refreshed, this will fire:
    /// IRecording.Signals.RefreshSignals (recording);
    /// The refreshing will cause each registered IDerivedSignalsFactory object to be requested for a number of IDerivedSignal objects which are simply added to
    /// the recording:
    /// recording.AddSignal (derivedSignal)
    /// When it comes to some IDerivedSignal method call, a complementary IPlugin object will be requested from the recording which can store the data of the signal:
    /// IPlugin plugin = recording.GetPlugin(derivedSignal.ID);
    /// Thus it is always the responsibility of the IDerivedSignalsFactory to provide an IPlugin object with identical ID for each returned IDerivedSignal object!
    /// IDerivedSignalsFactory.SetPlugins(plugins) is always called before recording.Signals.RefreshSignals. The IPlugin objects are passed as they become available
    /// and can be cached for later usage.
    /// </summary>
    public interface IDerivedSignalsFactory
    {
        /// <summary>
        /// Fired when this object has updated its current IDerivedSignal list, for instance after a PlugIn activation.
        /// </summary>
        event EventHandler FactoryUpdated;

        /// <summary>
        /// Return an array of all currently managed automatically derived signals
        /// </summary>
        /// <returns>
        /// A <see cref="IDerivedSignal[]"/>
        /// </returns>
        IDerivedSignal [] ListAutomaticallyDerivedSignals ();

        /// <summary>
        /// Query any active derived signals for the signal with the given signal.
        /// </summary>
        /// <returns>
        /// A <see cref="IDerivedSignal"/>
        /// </returns>
        IDerivedSignal GetDerivedSignal(string id);

        /// <summary>
        /// Set the plugins this object should use to create IDerivedSignal instances with persistent parameters
        /// </summary>
        /// <param name="plugins"></param>
        void SetDerivedSignalPlugins(IPlugin [] plugins);

        /// <summary>
        /// Called whenever the signal factory must save the open signals in a recording, as on eg. SaveAs.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="path"></param>
        void SetWritableFileFormat (IWriteableFileFormat format, string path);
    }
}
