/*
 * Base for menu commands that reflect the active signal sheet. When the active document changes,
 * the StatusChanged subscription moves from the old sheet to the new one. Both that change and
 * every later status change of the active sheet trigger UpdateUI.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.Viewer
{
    public abstract class SignalSheetPropertiesCommand : MenuCommand
    {
        public SignalSheetPropertiesCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            // Sheets that are not signal sheets cast to null and are not subscribed.
            ISignalSheet newVal = newDocument as ISignalSheet;
            ISignalSheet oldVal = oldDocument as ISignalSheet;

            if (oldVal != null)
                oldVal.StatusChanged -= new EventHandler<SignalSheetArgs>(OnSheetStatusChanged);

            if (newVal != null)
                newVal.StatusChanged += new EventHandler<SignalSheetArgs>(OnSheetStatusChanged);

            base.UpdateUI();
        }

        void OnSheetStatusChanged(object sender, SignalSheetArgs args)
        {
            base.UpdateUI();
        }
    }
}
