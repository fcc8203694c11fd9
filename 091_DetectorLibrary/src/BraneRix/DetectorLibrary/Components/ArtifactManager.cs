using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Keeps track of known artifact ranges in signals.
    /// </summary>
    public class ArtifactManager
    {
        #region -- Fields --

        /// <summary>
        /// Dictionary from signal name to Periods
        /// </summary>
        private Dictionary<string, Periods> signalNameToArtifactRanges;

        #endregion

        #region -- Constructors --

        /// <summary>
        /// Initializes a new instance of the ArtifactManager class.
        /// </summary>
        public ArtifactManager()
        {
            signalNameToArtifactRanges = new Dictionary<string, Periods>();
        }

        #endregion

        #region -- Public methods --

        /// <summary>
        /// Gets a list of known artifact ranges in a specified signal.
        /// </summary>
        /// <param name="signal">Signal name.</param>
        /// <returns>List of known artifact ranges in the specified signal.</returns>
        public Periods ArtifactsIn(string signal)
        {
            // The first lookup of an unknown signal creates and stores an empty Periods, so
            // callers never get null and edits to the returned Periods persist.
            if (!signalNameToArtifactRanges.Keys.Contains(signal))
            {
                signalNameToArtifactRanges[signal] = new Periods();
            }
            // Returns the stored instance, so changes made by the caller are kept per signal name;
            // a null name throws from the dictionary.
            return signalNameToArtifactRanges[signal];
        }

        #endregion
    }
}
