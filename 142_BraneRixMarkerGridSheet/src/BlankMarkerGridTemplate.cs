using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.UI.Core;
using System;
using Constants = BraneRix.ComponentModel.Constants;

namespace BraneRix.MarkerGridSheet
{
    /// <summary>
    /// Template for the empty event grid. The sheet itself is built by the
    /// "BraneRix.MarkerGridSheet" plugin; this class only finds that plugin and names the new sheet.
    /// </summary>
    public class BlankMarkerGridTemplate : SignalSheetTemplate
    {
        public BlankMarkerGridTemplate()
        {
            IsGridSheet = true;
        }

        public override string Name
        {
            get { return Strings.EmtpyEventGrid; }
            // Setter ignored: the name always comes from the resource string.
            set { }
        }
      
        public override Guid ID
        {
            get { return Constants.Sheets.BlankMarkerGridID; }
            set { }
        }
  
        public override bool IsSystem
        {
            get { return true; }
        }

        public override bool IsOverviewSheet
        {
            get { return true; }
        }

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // Returns null when the plugin is not registered, so callers must handle a missing
            // sheet.
            ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.MarkerGridSheet");
            if (plugin != null)
            {
                return plugin.CreateSheet(workspace);
            }
            return null;
        }

        public override void Apply(ISheet inSheet)
        {
            inSheet.Name = Strings.UntitledEventGrid;
        }
    }
}
