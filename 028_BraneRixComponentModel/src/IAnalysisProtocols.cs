namespace BraneRix.ComponentModel
{
    using System;

    /// <summary>
    /// A collection contract for analysis protocols, with lookup by name, Load, Save and a
    /// SaveComplete event.
    /// </summary>
    public interface IAnalysisProtocols
    {
        event EventHandler SaveComplete;
        IAnalysisProtocol[] List();
        IAnalysisProtocol Find(string name);
        void Add(IAnalysisProtocol protocol);
        void Remove(IAnalysisProtocol protocol);
        void Clear();
        void Load();
        void Save();
    }
}
