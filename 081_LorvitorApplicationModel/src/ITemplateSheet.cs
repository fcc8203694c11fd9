/*
 * Lets a sheet update or apply its template, build or add a template from itself, and track the
 * Guid of the sheet it is based on.
 */
using System;

namespace Lorvitor.ApplicationModel {

	public interface ITemplateSheet {
		void UpdateTemplate();
		void ApplyTemplate();
		ISheetTemplate CreateTemplateFromSheet();
		void AddTemplateFromSheet();

		Guid BasedOnSheet { get; set; }
	}
}
