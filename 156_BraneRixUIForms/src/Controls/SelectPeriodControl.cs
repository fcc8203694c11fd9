/*
 * Shows a period picker combo and a read-only description of the active period. Initialize binds
 * the combo to the view model, fills the description and subscribes to PropertyChanged.
 * Uninitialize removes that subscription and needs a prior Initialize, because _vm is null until
 * then. The description is refreshed only when "Active" changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Controls
{
    public class SelectPeriodControl : UserControl
    {
        private SelectPeriod _vm;

        private IContainer components;
        private Label label1;
        private TextBox _descriptionTextBox;
        private Label label2;
        private SelectPeriodCombo _selectPeriodControl;

        public SelectPeriodControl()
        {
            InitializeComponent();

            // Set after InitializeComponent, so it replaces the label text from the resources.
            label2.Text = Strings.Description;
        }

        internal void Initialize(SelectPeriod vm)
        {
            _vm = vm;
            _selectPeriodControl.Initialize(vm);
            UpdateDescription();

            _vm.PropertyChanged += OnPropertyChanged;
        }

        internal void Uninitialize()
        {
            _vm.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes leave the description untouched.
            if (e.PropertyName == "Active")
            {
                UpdateDescription();
            }
        }

        private void UpdateDescription()
        {
            // Throws NullReferenceException if ActiveItem is null.
            _descriptionTextBox.Text = _vm.ActiveItem.Description;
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
            var resources = new ComponentResourceManager(typeof(SelectPeriodControl));
            label1 = new Label();
            _descriptionTextBox = new TextBox();
            label2 = new Label();
            _selectPeriodControl = new SelectPeriodCombo();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _descriptionTextBox
            // 
            _descriptionTextBox.BackColor = Color.White;
            resources.ApplyResources(_descriptionTextBox, "_descriptionTextBox");
            _descriptionTextBox.Name = "_descriptionTextBox";
            _descriptionTextBox.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // _selectPeriodControl
            // 
            _selectPeriodControl.BackColor = Color.White;
            _selectPeriodControl.DropDownStyle = ComboBoxStyle.DropDownList;
            _selectPeriodControl.FormattingEnabled = true;
            resources.ApplyResources(_selectPeriodControl, "_selectPeriodControl");
            _selectPeriodControl.Name = "_selectPeriodControl";
            // 
            // SelectPeriodControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(_selectPeriodControl);
            Controls.Add(label2);
            Controls.Add(_descriptionTextBox);
            Controls.Add(label1);
            Name = "SelectPeriodControl";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
