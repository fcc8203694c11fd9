/*
 * A user control that shows two lists: condition templates that can be added, and the conditions
 * currently active, with Add and Remove buttons. Initialize fills the available list once from
 * ConditionTemplates and the active list from ActiveConditions, then listens to the view model's
 * PropertyChanged. A button click or a double-click calls Add or Remove on the view model, which
 * reports back through PropertyChanged. "AvailableAdded" and "ActiveRemoved" rebuild the active
 * list, so that list always mirrors the view model and is never edited directly. Button enabled
 * states track whether each list has a selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using SelectConditions = BraneRix.ComponentModel.ViewModels.SelectConditions;
using SelectCondition = BraneRix.ComponentModel.ViewModels.SelectCondition;
using Lorvitor.ParameterLibrary.Models;

namespace BraneRix.UI.Forms.Controls
{
    public class ParametersConditionsControl : UserControl
    {
        private SelectConditions _vm;

        private IContainer components;
        private GroupBox groupBox1;
        private ListBox _availableList;
        private Button _addConditionButton;
        private GroupBox groupBox2;
        private ListBox _activeList;
        private Button _removeConditionButton;

        public ParametersConditionsControl()
        {
            InitializeComponent();
        }

        internal void Initialize(SelectConditions vm)
        {
            _vm = vm;
            // Runs while both lists are still empty, so both buttons start disabled.
            SetButtonStates();

            _vm.PropertyChanged += OnPropertyChanged;

            // The foreach casts each template to MethodCondition, so a template of another type
            // throws InvalidCastException here.
            foreach (MethodCondition c in _vm.ConditionTemplates)
            {
                _availableList.Items.Add(c);
            }

            PopulateActiveConditionsList();
        }

        private void PopulateActiveConditionsList()
        {
            // Clearing drops the current selection, so the SetButtonStates call that follows a
            // rebuild disables the Remove button.
            _activeList.Items.Clear();
            foreach (SelectCondition c in _vm.ActiveConditions)
            {
                _activeList.Items.Add(c);
            }
        }

        private void SetButtonStates()
        {
            _addConditionButton.Enabled = _availableList.SelectedItem != null;
            _removeConditionButton.Enabled = _activeList.SelectedItem != null;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored; the two selection notifications only refresh the
            // buttons.
            switch (e.PropertyName)
            {
                case "ActiveSelected":
                case "AvailableSelected":
                    SetButtonStates();
                    break;

                case "AvailableAdded":
                    PopulateActiveConditionsList();
                    SetButtonStates();
                    break;

                case "ActiveRemoved":
                    PopulateActiveConditionsList();
                    SetButtonStates();
                    break;
            }
        }

        private void OnSelectAvailableCondition(object sender, EventArgs e)
        {
            SetButtonStates();
        }

        private void OnSelectActiveCondition(object sender, EventArgs e)
        {
            SetButtonStates();
        }

        private void AddSelectedAvailable()
        {
            if (_availableList.SelectedItem == null)
            {
                return;
            }
            var c = (MethodCondition)_availableList.SelectedItem;
            // The active list is not touched here; it changes only when the view model raises
            // "AvailableAdded".
            _vm.Add(c);
            SetButtonStates();
        }

        private void RemoveSelectedActive()
        {
            if (_activeList.SelectedItem == null)
            {
                return;
            }
            // Removes by position, which works only because PopulateActiveConditionsList adds
            // items in the same order ActiveConditions enumerates them.
            _vm.Remove(_activeList.SelectedIndex);
            SetButtonStates();
        }

        private void OnAvailableDoubleClick(object sender, EventArgs e)
        {
            AddSelectedAvailable();
        }

        private void OnAddAvailable(object sender, EventArgs e)
        {
            AddSelectedAvailable();
        }

        private void OnRemoveActive(object sender, EventArgs e)
        {
            RemoveSelectedActive();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ParametersConditionsControl));
            groupBox1 = new GroupBox();
            _availableList = new ListBox();
            _addConditionButton = new Button();
            groupBox2 = new GroupBox();
            _activeList = new ListBox();
            _removeConditionButton = new Button();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.BackColor = Color.White;
            groupBox1.Controls.Add(_availableList);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // _availableList
            // 
            resources.ApplyResources(_availableList, "_availableList");
            _availableList.FormattingEnabled = true;
            _availableList.Name = "_availableList";
            _availableList.SelectedIndexChanged += OnSelectAvailableCondition;
            _availableList.DoubleClick += OnAvailableDoubleClick;
            // 
            // _addConditionButton
            // 
            resources.ApplyResources(_addConditionButton, "_addConditionButton");
            _addConditionButton.Name = "_addConditionButton";
            _addConditionButton.UseVisualStyleBackColor = true;
            _addConditionButton.Click += OnAddAvailable;
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.BackColor = Color.White;
            groupBox2.Controls.Add(_activeList);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // _activeList
            // 
            resources.ApplyResources(_activeList, "_activeList");
            _activeList.FormattingEnabled = true;
            _activeList.Name = "_activeList";
            _activeList.SelectedIndexChanged += OnSelectActiveCondition;
            // 
            // _removeConditionButton
            // 
            resources.ApplyResources(_removeConditionButton, "_removeConditionButton");
            _removeConditionButton.Name = "_removeConditionButton";
            _removeConditionButton.UseVisualStyleBackColor = true;
            _removeConditionButton.Click += OnRemoveActive;
            // 
            // ParametersConditionsControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(_removeConditionButton);
            Controls.Add(groupBox2);
            Controls.Add(_addConditionButton);
            Controls.Add(groupBox1);
            Name = "ParametersConditionsControl";
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
