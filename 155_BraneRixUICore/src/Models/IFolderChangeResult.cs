#region Using

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;

#endregion

namespace BraneRix.UI.Core.Models
{
    /// <summary>
    /// Defines the implementation of a Group based folder change
    /// </summary>
    public interface IFolderChangeResult
    {
        /// <summary>
        /// A BaseLibrarySet for a subclass of BaseLibrarySet base set
        /// </summary>
        BaseLibrarySet Group { get; set; }
    }
}
