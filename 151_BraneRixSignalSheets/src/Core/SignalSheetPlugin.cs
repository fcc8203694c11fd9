/*
 * Signal sheet plugin. It creates SignalSheet instances for a workspace, with or without a name.
 * At application level, Register adds the sheet's formatting editors and two default templates. At
 * workspace level, it keeps one SignalSheetsEntry per registered workspace and drops that entry
 * when the workspace unregisters.
 */
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Drawing;


namespace BraneRix.SignalSheets.Core
{
    public sealed class SignalSheetPlugin : SheetsPlugin, IAppAddin, IWorkspaceAddin
    {
        private List<SignalSheetsEntry> _entries = new List<SignalSheetsEntry>();
        public override string ID => "BraneRix.SignalSheet";

        public override string Name => Strings.SignalSheetName;

        /// <summary>
        /// A new Version object is built on each read.
        /// </summary>
        public override System.Version Version => new System.Version(2, 0, 0);

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new SignalSheet(workspace);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new SignalSheet(workspace, name);
        }

        public override Type SheetType
        {
            get
            {
                return typeof(SignalSheet);
            }
        }

        public override SheetCategory Category
        {
            get
            {
                return SheetCategory.SignalSheet;
            }
        }

        public override Image Thumbnail
        {
            get
            {
                // No thumbnail image is supplied for this sheet type.
                return null;
            }
        }

        public void Register(IApplication application)
        {
            application.FormattingEditors.Register(new AxisFormattingEditor());
            application.FormattingEditors.Register(new GroupAxisFormattingEditor());
            application.FormattingEditors.Register(new SignalFormattingEditor());
            application.FormattingEditors.Register(new SheetFormattingEditor());
            application.FormattingEditors.Register(new Signal3DFormattingEditor());
            application.FormattingEditors.Register(new WorkspaceFormattingEditor());
            application.FormattingEditors.Register(new DerivedSignalsFormattingEditor());

            application.Templates.AddDefaultTemplate(new AllSignalsTemplate());
            application.Templates.AddDefaultTemplate(new BlankSignalTemplate());
        }

        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            // Duplicates are not checked, so registering the same workspace twice adds two
            // entries.
            _entries.Add(new SignalSheetsEntry(workspace, menuService));
        }

        public void Unregister(IWorkspace workspace)
        {
            // The return right after Remove matters: the loop stops before enumerating the changed
            // list. Only the first matching entry is removed, and nothing happens if none matches.
            foreach (SignalSheetsEntry entry in _entries)
            {
                if (entry.Workspace == workspace)
                {
                    entry.Unregister();
                    _entries.Remove(entry);
                    return;
                }
            }
        }
    }
}
