/*
 * Base description of a parameter whose name comes from Definition unless a subclass overrides
 * GetName; the export id and export label are both derived from that name.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public class ParameterBase
    {
        public string Definition { get; set; }
        public string Description { get; set; }
        public bool CanWrite { get; set; }
        public string Unit { get; set; }
        public string Label { get; set; }
        public string Category { get; set; }
        public string Alias { get; set; }

        public virtual string GetName() { return Definition; }
        /// <summary>
        /// Removes only spaces, so "Heart Rate" becomes "HeartRate"; a null name throws
        /// NullReferenceException.
        /// </summary>
        public string GetExportId() => GetName().Replace(" ", "");
       
        public string GetExportLabel() => GetName();
        
        /// <summary>
        /// By default returns a new empty list on each call.
        /// </summary>
        public virtual List<string> GetRequirements() { return new List<string>(); }
    }
}
