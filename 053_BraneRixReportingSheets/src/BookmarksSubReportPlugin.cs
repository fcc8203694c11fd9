/*
 * Registers the bookmarks report part with the host, giving its category, name, identifier and
 * version, and creates a BookmarksSubReport on request.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using BraneRix.ReportingSheets.Properties;
using DataDynamics.ActiveReports;

namespace BraneRix.ReportingSheets
{
    public class BookmarksSubReportPlugin : ReportPartPlugin
    {
         #region ReportPartPlugin Members

         public override string Category
         {
             get { return BraneRix.CommonStrings.Strings.CategroryInformation; }
         }

         public override Image Thumbnail
         {
             get { return null; }
         }

         #endregion

        #region IReportPartPlugin Members

        /// <summary>
        /// The workspace argument is not used; the part reaches the bookmarks later through its
        /// Context.
        /// </summary>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new BookmarksSubReport();
        }

        public override string ID
        {
            get { return "BraneRix.ReportPart.Bookmarks"; }
        }

        public override string Name
        {
            get { return BraneRix.CommonStrings.Strings.Bookmarks; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        #endregion

        #region IPlugin Members

        /// <summary>
        /// Returns null, so this part offers no settings editor. Its content depends only on which
        /// bookmarks are marked for reports.
        /// </summary>
        public override System.Windows.Forms.Control CreateEditor()
        {
            return null;
        }

        #endregion
    }
}
