using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Defines an entry for a report template. Entries may be read from a datasource,
    /// e.g. lists the report templates present in that datasource. Each entry is identified
    /// using a non-localized name, e.g. 'AH-SLAB' or 'sleep_lab_report'.
    /// 
    /// To support more indepth queries the data source MUST use the Id value as primary key.
    /// </summary>
    public class ReportTemplateEntry
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        public ReportTemplateEntry()
        {
        }
        
        /// <summary>
        /// Creates a new instance of this class with specified
        /// values.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="category">The category.</param>
        /// <param name="isGlobal">Is a global report</param>
        public ReportTemplateEntry(string name, string category, bool isGlobal)
        {
            Name = name;
            Category = category;
            IsGlobal = isGlobal;
        }

        /// <summary>
        /// Creates a new instance of this class using specified id, name and category.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="category">The category.</param>
        /// <param name="isGlobal">Is Global Report.</param>
        public ReportTemplateEntry(int? id, string name, string category, bool isGlobal) : this(name, category, isGlobal)
        {
            // Id stays null when an entry is built without one.
            Id = id;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <remarks>
        /// This property is exposed in the API to enable datasources
        /// to use a primary key (instead of the Name property).
        /// </remarks>
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this entry is global.
        /// </summary>
        /// <value><c>true</c> if global; otherwise, <c>false</c>.</value>
        public bool IsGlobal{ get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Output to string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A null or whitespace category gives just the name, for example "AH-SLAB"; otherwise
            // "AH-SLAB - Adults". Category.IsNullOrWhiteSpace is an extension method, so a null
            // Category is allowed.
            return Name + (Category.IsNullOrWhiteSpace() ? "" : " - " + Category);
        }

        #endregion
    }
}
