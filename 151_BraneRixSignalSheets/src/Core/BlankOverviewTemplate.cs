/*
 * A system trend-sheet template with a fixed display name and template ID; the Name and ID setters
 * discard the values they are given.
 */
using Lorvitor.ComponentModel;
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using Constant = Lorvitor.ComponentModel.Constants;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Core {
    public class BlankOverviewTemplate : SignalOverviewSheetTemplate {
        /// <summary>
        /// Needs no setup, because everything apart from the name, ID and system flag comes from
        /// SignalOverviewSheetTemplate.
        /// </summary>
        public BlankOverviewTemplate() {}

        public override string Name
        {
            get
            {
                return Strings.EmptyTrendSheet;
            }
            set
            {}
        }
        
        public override Guid ID {
            get { return Constant.Sheets.BlankTrendTemplateID; }
            set { }
        }

        public override bool IsSystem {
            get { return true; }
        }
    }
}
