using System;
using System.Windows.Forms;

using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.DataSpreadSheet.Resources;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Collections.Generic;
namespace BraneRix.DataSpreadSheet
{
    public partial class BoutTypesWizardPage 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoutTypesWizardPage));
            this.group = new System.Windows.Forms.GroupBox();
            this._liesInCheckBox = new System.Windows.Forms.RadioButton();
            this._overlapsIntervalButton = new System.Windows.Forms.RadioButton();
            this._endsinCheckBox = new System.Windows.Forms.RadioButton();
            this._startsinCheckBox = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this._sleepStagesListView = new System.Windows.Forms.ListView();
            this._labelHeader = new System.Windows.Forms.ColumnHeader();
            this._typeHeader = new System.Windows.Forms.ColumnHeader();
            this._markerFilterDescriptionUI = new BraneRix.UI.Forms.Controls.MarkerFilterDescriptionUI();
            this.group.SuspendLayout();
            this.SuspendLayout();
            // 
            // group
            // 
            resources.ApplyResources(this.group, "group");
            this.group.Controls.Add(this._liesInCheckBox);
            this.group.Controls.Add(this._overlapsIntervalButton);
            this.group.Controls.Add(this._endsinCheckBox);
            this.group.Controls.Add(this._startsinCheckBox);
            this.group.Name = "group";
            this.group.TabStop = false;
            // 
            // _liesInCheckBox
            // 
            resources.ApplyResources(this._liesInCheckBox, "_liesInCheckBox");
            this._liesInCheckBox.Name = "_liesInCheckBox";
            this._liesInCheckBox.UseVisualStyleBackColor = true;
            this._liesInCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _overlapsIntervalButton
            // 
            resources.ApplyResources(this._overlapsIntervalButton, "_overlapsIntervalButton");
            this._overlapsIntervalButton.Name = "_overlapsIntervalButton";
            this._overlapsIntervalButton.UseVisualStyleBackColor = true;
            this._overlapsIntervalButton.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _endsinCheckBox
            // 
            resources.ApplyResources(this._endsinCheckBox, "_endsinCheckBox");
            this._endsinCheckBox.Name = "_endsinCheckBox";
            this._endsinCheckBox.UseVisualStyleBackColor = true;
            this._endsinCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _startsinCheckBox
            // 
            resources.ApplyResources(this._startsinCheckBox, "_startsinCheckBox");
            this._startsinCheckBox.Name = "_startsinCheckBox";
            this._startsinCheckBox.UseVisualStyleBackColor = true;
            this._startsinCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _sleepStagesListView
            // 
            resources.ApplyResources(this._sleepStagesListView, "_sleepStagesListView");
            this._sleepStagesListView.CheckBoxes = true;
            this._sleepStagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelHeader,
            this._typeHeader});
            this._sleepStagesListView.Name = "_sleepStagesListView";
            this._sleepStagesListView.UseCompatibleStateImageBehavior = false;
            this._sleepStagesListView.View = System.Windows.Forms.View.Details;
            this._sleepStagesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._sleepStagesListView_ItemChecked);
            // 
            // _labelHeader
            // 
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            // 
            // _typeHeader
            // 
            resources.ApplyResources(this._typeHeader, "_typeHeader");
            // 
            // _markerFilterDescriptionUI
            // 
            resources.ApplyResources(this._markerFilterDescriptionUI, "_markerFilterDescriptionUI");
            this._markerFilterDescriptionUI.Label = "Events:";
            this._markerFilterDescriptionUI.Name = "_markerFilterDescriptionUI";
            this._markerFilterDescriptionUI.Relation = Lorvitor.ComponentModel.Period.Relation.Overlaps;
            // 
            // BoutTypesWizardPage
            // 
            this.Controls.Add(this._markerFilterDescriptionUI);
            this.Controls.Add(this._sleepStagesListView);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.group);
            this.Name = "BoutTypesWizardPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.MarkerTypesWizardPage_Load);
            this.group.ResumeLayout(false);
            this.group.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        GroupBox group;
        RadioButton _endsinCheckBox;
        RadioButton _startsinCheckBox;
        Label label2;
        RadioButton _overlapsIntervalButton;
        ListView _sleepStagesListView;
        RadioButton _liesInCheckBox;

        private MarkerFilterDescriptionUI _markerFilterDescriptionUI;
        private ColumnHeader _labelHeader;
        private ColumnHeader _typeHeader;
        #endregion
    }
}
