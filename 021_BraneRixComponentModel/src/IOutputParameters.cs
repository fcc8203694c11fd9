#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for objects that can send input parameters to another object
    /// </summary>
    public interface IOutputParameters
    {
        /// <summary>
        /// The receiver should read the parameters again whenever ParametersChanged is raised.
        /// </summary>
        IParameters Parameters { get; }
        event EventHandler ParametersChanged;
    }
}
