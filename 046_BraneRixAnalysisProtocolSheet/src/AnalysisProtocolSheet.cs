/*
 * Hosts an editor control for one analysis protocol inside a savable sheet and saves the edited
 * protocol back to the application's protocol store. Callers set Protocol and Action before
 * CreateUI runs. CreateUI uses the Action to start from a new empty protocol, a copy of the given
 * one, or the given protocol itself. Status changes from the control mark the sheet dirty. OnSave
 * applies the control's changes, asks for a name when the protocol has none, and clears the dirty
 * flag only after the store reports a successful save.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.AnalysisProtocolSheet.Resources;
using BraneRix.UI.Forms;
using EditAction = BraneRix.AnalysisProtocolSheet.AnalysisProtocolSheet.EditAction;
using System.Drawing;

namespace BraneRix.AnalysisProtocolSheet
{
    public class AnalysisProtocolSheet : SavableSheet
    {
        public enum EditAction
        {
            CreateNew = 0,
            CreateNewFrom = 1,
            Edit = 2
        }

        private IAnalysisProtocol _analysisProtocol;
        private EditAction _editAction;

        /// <summary>
        /// An empty name gives the sheet the localized default title for a new protocol.
        /// </summary>
        public AnalysisProtocolSheet(IWorkspace workspace, string name)
            : base(workspace, name == string.Empty ? Strings.NewAnalysisProtocol : name)
        {
            SheetTabColor = Color.LightSteelBlue;
        }

        public override Control CreateUI()
        {
            // Stays true only for Edit, the one action without a case below, so only an existing
            // protocol is opened with resume set.
            var resume = true;

            switch (_editAction)
            {
                case EditAction.CreateNew:
                    _analysisProtocol = Workspace.Application.AnalysisProtocolManager.Create(string.Empty);
                    resume = false;
                    break;
                // Needs Protocol to be set first, because it reads its description, category,
                // detector-failure setting and detector entries. The copy has an empty name, so
                // the first save asks for one.
                case EditAction.CreateNewFrom:
                    var newProtocol = Workspace.Application.AnalysisProtocolManager.Create(string.Empty, _analysisProtocol.Description,
                            _analysisProtocol.Category, _analysisProtocol.AllowDetectorFailures);
                    foreach (var detector in _analysisProtocol.DetectorEntries)
                        newProtocol.AddDetector(detector.Clone(true));
                    _analysisProtocol = newProtocol;
                    resume = false;
                    break;
            }
            var control = new AnalysisProtocolManager(_analysisProtocol, Workspace, resume) { Document = this };
            // Any status change from the editor marks the sheet as having unsaved changes.
            control.StatusChanged += _control_StatusChanged;
            Control = control;
            return control;
        }

        void _control_StatusChanged(object sender, EventArgs e)
        {
            MarkDirty();
        }

        public void ClearDirtyFlag()
        {
            base.ClearDirtyFlag();
        }

        public IAnalysisProtocol Protocol
        {
            get { return _analysisProtocol; }
            set
            {
                // A protocol with an empty name leaves the sheet title unchanged.
                if (value != null)
                {
                    _analysisProtocol = value;
                    if (!string.IsNullOrEmpty(_analysisProtocol.Name))
                        Name = _analysisProtocol.Name;
                }
                else
                {
                    _analysisProtocol = null;
                }
            }
        }

        public AnalysisProtocolSheet.EditAction Action
        {
            get { return _editAction; }
            set { _editAction = value; }
        }

        protected override void OnSave()
        {
            ((AnalysisProtocolManager)Control).ApplyChanges();
            if (_analysisProtocol == null || Control == null)
                return;

            // The control's active protocol is what gets saved, not the _analysisProtocol field.
            var activeProtocol = ((AnalysisProtocolManager)Control).ActiveProtocol;
            if (string.IsNullOrEmpty(activeProtocol.Name))
            {
                using (var dlg = new NameProtocolDialog())
                {
                    dlg.Name = activeProtocol.Name;
                    // If the dialog is cancelled, nothing is saved and the sheet stays dirty.
                    if (dlg.ShowDialog(Control) == DialogResult.OK)
                    {
                        activeProtocol.Name = dlg.Name;
                        SaveProtocol(activeProtocol);
                    }
                }
            }
            else
            {
                SaveProtocol(activeProtocol);
            }
        }

        private void SaveProtocol(IAnalysisProtocol protocol)
        {
            // A failed save throws with a localized message and leaves the dirty flag set.
            if (Workspace.Application.AnalysisProtocolManager.Protocols.Save(protocol))
                ClearDirtyFlag();
            else
                throw new Exception(Lorvitor.CommonStrings.Strings.Error_AnalysisProtocols_Adding);
        }

        public override ISheetPlugin Plugin
        {
            get { return new AnalysisProtocolSheetPlugin(); }

        }

        public override void Print()
        {
            // Control is only an AnalysisProtocolManager after CreateUI, so before that Print and
            // PageSetup do nothing.
            var container = Control as AnalysisProtocolManager;
            if (container != null)
                container.Print();
        }

        public override void PageSetup()
        {
            var container = Control as AnalysisProtocolManager;
            if (container != null)
                container.PageSetup();
        }

        public override bool CanPrint
        {
            get
            {
                return Control != null;
            }
        }

        public override bool IsLoaded { get { return true; } }

        public override int GroupCategory { get { return 500; } }
    }
}
