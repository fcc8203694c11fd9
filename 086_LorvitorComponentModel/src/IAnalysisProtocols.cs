using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Archive of analysis protocols. Save, Remove and Rename return false on failure instead of
    /// throwing.
    /// </summary>
    public interface IAnalysisProtocols
    {
        /// <summary>
        /// Occurs when the protocols collection is loaded from the archive.
        /// </summary>
        event EventHandler LoadComplete;

        /// <summary>
        /// Gets a list of available analysis protocols.
        /// </summary>
        /// <returns>Returns an array of the available protocols</returns>
        IAnalysisProtocol[] List();

        /// <summary>
        /// Finds a protocol with the supplied name.
        /// </summary>
        /// <param name="name">The name of the protocol to find</param>
        /// <returns>Returns the protocol if it was found, else null</returns>
        IAnalysisProtocol Find(string name);

        /// <summary>
        /// Used to save an analysis protocol to the archive.
        /// </summary>
        /// <param name="protocol">The protocol to save</param>
        /// <returns>True if the protocol was successfully saved in the archive, else false</returns>
        bool Save(IAnalysisProtocol protocol);

        /// <summary>
        /// Saves and removes multiple protocol scorings
        /// </summary>
        /// <param name="protocols">The protocol scorings to save</param>
        /// <returns>True if the protocol scoring was successfully saved, else false</returns>
        bool Save(System.Collections.Generic.List<IAnalysisProtocol> protocols);

        /// <summary>
        /// Used to remove an analysis protocol from the archive
        /// </summary>
        /// <param name="protocol">The protocol to remove</param>
        /// <returns>True if the analysis protocol was successfully removed, else false</returns>
        bool Remove(IAnalysisProtocol protocol);

        /// <summary>
        /// Renames a protocol.
        /// </summary>
        /// <param name="protocol">The protocol to rename</param>
        /// <param name="newName">The new name of the protocol</param>
        /// <returns>True if protocol was successfully renamed in the archive</returns>
        bool Rename(IAnalysisProtocol protocol, string newName);
    }
}
