/*
 * Describes a sheet managed by the sheet services: identity by name, display name and Guid, tab
 * color and image, view index, owning workspace, visibility and load state, plus its plugin, a
 * model from GetModel, its control and help id. Closing, Activated and Deactivated are the
 * lifecycle calls, and NameChanged, SheetClosing and SheetTabPropertiesChanged are its events.
 */
namespace BraneRix.ComponentModel
{
    #region Namespaces

    using System;
    using System.Drawing;
    using System.Windows.Forms;



    #endregion

    /// <summary>
    /// Inferace for a sheet, controlled by the Sheet Services
    /// </summary>
    public interface ISheet
    {
        event EventHandler<SheetNameChangeArgs> NameChanged;
        event EventHandler SheetClosing;
        event EventHandler SheetTabPropertiesChanged;

        string Name { get; set; }
        string DisplayName { get; }
        Guid SheetGuid { get; set; }
        Color SheetTabColor { get; set; }
        int ViewIndex { get; set; }
        IWorkspace Workspace { get; }
        bool InWorkspace { get; set; }

        Image TabImage { get; }
        bool IsLoaded { get; }

        ISheetPlugin Plugin { get;}
        SheetModel GetModel();
        void Closing();
        void Activated();
        void Deactivated();

        bool IsVisible { get;set; }

        Control Control { get; }

        int HelpID { get; }
        bool MainSheet { get; }

        /// <summary>
        /// This property is not persisted
        /// </summary>
        ISheetTemplate CreateTemplate { get; set; }

        Control CreateUI();
        /// <summary>
        /// Appends the sheet's own entries to a menu item collection supplied by the caller.
        /// </summary>
        void AddContextMenuItems( ToolStripItemCollection menu );
        bool CanEditSubject { get; }
        int GroupCategory { get; }  
    }
}
