#region Namespaces

using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface for method parameter interaction
    /// </summary>
    public interface IParameters : IEnumerable<IWorkspaceParameter>
    {
        /// <summary>
        /// Raised through RaiseModifiedChanged after the parameters are edited.
        /// </summary>
        event EventHandler Modified;
        int Count { get; }
        void Add(IWorkspaceParameter parameter);
        void Remove(IWorkspaceParameter parameter);
        IWorkspaceParameter GetByName(string name);
        /// <summary>
        /// This methods searches for a match in the name and returns both name and the value
        /// e.g. definition = "DerivedSignal:=1", the method will search for name="DerivedSignal:="
        /// In case of a match a parameter with name and value 1 will be returned
        /// </summary>
        /// <param name="definition"></param>
        /// <returns></returns>
        IWorkspaceParameter Get(string definition);
        IEnumerable<string> Categories { get;}
        /// <summary>
        /// Parses a set of parameters from a string. Format is name:=value
        /// Currently only "," is allowed to separate the items
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        IWorkspaceParameter Parse(string code);
        /// <summary>
        /// Loads parameters from global and then local data; note the argument order.
        /// </summary>
        void Initialize(IData globalData, IData localData);
        void RaiseModifiedChanged();
    }
}
