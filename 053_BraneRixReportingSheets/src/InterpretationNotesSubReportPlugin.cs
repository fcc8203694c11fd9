/*
 * Registers the interpretation notes report part with the plugin host under a fixed identifier, a
 * localized name and the information category, with no thumbnail and version 1.0.0.
 * CreateReportPart builds a new InterpretationNotesSubReport on each call. CreateEditor returns
 * null, so the part offers no settings editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    public class InterpretationNotesSubReportPlugin : ReportPartPlugin
    {
        #region Plugin Members

        /// <inheritdoc/>
        public override string Category
        {
            get { return Strings.CategoryInformation; }
        }

        /// <inheritdoc/>
        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return null;
            }
        }

        /// <inheritdoc/>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            return new InterpretationNotesSubReport();
        }

        #endregion Plugin Members


        #region PluginBase Members

        /// <inheritdoc/>
        public override string ID
        {
            // A constant ID, unlike the localized Name, so the part can be matched in any
            // language.
            get { return "BraneRix.ReportPart.InterpretationNotes"; }
        }

        /// <inheritdoc/>
        public override string Name
        {
            get { return Strings.InterpertationNotes; }
        }

        /// <inheritdoc/>
        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <inheritdoc/>
        public override Control CreateEditor()
        {
            return null;
        }
        #endregion
    }
}
