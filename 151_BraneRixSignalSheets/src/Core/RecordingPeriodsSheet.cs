/*
 * A savable sheet that hosts a recording-periods control and, on save, copies that control's
 * periods into the workspace's fixed periods. The companion plugin creates it as a single-instance
 * sheet in the periods category, with either the default or a given name. CreateUI must run before
 * OnSave, because saving reads the control the UI created. The Periods property is a separate
 * store that the save path never reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Controls;

namespace BraneRix.SignalSheets.Core {
    public class RecordingPeriodsSheet : SavableSheet {


        /// <summary>
        /// Uses the localized default sheet name.
        /// </summary>
        public RecordingPeriodsSheet(IWorkspace workspace) : this(workspace, Strings.RecordingPeriodsName) {
            
        }

        public RecordingPeriodsSheet(IWorkspace workspace, string name) : base(workspace, name) {
            SheetTabColor = Color.PaleGreen;
        }

        public override SheetModel GetModel() {
            return null;
        }

        /// <summary>
        /// Requires that CreateUI has already set _periodsControls. The workspace receives whatever
        /// array the control returns.
        /// </summary>
        protected override void OnSave() {
            Workspace.Periods.FixedPeriods = _periodsControls.Periods;
        }

        public override void Activated() {
        
        }

        public override void Deactivated() {
        
        }

        /// <summary>
        /// Makes the base dirty-flag handling callable by any code that holds this sheet.
        /// </summary>
        public void MarkDirty() {
            base.MarkDirty();
        }

        public void ClearDirtyFlag() {
            base.ClearDirtyFlag();
        }

        #region Properties
        #region MdiChild Members

        /// <summary>
        ///     Gets a value indicating whether this <see cref="ISheet" /> is
        ///     currently loaded.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this <see cref="ISheet" /> is loaded; otherwise, <c>false</c>.
        /// </value>
        public override bool IsLoaded
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Plain field storage; neither OnSave nor CreateUI uses it.
        /// </summary>
        public Lorvitor.ComponentModel.RecordingPeriod[] Periods {
            get { return _periods; }
            set { _periods = value; }
        }


        #endregion

        #region UserControl Overridden Methods

        /// <summary>
        ///     Creates the user interface that is used to represent this instance.
        /// </summary>
        /// <returns>
        ///     The resulting <see cref="Control" /> that represents the UI.
        /// </returns>
        public override Control CreateUI() {
            // The control receives this sheet and the workspace. Each call replaces the field, so
            // OnSave reads from the latest control.
            _periodsControls = new RecordingPeriodsControl(this);
            _periodsControls.Dock = DockStyle.Fill;
            _periodsControls.BackColor = Color.WhiteSmoke;
            _periodsControls.Workspace = Workspace;
            return _periodsControls;
        }

        #endregion



        #region Private Fields

        private RecordingPeriodsControl _periodsControls;
        private RecordingPeriod[] _periods;

        #endregion

        public override ISheetPlugin Plugin
        {
            // Each access returns a new plugin instance.
            get { return new RecordingPeriodsSheetPlugin(); }
        }

        public override int GroupCategory { get { return 1000; } }
    }

    /// <summary>
    /// Builds RecordingPeriodsSheet instances, at most one per workspace by its instance count,
    /// with version 2.0.0 and no thumbnail.
    /// </summary>
    public sealed class RecordingPeriodsSheetPlugin : SheetsPlugin {
        public override string ID {
            get { return "BraneRix.PeriodSheet"; }
        }

        public override string Name {
            get { return Strings.RecordingPeriodsName; }
        }

        public override Version Version {
            get { return new Version(2, 0, 0); }
        }

        public override ISheet CreateSheet(IWorkspace workspace) {
            return new RecordingPeriodsSheet(workspace);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name) {
            return new RecordingPeriodsSheet(workspace, name);
        }

        public override Type SheetType {
            get { return typeof(RecordingPeriodsSheet); }
        }

        public override SheetCategory Category {
            get { return SheetCategory.Periods; }
        }

        public override InstanceCount InstanceCount {
            get { return InstanceCount.Singleton; }
        }

        public override Image Thumbnail {
            get { return null; }
        }
    }

}
