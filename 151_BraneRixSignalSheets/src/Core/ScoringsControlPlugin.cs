using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    ///     A specialization of <see cref="TaskWindowPlugin"/> that provides UI for
    ///     editing <see cref="Lorvitor.ComponentModel.IScoring"/> of the current 
    ///     <see cref="IWorkspace"/>.
    /// </summary>
    public sealed class ScoringsControlPlugin : TaskWindowPlugin, IWorkspaceAddin
    {
        #region IWorkspaceAddin Interface

        /// <summary>
        ///     See <see cref="IWorkspaceAddin.Register"/> for more information.
        /// </summary>
        public void Register(IWorkspace workspace, IMenuService menuService)
        {
            // One entry is kept per registered workspace; it holds the workspace and menu service
            // until Unregister.
            ScoringsEntry entry = new ScoringsEntry(workspace, menuService);
            _scoringEntries.Add(entry);
        }

        /// <summary>
        ///     See <see cref="IWorkspaceAddin.Unregister"/> for more information.
        /// </summary>
        public void Unregister(IWorkspace workspace)
        {
            // Only the first entry for a workspace is removed; breaking right after Remove avoids
            // continuing to enumerate a changed list.
            foreach(ScoringsEntry entry in _scoringEntries)
            {
                if (entry.Workspace == workspace)
                {
                    entry.Unregister();
                    _scoringEntries.Remove(entry);
                    break;
                }
            }
        }
        #endregion

        #region TaskWindowPlugin Abstract Methods

        /// <summary>
        ///     Creates the <see cref="Control" /> user interface that is associated with this plugin.
        /// </summary>
        /// <param name="workspace">The <see cref="IWorkspace" /> that contains this plugin.</param>
        /// <returns>
        ///     The resulting <see cref="Control" /> that represents the UI, or <c>null</c>, if
        ///     the plugin does not user interface at all.
        /// </returns>
        public override Control CreateControl(IWorkspace workspace)
        {
            // Without scorings on the recording no control is shown.
            if (workspace.Recording.Scorings == null)
            {
                return null;
            }
            ScoringsEntry entry;
            if (_scoringEntries.Count > 0)
            {
                // The most recently registered entry for the passed-in workspace is used.
                entry = _scoringEntries.FindLast(delegate(ScoringsEntry e) { return e.Workspace == workspace; });
            }
            else
            {
                entry = null;
            }
            if (entry == null)
            {
                return null;
            }
            return entry.CreateControl();
        }

        /// <summary>
        ///     Gets the <see cref="Image" /> that represents this plugin.
        /// </summary>
        /// <value>
        ///     The <see cref="Image" /> that represents this plugin.
        /// </value>
        public override Image Image
        {
            get { return Images.Markers; }
        }

        /// <summary>
        ///     Gets the identifier that identifies this plugin.
        /// </summary>
        /// <value>
        ///     The identifier that identifies this plugin.
        /// </value>
        public override string ID
        {
            get { return "BraneRix.ScoringSelection"; }
        }

        /// <summary>
        ///     Gets the name that this plugin is known by.
        /// </summary>
        /// <value>
        ///     The name that this plugin is known by.
        /// </value>
        public override string Name
        {
            get { return Strings.Scorings; }
        }

        /// <summary>
        ///     Gets a value indicating if this plugin is created by default when a new window for
        ///     a <see cref="TaskWindow" /> is created.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this plugin should be created by default; otherwise, <c>false</c>.
        /// </value>
        public override bool Default
        {
            get { return false; }
        }

        /// <summary>
        ///     Gets the order of the plugin inside a <see cref="TaskWindow" />.
        /// </summary>
        /// <value>
        ///     The task window order.
        /// </value>
        public override int TaskWindowOrder
        {
            // Order 3 places scorings after periods.
            get { return 3; }
        }


        #endregion

        private readonly List<ScoringsEntry> _scoringEntries = new List<ScoringsEntry>();
    }
}
