using System;

namespace BraneRix.ComponentModel
{
            /// <summary>
        /// Describes a template for how to normalize The Recording to the "the expectable" values for that signal type. 
        /// </summary>
    public interface ISignalTemplateManager
    {
        /// <summary>
        /// Templates are added under a type name but looked up by SignalType. The key used when
        /// adding must match the name used in the lookup.
        /// </summary>
        void Add(String signalType, SignalTemplate item);
        SignalTemplate GetTemplate(SignalType signalType);
        /// <summary>
        /// Loads templates from local and global data stores.
        /// </summary>
        void Load(IData localData, IData globalData);
    }
}
