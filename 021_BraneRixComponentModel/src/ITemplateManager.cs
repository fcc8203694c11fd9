/*
 * Holds sheet templates that can be found by Guid or by name. It raises TemplateListChanged when
 * the list changes. Load fills it from local data, global data and the sheet plugins.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface ITemplateManager 
    {
        /// <summary>
        /// When the template list changes this event is raised.
        /// </summary>
        event EventHandler TemplateListChanged;

        void AddTemplate(ISheetTemplate template);
        void Remove(ISheetTemplate template);
        void Update(ISheetTemplate template);

        ISheetTemplate FindTemplate(Guid id);
        ISheetTemplate FindTemplate(string name);

        ISheetTemplate[] SheetTemplates { get; }
        void Load(IData localData, IData globalData, ISheetPlugin[] sheets);

        bool HasUserTemplate { get; }
    }
}
