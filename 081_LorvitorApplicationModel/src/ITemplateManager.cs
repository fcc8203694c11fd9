/*
 * Holds sheet templates that are added, added as defaults, updated, removed and found by Guid or
 * by name. It is initialized from an array of sheet plugins.
 */
using System;

namespace Lorvitor.ApplicationModel {
	public interface ITemplateManager {
		void AddTemplate(ISheetTemplate template);
		void AddDefaultTemplate(ISheetTemplate template);
		void Remove(ISheetTemplate template);
		void Update(ISheetTemplate template);
		
		ISheetTemplate FindTemplate(Guid id);
		ISheetTemplate FindTemplate(string name);

		ISheetTemplate[] SheetTemplates { get; }

		void Initialize(ISheetPlugin[] plugins);
	}

}
