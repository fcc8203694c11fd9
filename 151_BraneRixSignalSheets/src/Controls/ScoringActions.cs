/*
 * A reusable panel of scoring commands: six link labels styled alike, with New, Save, Save As,
 * Clear and Delete stacked in a flow panel, and Modify and an info panel placed directly on the
 * control. Nothing here reacts to a click. A host form reaches each link through its read-only
 * property and attaches its own handlers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BraneRix.SignalSheets.Controls
{
    /// <summary>
    /// Keeps the control out of the designer toolbox.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ScoringActions : UserControl
    {
        private System.ComponentModel.IContainer components;
        private LinkLabel _deleteLink;
        private LinkLabel _modifyLink;
        private BraneRix.UI.Forms.InfoPanel _actionsPanel;
        private LinkLabel _saveAsLink;
        private LinkLabel _saveLink;
        private LinkLabel _clearLink;
        private LinkLabel _newLink;
        private FlowLayoutPanel _linkLabelFlowLayoutPanel;

        public ScoringActions()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because the fields are null until then and
            // ApplyResources sets the link text first. The prefix test matches "fr", "fr-FR" and
            // "fr-CA" alike.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("fr")) {
                _saveAsLink.Text = "Sauvegarder le scorage sous...";
                _saveLink.Text = "Sauvegarder le scorage";
            }
        }

        /// <summary>
        /// Exposes the label itself, not an event, so callers subscribe to LinkClicked or change
        /// Text and Enabled directly.
        /// </summary>
        public LinkLabel ClearLink
        {
            get
            {
                return _clearLink;
            }
        }

        public LinkLabel SaveLink
        {
            get
            {
                return _saveLink;
            }
        }

        public LinkLabel SaveAsLink
        {
            get
            {
                return _saveAsLink;
            }
        }

        public LinkLabel ModifyLink
        {
            get
            {
                return _modifyLink;
            }
        }

        public LinkLabel DeleteLink
        {
            get
            {
                return _deleteLink;
            }
        }

        public LinkLabel NewLink
        {
            get
            {
                return _newLink;
            }
        }

        #region " Windows Forms Designer generated code "

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the Controls.Add calls on the flow panel sets the on-screen order of the
        /// links.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoringActions));
            this._deleteLink = new System.Windows.Forms.LinkLabel();
            this._modifyLink = new System.Windows.Forms.LinkLabel();
            this._saveAsLink = new System.Windows.Forms.LinkLabel();
            this._saveLink = new System.Windows.Forms.LinkLabel();
            this._clearLink = new System.Windows.Forms.LinkLabel();
            this._newLink = new System.Windows.Forms.LinkLabel();
            this._linkLabelFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._actionsPanel = new BraneRix.UI.Forms.InfoPanel();
            this._linkLabelFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            this._deleteLink.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._deleteLink, "_deleteLink");
            this._deleteLink.BackColor = System.Drawing.Color.White;
            this._deleteLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._deleteLink.Name = "_deleteLink";
            this._deleteLink.TabStop = true;
            this._deleteLink.UseCompatibleTextRendering = true;
            this._modifyLink.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._modifyLink, "_modifyLink");
            this._modifyLink.BackColor = System.Drawing.Color.White;
            this._modifyLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._modifyLink.Name = "_modifyLink";
            this._modifyLink.TabStop = true;
            this._modifyLink.UseCompatibleTextRendering = true;
            this._saveAsLink.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._saveAsLink, "_saveAsLink");
            this._saveAsLink.BackColor = System.Drawing.Color.White;
            this._saveAsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._saveAsLink.Name = "_saveAsLink";
            this._saveAsLink.TabStop = true;
            this._saveAsLink.UseCompatibleTextRendering = true;
            this._saveLink.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._saveLink, "_saveLink");
            this._saveLink.BackColor = System.Drawing.Color.White;
            this._saveLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._saveLink.Name = "_saveLink";
            this._saveLink.TabStop = true;
            this._saveLink.UseCompatibleTextRendering = true;
            this._clearLink.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._clearLink, "_clearLink");
            this._clearLink.BackColor = System.Drawing.Color.White;
            this._clearLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._clearLink.Name = "_clearLink";
            this._clearLink.TabStop = true;
            this._clearLink.UseCompatibleTextRendering = true;
            this._newLink.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this._newLink, "_newLink");
            this._newLink.BackColor = System.Drawing.Color.White;
            this._newLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._newLink.Name = "_newLink";
            this._newLink.TabStop = true;
            this._newLink.UseCompatibleTextRendering = true;
            resources.ApplyResources(this._linkLabelFlowLayoutPanel, "_linkLabelFlowLayoutPanel");
            this._linkLabelFlowLayoutPanel.BackColor = System.Drawing.Color.White;
            this._linkLabelFlowLayoutPanel.Controls.Add(this._newLink);
            this._linkLabelFlowLayoutPanel.Controls.Add(this._saveLink);
            this._linkLabelFlowLayoutPanel.Controls.Add(this._saveAsLink);
            this._linkLabelFlowLayoutPanel.Controls.Add(this._clearLink);
            this._linkLabelFlowLayoutPanel.Controls.Add(this._deleteLink);
            this._linkLabelFlowLayoutPanel.ForeColor = System.Drawing.Color.Transparent;
            this._linkLabelFlowLayoutPanel.Name = "_linkLabelFlowLayoutPanel";
            this._actionsPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._actionsPanel, "_actionsPanel");
            this._actionsPanel.Name = "_actionsPanel";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._linkLabelFlowLayoutPanel);
            this.Controls.Add(this._modifyLink);
            this.Controls.Add(this._actionsPanel);
            this.Name = "ScoringActions";
            this._linkLabelFlowLayoutPanel.ResumeLayout(false);
            this._linkLabelFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
