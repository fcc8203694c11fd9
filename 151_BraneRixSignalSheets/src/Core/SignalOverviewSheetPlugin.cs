using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Core {
    /// <summary>
    ///     A plugin that defines <see cref="SignalOverviewSheet" /> sheets.
    /// </summary>
    public sealed class SignalOverviewSheetPlugin : SheetsPlugin, IAppAddin {
        #region ISheetPlugin Interface

        /// <summary>
        ///     Gets the id for this plugin.
        /// </summary>
        /// <value>
        ///     The id for this plugin.
        /// </value>
        public override string ID => "BraneRix.OverviewSheet";

        /// <summary>
        ///     Gets the name for this plugin.
        /// </summary>
        /// <value>
        ///     The name for this plugin.
        /// </value>
        public override string Name {
            get { return Strings.OverviewSheetName; }
        }

        /// <summary>
        ///     Gets the version for this plugin.
        /// </summary>
        /// <value>
        ///     The version for this plugin.
        /// </value>
        public override Version Version {
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        ///     Creates a new <see cref="SignalOverviewSheet" /> for the given workspace.
        /// </summary>
        /// <returns>
        ///     The new sheet.
        /// </returns>
        public override ISheet CreateSheet(IWorkspace workspace) {
            // The parameterless overload creates an unnamed sheet.
            return new SignalOverviewSheet(workspace, string.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name) {
            return new SignalOverviewSheet(workspace, name);
        }

        /// <summary>
        ///     Gets the type of the sheet that <see cref="CreateSheet(IWorkspace)" /> creates;
        ///     </summary>
        /// <value>
        ///     The type of the sheet.
        /// </value>
        public override Type SheetType {
            get { return typeof (SignalOverviewSheet); }
        }

        /// <summary>
        ///     Gets the sheet name placement in names list.
        /// </summary>
        /// <value>
        ///     The sheet category.
        /// </value>
        public override SheetCategory Category {
            get { return SheetCategory.Overview; }
        }

        /// <summary>
        ///     Gets the thumbnail for the sheet.
        /// </summary>
        /// <value>
        ///     The thumbnail.
        /// </value>
        public override Image Thumbnail {
            get { return null; }
        }

        #endregion


        #region IAppAddin Members

        /// <summary>
        ///     Called when the addin is to be created.
        /// </summary>
        public void Register(IApplication application) {
            // Registration adds the blank overview template when an application is supplied; null
            // is ignored.
            if (application != null) {
                application.Templates.AddDefaultTemplate(new BlankOverviewTemplate());
            }
        }

        #endregion

    }
}
