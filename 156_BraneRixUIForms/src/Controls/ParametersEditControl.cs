/*
 * Lets the user pick a calculation method from a drop-down and fill in its arguments through modal
 * dialogs, keeping the pick and every entered value on a CustomParameterVm. Initialize must run
 * once after construction. It loads the combo, ties the combo's selection to the view model's
 * Active method, and listens for the view model's property changes to refresh the definition,
 * example and formatting button. Whenever the Document changes, a fresh link label is built and
 * the document's selection requests are wired to dialogs. Each dialog's Applied handler writes a
 * MethodArgument into Active.Arguments, and its RequestClose handler uninitializes and closes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using BraneRix.UI.Forms.Dialogs;
using ValueSelection = BraneRix.ComponentModel.ViewModels.ValueSelection;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using SelectConditions = BraneRix.ComponentModel.ViewModels.SelectConditions;
using SelectFormatting = BraneRix.ComponentModel.ViewModels.SelectFormatting;

namespace BraneRix.UI.Forms.Controls
{
    public class ParametersEditControl : UserControl
    {
        /// <summary>
        /// Set only in Initialize; every handler below reads and writes the method choice and
        /// arguments through it.
        /// </summary>
        private CustomParameterVm                                              _vm;
        private LinkLabel                                                      _methodLinkLabel;
        private MethodModels                                                   _methodModels;
        /// <summary>
        /// Passed to each SelectConditions view model, unused by this control itself.
        /// </summary>
        private Func<string, MethodArguments, string>                          _present;
        private System.ComponentModel.IContainer                               components;
        private System.Windows.Forms.ComboBox                                  _methodSelectionCombo;
        private System.Windows.Forms.Button                                    _addConditionButton;
        private System.Windows.Forms.Panel                                     _methodPanel;
        private System.Windows.Forms.Panel                                     panel2;
        private System.Windows.Forms.TextBox                                   _exampleTextBox;
        private System.Windows.Forms.TextBox                                   _definitionTextBox;
        private System.Windows.Forms.Button                                    _addFormattingButton;

        public ParametersEditControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call exactly once before use: each call adds combo items and handlers again, so a second
        /// call would duplicate the list and every subscription.
        /// </summary>
        public void Initialize(CustomParameterVm defineParameter, Func<string, MethodArguments, string> present)
        {
            _vm            = defineParameter;
            _present       = present;
            _methodModels  = new MethodModels();
            
            // When a listed model has the same Uid as the view model's Active method, the Active
            // instance is added in its place, so the combo holds that exact object and the
            // reference compare further down can match it.
            foreach (var model in _methodModels.ListSorted())
            {
                if (_vm.Active != null && _vm.Active.Uid == model.Uid)
                {
                    _methodSelectionCombo.Items .Add(_vm.Active);
                }
                else
                {
                    _methodSelectionCombo.Items.Add(model);
                }
            }

            // The combo is the only place that writes Active from the user's choice.
            _methodSelectionCombo.SelectedValueChanged += (sender, e) => { _vm.Active = (MethodModel)_methodSelectionCombo.SelectedItem; };

            _vm.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(CustomParameterVm.Document):
                        SetAndWireDefinition();
                        UpdateFormatsButtonState();
                        break;

                    // Matched by literal string, so renaming the Example property will silently
                    // stop this refresh.
                    case "Example":
                        UpdateExample();
                        break;

                    case nameof(CustomParameterVm.Definition):
                        UpdateDefinition();
                        break;
                }
            };

            // Kept before the combo is touched, because the selection handler overwrites Active as
            // soon as SelectedIndex changes.
            var first = _vm.Active;

            // Initialize the selection here to get the ball rolling (without always setting the item)
            // This makes sure the SelectedValueChanged event gets triggered even if Active is already the first item
            // but if it's something else it's set right away.
            _methodSelectionCombo.SelectedIndex = 0;
            if (first == null)
            {
                return;
            }

            // If Active is already item 0, setting SelectedItem to it would not change the
            // selection and the handler would not fire again, so the combo first jumps to the last
            // item; e.g. with three items it goes 0, then 2, then back to 0.
            if (_methodSelectionCombo.SelectedItem == first)
            {
                _methodSelectionCombo.SelectedIndex = _methodSelectionCombo.Items.Count - 1;
            }
            _methodSelectionCombo.SelectedItem = first;
        }

        private void UpdateFormatsButtonState()
        {
            // Shown only when more than one format applies to the active method's output type;
            // with zero or one there is nothing to choose.
            _addFormattingButton.Visible = MethodFormats.ApplicableTo(_vm.Active.OutputType).Count() > 1;
        }

        private void UpdateExample()
        {
            // Unlike the definition refresh, this tolerates no method being selected.
            if (_vm.Active != null)
            {
                _exampleTextBox.Text = _vm.Active.Example;
            }
        }

        private void UpdateDefinition()
        {
            _definitionTextBox.Text = _vm.Active.Definition;
        }

        // public for testing purposes.
        public void InitializeOrUpdateLinkLabel()
        {
            // Removes the previous document's label from the panel so each Document gets a fresh
            // label rather than a stacked second one.
            if (null != _methodLinkLabel)
            {
                _methodPanel.Controls.Remove(_methodLinkLabel);
            }

            _methodLinkLabel = new LinkLabel();
            _methodPanel.Controls.Add(_methodLinkLabel);

            // link label
            _methodLinkLabel.AutoSize  =             true                      ;
            _methodLinkLabel.Font      =             new System.Drawing.Font(@"Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            // Starts with an empty link area; the document populating the label decides what
            // becomes clickable.
            _methodLinkLabel.LinkArea  =             new LinkArea(0, 0)        ;
            _methodLinkLabel.Location  =             new System.Drawing.Point(12, 11);
            _methodLinkLabel.Margin    =             new System.Windows.Forms.Padding(2, 0, 2, 0);
            _methodLinkLabel.Name      =             @"_methodLinkLabel"       ;
            _methodLinkLabel.Size      =             new System.Drawing.Size(16, 18);
            _methodLinkLabel.TabIndex  =             8                         ;
        }

        /// <summary>
        /// Runs on every Document change: rebuilds the label, lets the document fill it, then turns
        /// each selection request from that document into a modal dialog. Every request carries the
        /// argument uid in e.Data.
        /// </summary>
        private void SetAndWireDefinition()
        {
            InitializeOrUpdateLinkLabel();
            _vm.Document.Populate(_methodLinkLabel);
            
            _vm.Document.RequestSignalSelection += (sender, e) =>
            {
                var selectionVm = _vm.SignalSelectionFor(e.Data);
                var dialog        = new SelectSignalDialog { StartPosition = FormStartPosition.CenterParent};
                dialog.Initialize(selectionVm);

                // Subscribed before ShowDialog, which blocks until the dialog closes. The single
                // chosen signal is wrapped in a one-element array.
                selectionVm.Applied += (s, args) =>
                {
                    var definitionArg = new MethodArgument(e.Data, MethodArgument.ArgType.Signal, new [] { args.Data });
                    _vm.Active.Arguments.Set(definitionArg);
                };

                // Uninitialize comes before Close, the same order used by every dialog in this
                // control.
                selectionVm.RequestClose += (s, args) => 
                {
                    dialog.Uninitialize();
                    dialog.Close(); 
                };

                dialog.ShowDialog();
            };

            _vm.Document.RequestMarkerSelection += (sender, e) =>
            {
                var selectionVm = _vm.MarkerSelectionFor(e.Data);
                var dialog        = new SelectMarkersDialog { StartPosition = FormStartPosition.CenterParent };
                // The second argument is passed as false; its meaning is defined by
                // SelectMarkersDialog.
                dialog.Initialize(selectionVm, false);

                selectionVm.Applied += (s, args) =>
                {
                    // The marker selection is passed on as it stands, not wrapped like the signal.
                    var definitionArg = new MethodArgument(e.Data, MethodArgument.ArgType.Marker, args.Data);
                    _vm.Active.Arguments.Set(definitionArg);
                };

                selectionVm.RequestClose += (s, args) => 
                {
                    dialog.Uninitialize();
                    dialog.Close();
                };

                dialog.ShowDialog();
            };

            _vm.Document.RequestSecondsSelection += (sender, e) =>
            {
                // If no argument is stored yet for the uid, arg is null and the null-conditional
                // gives the dialog a null starting value; otherwise the first stored value is
                // edited.
                var arg = _vm.Active.Arguments[e.Data];
                var vm  = new ValueSelection(arg?.Values[0], Validators.Float, Converters.Float);

                ActiveValueSelectionDialog(e.Data, vm, Strings.SelectDuration, Strings.DurationInSeconds, MethodArgument.ArgType.Seconds);
            };

            _vm.Document.RequestPositiveValueSelection += (sender, e) =>
            {
                var arg = _vm.Active.Arguments[e.Data];
                // Differs from the seconds and plain value cases only in the validator, which
                // accepts positive floats, and in the argument type written back.
                var vm  = new ValueSelection(arg?.Values[0], Validators.PositiveFloat, Converters.Float);

                ActiveValueSelectionDialog(e.Data, vm, Strings.SelectValue, Strings.Value, MethodArgument.ArgType.PositiveValue);
            };

            _vm.Document.RequestValueSelection += (sender, e) =>
            {
                var arg = _vm.Active.Arguments[e.Data];
                var vm  = new ValueSelection(arg?.Values[0], Validators.Float, Converters.Float);

                ActiveValueSelectionDialog(e.Data, vm, Strings.SelectValue, Strings.Value, MethodArgument.ArgType.Value);
            };


            _vm.Document.RequestPeriodSelection += (sender, e) =>
            {
                var arg = _vm.Active.Arguments[e.Data];
                var vm  = new SelectPeriod(arg?.Values[0]);

                var dialog = new SelectPeriodDialog { StartPosition = FormStartPosition.CenterParent };
                dialog.Initialize(vm);

                vm.Applied += (s, args) =>
                {
                    // The chosen period is stored as its string form, since arguments hold string
                    // values.
                    var definitionArg = new MethodArgument(e.Data, MethodArgument.ArgType.Period, new [] { args.Data.ToString() });
                    _vm.Active.Arguments.Set(definitionArg);
                };

                vm.RequestClose += (s, args) =>
                {
                    dialog.Uninitialize();
                    dialog.Close();
                };

                dialog.ShowDialog();
            };
        }

        /// <summary>
        /// Shared by the seconds, positive value and value requests. It shows a
        /// ValueSelectionDialog titled with title and labelled with selection, and on Apply stores
        /// the accepted value under uid with argType.
        /// </summary>
        private void ActiveValueSelectionDialog(string uid, ValueSelection vm, string title, string selection, MethodArgument.ArgType argType)
        {
            var dialog = new ValueSelectionDialog { StartPosition = FormStartPosition.CenterParent };
            dialog.Initialize(vm, title, selection);

            vm.Applied += (s, args) =>
            {
                // Convert.ToString turns the converted result back into text; the argument keeps
                // only this single string value.
                var definitionArg = new MethodArgument(uid, argType, new [] { Convert.ToString(args.Data) });
                _vm.Active.Arguments.Set(definitionArg);
            };

            vm.RequestClose += (s, args) =>
            {
                dialog.Uninitialize();
                dialog.Close();
            };


            dialog.ShowDialog();
        }

        private void OnConditionsClick(object sender, EventArgs e)
        {
            // The dialog works against the current Active method together with the presenter
            // function from Initialize.
            var selectionVm = new SelectConditions(_vm.Active, _present);
            var dialog      = new SelectConditionsDialog { StartPosition = FormStartPosition.CenterParent };
            dialog.Initialize(selectionVm);

            selectionVm.Applied                 += (s, args) =>
            {
                // The active condition uids are computed from the whole view model, not just the
                // active method, and replace the method's current set.
                _vm.Active.Arguments.SetActiveConditionsUids(selectionVm.CreateActiveUids(_vm));
            };

            selectionVm.RequestClose += (s, args) => 
            {
                dialog.Uninitialize();
                dialog.Close();
            };
            dialog.ShowDialog();
        }

        private void OnFormattingClick(object sender, EventArgs e)
        {
            var selectionVm = new SelectFormatting(_vm.Active);
            var dialog      = new SelectFormattingDialog { StartPosition = FormStartPosition.CenterParent };
            dialog.Initialize(selectionVm);

            selectionVm.Applied                 += (s, args) =>
            {
                // Only the format picked in the dialog is applied; the method's arguments are left
                // alone.
                _vm.Active.UpdateFormatting(selectionVm.ActiveFormat);
            };

            selectionVm.RequestClose += (s, args) =>
            {
                dialog.Uninitialize();
                dialog.Close();
            };

            dialog.ShowDialog();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's container only on an explicit dispose; the base then releases
            // the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersEditControl));
            this._methodSelectionCombo = new System.Windows.Forms.ComboBox();
            this._addConditionButton = new System.Windows.Forms.Button();
            this._methodPanel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._exampleTextBox = new System.Windows.Forms.TextBox();
            this._definitionTextBox = new System.Windows.Forms.TextBox();
            this._addFormattingButton = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _methodSelectionCombo
            // 
            this._methodSelectionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._methodSelectionCombo, "_methodSelectionCombo");
            this._methodSelectionCombo.FormattingEnabled = true;
            this._methodSelectionCombo.Name = "_methodSelectionCombo";
            // 
            // _addConditionButton
            // 
            resources.ApplyResources(this._addConditionButton, "_addConditionButton");
            this._addConditionButton.Name = "_addConditionButton";
            this._addConditionButton.UseVisualStyleBackColor = true;
            this._addConditionButton.Click += new System.EventHandler(this.OnConditionsClick);
            // 
            // _methodPanel
            // 
            resources.ApplyResources(this._methodPanel, "_methodPanel");
            this._methodPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._methodPanel.Name = "_methodPanel";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this._exampleTextBox);
            this.panel2.Name = "panel2";
            // 
            // _exampleTextBox
            // 
            resources.ApplyResources(this._exampleTextBox, "_exampleTextBox");
            this._exampleTextBox.BackColor = System.Drawing.Color.White;
            this._exampleTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._exampleTextBox.Name = "_exampleTextBox";
            this._exampleTextBox.ReadOnly = true;
            // 
            // _definitionTextBox
            // 
            resources.ApplyResources(this._definitionTextBox, "_definitionTextBox");
            this._definitionTextBox.BackColor = System.Drawing.Color.White;
            this._definitionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._definitionTextBox.Name = "_definitionTextBox";
            this._definitionTextBox.ReadOnly = true;
            // 
            // _addFormattingButton
            // 
            resources.ApplyResources(this._addFormattingButton, "_addFormattingButton");
            this._addFormattingButton.Name = "_addFormattingButton";
            this._addFormattingButton.UseVisualStyleBackColor = true;
            this._addFormattingButton.Click += new System.EventHandler(this.OnFormattingClick);
            // 
            // ParametersEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._addFormattingButton);
            this.Controls.Add(this._definitionTextBox);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this._methodPanel);
            this.Controls.Add(this._addConditionButton);
            this.Controls.Add(this._methodSelectionCombo);
            this.Name = "ParametersEditControl";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
