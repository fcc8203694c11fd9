using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Sheet side of the templates. A sheet can build a template from itself or apply its own.
    /// </summary>
    public interface ITemplateSheet
    {
        /// <summary>
        /// UpdateTemplate writes the sheet layout into its template. ApplyTemplate does the
        /// reverse.
        /// </summary>
        void UpdateTemplate();
        void ApplyTemplate();
        ISheetTemplate CreateTemplateFromSheet();
        /// <summary>
        /// Creates a template from the sheet and registers it with the template manager.
        /// </summary>
        void AddTemplateFromSheet();
        
        /// <summary>
        /// Used as internal when serializing sheets. As the template is 
        /// serialized separately.
        /// </summary>
        Guid BasedOnSheet { get; set; }
    }
}
