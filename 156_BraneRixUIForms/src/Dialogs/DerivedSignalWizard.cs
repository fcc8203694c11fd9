/*
 * Builds a wizard that derives new signals from a workspace's recording and, when asked, adds them
 * to that recording and its active signal sheet. The constructor turns the caller's input into a
 * signal list and creates one DerivedSignalBridge that every page shares, so each page sees the
 * choices made on the others. OnApply reads the derived signals back from that bridge.
 */
using System;
using System.Collections.Generic;
using Exceptions = BraneRix.UI.Forms.Resources.Exceptions;
using System.Windows.Forms;
using BraneRix.UI.Forms.Settings;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    using CommonStrings = BraneRix.CommonStrings.Strings;
    /// <summary>
    /// A Wizard that lets users create a derived signal from within Application Software. 
    /// </summary>
    public class DerivedSignalWizard : WizardDialog
    {
        private ComponentModel.IWorkspace _workspace;
        private bool _insertIntoRecording;
        private DerivedSignalBridge _bridge;
        /// <summary>
        /// Stays empty when the constructor's input is neither one ISignal nor an ISignal array,
        /// for example the null passed by the shorter constructors.
        /// </summary>
        private System.Collections.Generic.List<ComponentModel.ISignal> _inputSignals = new List<ISignal>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DerivedSignalWizard"/> class.
        /// </summary>
        public DerivedSignalWizard(ComponentModel.IWorkspace workspace, object inputSignals, bool insertIntoRecording)
        {
            this.Text = CommonStrings.NewDerivedSignal;
            _workspace = workspace;
            if (inputSignals is BraneRix.ComponentModel.ISignal)
            {
                this._inputSignals.Add(inputSignals as BraneRix.ComponentModel.ISignal);
            }
            else if (inputSignals is BraneRix.ComponentModel.ISignal[])
            {
                this._inputSignals.AddRange(inputSignals as BraneRix.ComponentModel.ISignal[]);
            }
            _insertIntoRecording = insertIntoRecording;
            // A null workspace or one with no recording ends construction here, before the bridge
            // or any page is created.
            if (_workspace == null || _workspace.Recording == null)
            {
                throw new ArgumentNullException(Exceptions.RecordingNotSet);
            }

            _bridge = new DerivedSignalBridge();
            // ToArray gives the bridge its own array, so later changes to _inputSignals do not
            // reach it.
            _bridge.InputSignals = _inputSignals.ToArray();
            _bridge.EpochSize = _workspace.EpochSize;

            // With signals given, for example one ISignal, the wizard has only the derivation
            // page; with none it opens on the input page first.
            if (_inputSignals.Count == 0)
            {
                Wizard.AddWizardPage(new DerivedSignalInputPage(_workspace.Recording, _bridge));
            }

            Wizard.AddWizardPage(new DerivedSignalPage(_workspace, _bridge));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DerivedSignalWizard"/> class.
        /// </summary>
        public DerivedSignalWizard(ComponentModel.IWorkspace workspace, bool insertIntoRecording)
            : this(workspace, null, insertIntoRecording)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DerivedSignalWizard"/> class.
        /// </summary>
        public DerivedSignalWizard(ComponentModel.IWorkspace workspace)
            : this(workspace, null, false)
        {
        }

        /// <summary>
        /// Called after Apply is called
        /// </summary>
        public override void OnApply()
        {
            // Nothing is inserted unless the wizard was created with insertIntoRecording true; the
            // one-argument constructor always passes false.
            if (_insertIntoRecording &&
                _bridge != null &&
                _workspace.Recording != null)
            {
                BraneRix.ComponentModel.ISignal[] signals = _bridge.DerivedSignals;
                BraneRix.ComponentModel.ISignalView view;
                foreach (BraneRix.ComponentModel.ISignal signal in signals)
                {
                    _workspace.Logger.Info(String.Format(CommonStrings.DerivedSignalAdded, signal.Label), "workspace");
                    // Each signal joins the recording before, and outside, the sheet transaction
                    // below; the sheet steps run only while a sheet is active.
                    _workspace.Recording.Signals.Add(signal);
                    // Add derived signal to active sheet only			
                    if (_workspace.ActiveSignalSheet != null)
                    {
                        // The transaction groups adding the signal to the sheet and auto-scaling
                        // its view, and it is ended even when no view is found.
                        _workspace.ActionManager.BeginTransaction("Add Derived Signal");
                        _workspace.ActiveSignalSheet.Add(signal);
                        // Get view
                        view = _workspace.ActiveSignalSheet.SignalCanvas.GetView(signal);
                        if (view != null)
                        {
                            view.AutoScale();
                        }
                        _workspace.ActionManager.EndTransaction();
                        // Redraw sheet
                        if (view != null)
                        {
                            // Redraw runs only after EndTransaction, once both the sheet change
                            // and the scaling have been made.
                            view.Redraw();
                        }
                    }
                }

            }
        }

        protected override int HelpID
        {
            get
            {
                return 1045;
            }
        }
    }
}
