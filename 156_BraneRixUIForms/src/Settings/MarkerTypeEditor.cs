/*
 * Provides a settings page for editing marker classes and their types in a two-level tree, and
 * writes the result back to the application's marker types on apply. InitializeSettings copies the
 * application's classes into the shared `classes` list, sorts them, builds the tree, fills the
 * location combos and selects the initial type. Each tree node's Tag holds a MarkerClassInfo or
 * MarkerTypeInfo. BeforeSelect stores the form controls into the outgoing node's properties, and
 * AfterSelect loads the incoming node's properties into the controls and the preview control
 * `markerGroup`. Removing an entry only flags it Deleted and drops its node. OnApply stores the
 * current node once more, then calls CreateClass on every list entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

 namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Control to edit marker classifications.
    /// </summary>
    public class MarkerTypeEditor : BraneRix.UI.Forms.Settings.SettingsPage 
    {
        /// <summary>
        /// Source of the application's marker types and signal types, and the service lookup used
        /// to find menu shortcuts.
        /// </summary>
        private ComponentModel.IWorkspace workspace;
        /// <summary>
        /// Working list passed in by the caller and kept by reference. InitializeSettings appends
        /// the application's classes to it, so any entries it already held stay in it. Tree node
        /// tags point at its entries or at their Types.
        /// </summary>
        private List<MarkerClassInfo> classes;
        /// <summary>
        /// Captured by index in InitializeSettings and then detached from the tab control.
        /// AfterSelect reattaches one of the two pages only for type nodes, according to the owning
        /// class's IsScoring flag.
        /// </summary>
        private TabPage scoringTabPage;
        private TabPage nonscoringTabPage;
        /// <summary>
        /// Type to select once the tree is built. Null, or a type with no matching node, leaves
        /// nothing selected.
        /// </summary>
        private ComponentModel.MarkerType initialType;

        /// <summary>
        /// Only stores its arguments. The list, tree and combos stay empty until InitializeSettings
        /// runs.
        /// </summary>
        public MarkerTypeEditor(ComponentModel.IWorkspace workspace, List<MarkerClassInfo> classes, ComponentModel.MarkerType initialMarkerType)
        {
            InitializeComponent();

            visibleCheckbox.Text = BraneRix.CommonStrings.Strings.Visible;
            
            this.initialType = initialMarkerType;
            this.classes = classes;
            this.workspace = workspace;
            displayTypeCombo.Left += 10;
            shortcutTB.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
        }

        /// <include file='EditorDocumentation.xml' path='TechnicalDocumentation/EditorControls[@name="MarkerTypeEditor"]/control/overrides/member[@name="HelpID"]/*' />
        public override int HelpID
        {
            get
            {
                return 2101;
            }
        }

        /// <include file='EditorDocumentation.xml' path='TechnicalDocumentation/EditorControls[@name="MarkerTypeEditor"]/control/overrides/member[@name="Image"]/*' />
        public override Image Image
        {
            get
            {
                return SignalEditorResources.Marker;
            }
        }

        /// <include file='EditorDocumentation.xml' path='TechnicalDocumentation/EditorControls[@name="MarkerTypeEditor"]/control/overrides/member[@name="Text"]/*' />
        public override string Text
        {
            get
            {
                return Strings.MarkerTypes;
            }
        }

		/// <include file='EditorDocumentation.xml' path='TechnicalDocumentation/EditorControls[@name="MarkerTypeEditor"]/control/overrides/member[@name="OnApply"]/*' />
        public override async System.Threading.Tasks.Task OnApply()
        {
            // BeforeSelect only fires when the selection moves, so the node still selected on
            // apply has to be stored here. Without this call, edits to the last selected node
            // would be lost. The location is then written from the radio buttons and combos.
            StoreProperties(GetProperties(selectionTV.SelectedNode));
            UpdateSelectedMarkerType();

            // Entries flagged Deleted are not filtered out here; each one still reaches
            // CreateClass together with the application's marker-type collection.
            foreach (MarkerClassInfo info in this.classes)
            {
                info.CreateClass(workspace.Application.MarkerTypes);
            }
        }

        /// <include file='EditorDocumentation.xml' path='TechnicalDocumentation/EditorControls[@name="MarkerTypeEditor"]/control/overrides/member[@name="OnCancel"]/*' />
        public override void OnCancel()
        {
        }

        /// <summary>
        /// Searches only two levels: class nodes at the root and type nodes as their children. Each
        /// child's FullType is parsed and compared with CompareTo equal to zero, and the first
        /// match is selected, which raises the usual select events. With a null type or no match,
        /// the selection is left as it is.
        /// </summary>
        private void SelectNodeForType(ComponentModel.MarkerType type)
        {
            if (type != null)
            {
                foreach (TreeNode node in selectionTV.Nodes)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        MarkerTypeInfo typeInfo = child.Tag as MarkerTypeInfo;
                        if (typeInfo != null && ComponentModel.MarkerType.Parse(typeInfo.FullType).CompareTo(type) == 0)
                        {
                            selectionTV.SelectedNode = child;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both combos first, so a repeated call does not duplicate items. The items are the
        /// group and signal-type objects themselves, which lets UpdateSelectedMarkerType read
        /// groupCombo.SelectedItem back as an ISignalGroup.
        /// </summary>
        private void PopulateLocationCombos()
        {
            locationTypeCombo.Items.Clear();
            groupCombo.Items.Clear();
            foreach (ComponentModel.ISignalGroup group in this.workspace.Application.SignalTypes.Groups)
            {
                groupCombo.Items.Add(group);
            }

            foreach (ComponentModel.SignalType type in this.workspace.Application.SignalTypes.Types)
            {
                locationTypeCombo.Items.Add(type);
            }
        }

        /// <summary>
        /// This and the similar checkbox handlers only change the preview's own properties and
        /// repaint it. They are skipped while the preview has no properties. The node's stored
        /// properties are written separately by StoreProperties.
        /// </summary>
        private void drawCaptionsCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                markerGroup.Properties.ShowCaption = drawCaptionsCheckbox.Checked;
                markerGroup.Refresh();
            }
        }

        /// <summary>
        /// Wired up in InitializeSettings rather than in InitializeComponent, so it is attached
        /// only once the page initialises.
        /// </summary>
        private void labelCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                markerGroup.Properties.ShowLabel = drawLabelsCheckbox.Checked;
                markerGroup.Refresh();
            }
        }

        private void backgroundCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                markerGroup.Properties.ShowBackground = drawBackgroundCheckbox.Checked;
                markerGroup.Refresh();
            }
        }

        private void durationCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                markerGroup.Properties.ShowDuration = drawDurationCheckbox.Checked;
                markerGroup.Refresh();
            }
        }

        /// <summary>
        /// Despite its name, it builds no nodes. It appends one MarkerClassInfo per application
        /// marker class to the working list, and PopulateFromClasses turns that list into nodes.
        /// </summary>
        private void PopulateTree()
        {
            foreach (ComponentModel.IMarkerClass item in this.workspace.Application.MarkerTypes.Classes)
            {
                classes.Add(new MarkerClassInfo(item));
            }
        }

        /// <summary>
        /// Sorts the list with SortClasses, then adds a root node per class and a child node per
        /// type. Entries flagged Deleted are skipped at both levels. Image index 0 marks classes
        /// and 1 marks types. BeginUpdate and EndUpdate keep the tree from repainting once per
        /// added node.
        /// </summary>
        private void PopulateFromClasses()
        {
            classes.Sort(SortClasses);
            selectionTV.BeginUpdate();
            foreach (MarkerClassInfo info in this.classes)
            {
                if (!info.Deleted)
                {
                    TreeNode node = selectionTV.Nodes.Add(info.Name);
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                    node.Tag = info;

                    foreach (MarkerTypeInfo typeInfo in info.Types)
                    {
                        if (!typeInfo.Deleted)
                        {
                            string label = typeInfo.Classification;
                            // Only the node text falls back to the localized placeholder; the
                            // type's Classification itself stays empty.
                            if (string.IsNullOrEmpty(label)) label = Strings.Undefined;
                            TreeNode typeNode = node.Nodes.Add(label);
                            typeNode.Tag = typeInfo;
                            typeNode.ImageIndex = 1;
                            typeNode.SelectedImageIndex = 1;
                        }
                    }
                }
            }
            selectionTV.EndUpdate();
        }

        /// <summary>
        /// Three cases follow: a type node, a class node, or a node with neither tag. Each case
        /// sets its own visibility for the scoring checkbox, the label box, the shortcut panel and
        /// the tab pages.
        /// </summary>
        private void selectionTV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            MarkerTypeInfo typeInfo = e.Node.Tag as MarkerTypeInfo;
            if (typeInfo != null)
            {
                SetEnabled();
                classificationLabel.Text = Strings.TypeProperties;
                classificationTB.Text = typeInfo.Classification;
                scoringCheckbox.Visible = false;
                labelTB.Visible = true;
                labelLabel.Visible = true;
                copyButton.Enabled = false;
                removeButton.Enabled = true; 
				markerTypeInformationPanel.Visible = true;
				
                // Only one of the two optional pages is shown for a type. The Contains check keeps
                // a page from being added twice when moving between two types of the same kind.
                if (typeInfo.Class.IsScoring)
                {
                    this.tabControl1.TabPages.Remove(this.nonscoringTabPage);
                    if (!this.tabControl1.TabPages.Contains(this.scoringTabPage))
                    {
                        this.tabControl1.TabPages.Add(this.scoringTabPage);
                    }
                }
                else
                {
                    this.tabControl1.TabPages.Remove(this.scoringTabPage);
                    if (!this.tabControl1.TabPages.Contains(this.nonscoringTabPage))
                    {
                        this.tabControl1.TabPages.Add(this.nonscoringTabPage);
                    }
                }

                // The controls are filled first, then the location radios and combos, and only
                // then is the preview given the node's properties.
                SetProperties(typeInfo.Properties);
                SetLocationProperties(typeInfo);
                UpdateMarkerGroup();
            }
            else
            {
                MarkerClassInfo typeInfo2 = e.Node.Tag as MarkerClassInfo;
                if (typeInfo2 != null)
                {
                    SetEnabled();
                    classificationLabel.Text = Strings.ClassificationProperties;
                    classificationTB.Text = typeInfo2.Name;
                    scoringCheckbox.Visible = true;
                    scoringCheckbox.Checked = typeInfo2.IsScoring;
                    labelTB.Visible = false;
                    labelLabel.Visible = false;
                    removeButton.Enabled = true;
                    copyButton.Enabled = true; 
					markerTypeInformationPanel.Visible = false;
					
                    // Class nodes show neither optional page, because both carry per-type
                    // settings.
                    tabControl1.TabPages.Remove(this.nonscoringTabPage);
                    tabControl1.TabPages.Remove(this.scoringTabPage);

                    SetProperties(typeInfo2.Properties);
                    UpdateMarkerGroup();
                }
                else
                {
                    // Reached when the node's tag is neither kind, for example a node with no tag.
                    SetDisabled();
                    markerGroup.Clear();
                    copyButton.Enabled = false;
                    removeButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Maps the stored location onto the radio buttons, with None shown as AtSwitch. atRB
        /// stands for Group and enables locationTypeCombo, while groupRB stands for SignalType and
        /// enables groupCombo. SetMarkerTypeProperties applies the inverse mapping, so a None
        /// location becomes AtSwitch once it is stored.
        /// </summary>
        private void SetLocationProperties(MarkerTypeInfo info)
        {
            switchLocationRB.Checked = (info.Location == ComponentModel.MarkerLocation.AtSwitch) || (info.Location == ComponentModel.MarkerLocation.None);
            atRB.Checked = (info.Location == ComponentModel.MarkerLocation.Group);
            groupRB.Checked = (info.Location == ComponentModel.MarkerLocation.SignalType);
            groupCombo.Enabled = (info.Location == ComponentModel.MarkerLocation.SignalType);
            locationTypeCombo.Enabled = (info.Location == ComponentModel.MarkerLocation.Group);
            // A null location clears the combo, so nothing from the previously selected node
            // remains in it.
            if (info.LocationType != null)
            {
                locationTypeCombo.Text = info.LocationType.FullType;
            }
            else
            {
                locationTypeCombo.Text = string.Empty;
            }
            if (info.LocationGroup != null)
            {
                groupCombo.Text = info.LocationGroup.Name;
            }
            else
            {
                // groupCombo is a list-only combo, so it is cleared through SelectedIndex rather
                // than through its text.
                groupCombo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Passes the selected node's properties, or null when nothing is selected, to the preview.
        /// </summary>
        private void UpdateMarkerGroup()
        {
            markerGroup.ApplyProperties(GetProperties());
        }

        /// <summary>
        /// Shows the four containers that SetDisabled hides.
        /// </summary>
        private void SetEnabled()
        {
            propertyGB.Visible = true;
            settingGB.Visible = true;
            panel2.Visible = true;
            markerGroup.Visible = true;
        }

        private void SetDisabled()
        {
            propertyGB.Visible = false;
            settingGB.Visible = false;
            panel2.Visible = false;
            markerGroup.Visible = false;
        }

        /// <summary>
        /// Fills the controls from a MarkerProperties and is the reverse of StoreProperties. The
        /// duration shows whole seconds, truncated: a default of 2.7 s appears as "2". DisplayType
        /// is cast straight to a combo index, so the combo items must be added in the enum's order,
        /// as InitializeSettings does.
        /// </summary>
        private void SetProperties(DataEngine.MarkerTypes.MarkerProperties properties)
        {
            labelTB.Text = properties.Label;
            shortcutTB.Text = BraneRix.ComponentModel.AppUtilities.ParseKeyData(properties.ShortcutKey);
            canMoveCheckbox.Checked = properties.CanMove;
            listViewCheckbox.Checked = properties.ShowInOverviewList;
            durationTB.Text = ((int)properties.DefaultDuration.TotalSeconds).ToString();
            drawBackgroundCheckbox.Checked = properties.ShowBackground;
            drawCaptionsCheckbox.Checked = properties.ShowCaption;
            displayTypeCombo.SelectedIndex = (int)properties.DisplayType;
            drawLabelsCheckbox.Checked = properties.ShowLabel;
            drawDurationCheckbox.Checked = properties.ShowDuration;
            drawPTPCheckbox.Checked = properties.ShowPeakToPeak;
            drawAccentedCheckbox.Checked = properties.DrawAccented;
            drawMarkCheckbox.Checked = properties.DrawAsMark;
            visibleCheckbox.Checked = properties.Visible;

            backgroundPicture.BackColor = properties.BackgroundColor;
            captionPicture.BackColor = properties.CaptionColor;
            accentPicture.BackColor = properties.AccentedColor;
            subMarkerCheckbox.Checked = properties.SubMarker;
            showOnAllSignalsCheckbox.Checked = properties.ShowOnAllSignals;
        }

        /// <summary>
        /// Handles Validating on classificationTB when focus leaves it. It writes the text into the
        /// type's Classification or the class's Name, then copies that value back into the node
        /// text so the tree matches.
        /// </summary>
        private void nameTB_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (selectionTV.SelectedNode != null)
            {
                MarkerTypeInfo info = selectionTV.SelectedNode.Tag as MarkerTypeInfo;
                if (info != null)
                {
                    info.Classification = classificationTB.Text;
                    selectionTV.SelectedNode.Text = info.Classification;
                }
                else
                {
                    MarkerClassInfo info2 = selectionTV.SelectedNode.Tag as MarkerClassInfo;
                    if (info2 != null)
                    {
                        info2.Name = classificationTB.Text;
                        selectionTV.SelectedNode.Text = info2.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a class with the default constructor and appends it at the end of both the list
        /// and the tree, without re-sorting. Selecting the new node runs BeforeSelect and
        /// AfterSelect. The first tab is then shown and the name box is focused, so the name can be
        /// typed straight away.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            // Add new Class
            MarkerClassInfo newClass = new MarkerClassInfo();
            this.classes.Add(newClass);
            TreeNode node = selectionTV.Nodes.Add(newClass.Name);
            node.Tag = newClass;
            node.ImageIndex = 0;
            node.SelectedImageIndex = 0;
            selectionTV.SelectedNode = node;
            tabControl1.SelectedTab = tabControl1.TabPages[0];
            this.classificationTB.Focus();
        }

        /// <summary>
        /// Adds a new type under the selected class node. AfterSelect enables this button only for
        /// class nodes. The type is built from its class, added to the class's Types and to the
        /// tree, and then selected for naming.
        /// </summary>
        private void copyButton_Click(object sender, EventArgs e)
        {
            // Add new subType
            if (selectionTV.SelectedNode != null)
            {
                MarkerClassInfo info = selectionTV.SelectedNode.Tag as MarkerClassInfo;
                if (info != null)
                {
                    MarkerTypeInfo subType = new MarkerTypeInfo(info);
                    info.Types.Add(subType);
                    TreeNode node = selectionTV.SelectedNode.Nodes.Add(subType.Classification);
                    node.Tag = subType;
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                    selectionTV.SelectedNode = node;
                    tabControl1.SelectedTab = tabControl1.TabPages[0];
                    this.classificationTB.Focus();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then flags the entry Deleted and removes its node. The entry
        /// itself stays in the list or in its class's Types, and OnApply still passes it on. A type
        /// is named in the prompt by its Label, a class by its Name.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            if (selectionTV.SelectedNode != null)
            {
                MarkerTypeInfo info = selectionTV.SelectedNode.Tag as MarkerTypeInfo;
                if (info != null)
                {
                    string msg = string.Format(Strings.DeleteMarkerTypeQuestion, info.Properties.Label);
                    if (MessageBox.Show(this, msg, Strings.DeleteMarkerStyle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        info.Deleted = true;
                        selectionTV.SelectedNode.Remove();
                    }
                }
                else
                {
                    MarkerClassInfo clInfo = selectionTV.SelectedNode.Tag as MarkerClassInfo;
                    if (clInfo != null)
                    {
                        string msg = string.Format(Strings.DeleteMarkerClassQuestion, clInfo.Name);
                        if (MessageBox.Show(this, msg, Strings.DeleteMarkerClasstyle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            clInfo.Deleted = true;
                            selectionTV.SelectedNode.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the class flag changes here. The tab pages follow it the next time a type node of
        /// this class is selected.
        /// </summary>
        private void scoringCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            MarkerClassInfo info = selectionTV.SelectedNode.Tag as MarkerClassInfo;
            if (info != null)
            {
                info.IsScoring = scoringCheckbox.Checked;
            }
        }

        /// <summary>
        /// Writes the label both to the stored properties and to the preview, so the preview shows
        /// it straight away.
        /// </summary>
        private void labelTB_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (selectionTV.SelectedNode != null)
            {
                MarkerTypeInfo info = selectionTV.SelectedNode.Tag as MarkerTypeInfo;
                if (info != null)
                {
                    info.Properties.Label = labelTB.Text;
                    markerGroup.Properties.Label = labelTB.Text;
                }
            }
        }

        /// <summary>
        /// Shorthand for the properties of the currently selected node.
        /// </summary>
        private DataEngine.MarkerTypes.MarkerProperties GetProperties()
        {
            return GetProperties(selectionTV.SelectedNode);
        }

        /// <summary>
        /// Returns the tag's own properties object for a type or class node. It returns null for a
        /// null node or for a tag of any other kind.
        /// </summary>
        private DataEngine.MarkerTypes.MarkerProperties GetProperties(TreeNode node)
        {
            if (node != null)
            {
                MarkerTypeInfo info = node.Tag as MarkerTypeInfo;
                if (info != null)
                {
                    return info.Properties;
                }
                else
                {
                    MarkerClassInfo info2 = node.Tag as MarkerClassInfo;
                    if (info2 != null)
                    {
                        return info2.Properties;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Seeds the dialog with the swatch's current color. On OK, it updates the swatch and the
        /// preview. The node's stored color is taken from the swatch later, in StoreProperties.
        /// </summary>
        private void backgroundPicture_Click(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                colorDialog1.Color = backgroundPicture.BackColor;
                if (colorDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    backgroundPicture.BackColor = colorDialog1.Color;
                    markerGroup.Properties.BackgroundColor = colorDialog1.Color;
                    markerGroup.Refresh();
                }
            }
        }

        private void captionPicture_Click(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                colorDialog1.Color = captionPicture.BackColor;
                if (colorDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    captionPicture.BackColor = colorDialog1.Color;
                    markerGroup.Properties.CaptionColor = colorDialog1.Color;
                    markerGroup.Refresh();
                }
            }
        }

        /// <summary>
        /// Accepts whole seconds only; for example "15" becomes a default of 00:00:15. Text that
        /// int.TryParse rejects cancels validation, which keeps focus in the box. Nothing is
        /// checked when no node is selected.
        /// </summary>
        private void durationTB_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataEngine.MarkerTypes.MarkerProperties props = GetProperties();
            if (props != null)
            {
                int val;
                if (int.TryParse(durationTB.Text, out val))
                {
                    props.DefaultDuration = new TimeSpan(0, 0, val);
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// SelectedNode still refers to the outgoing node at this point. So the location and then
        /// the property controls are saved into it before AfterSelect overwrites the controls with
        /// the new node's values.
        /// </summary>
        private void selectionTV_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            this.UpdateSelectedMarkerType();
            this.StoreProperties(GetProperties());
        }
        
        /// <summary>
        /// Does nothing for class nodes. For a type node, it stores the location from the radio
        /// buttons and the group from the combo's selected item, which is null when nothing is
        /// picked. LocationType is replaced only when the combo text is non-empty, so clearing the
        /// text keeps the previous type.
        /// </summary>
        private void UpdateSelectedMarkerType()
        {
            MarkerTypeInfo info = this.GetMarkerTypeInfoFromSelection();
            this.SetMarkerTypeProperties(info);
            
            if (info != null)
            {
                info.LocationGroup = groupCombo.SelectedItem as ComponentModel.ISignalGroup;

                if (!string.IsNullOrEmpty(locationTypeCombo.Text))
                {
                    info.LocationType = ComponentModel.SignalType.Parse(locationTypeCombo.Text);
                }
            }
        }

        /// <summary>
        /// Compares each field before assigning, so a property setter runs only for a value that
        /// actually differs from the control. Null properties, as when nothing is selected, are
        /// ignored.
        /// </summary>
        private void StoreProperties(DataEngine.MarkerTypes.MarkerProperties properties)
        {
            if (properties != null)
            {
                if (properties.BackgroundColor != backgroundPicture.BackColor)
                {
                    properties.BackgroundColor = backgroundPicture.BackColor;
                }
                if (properties.CanMove != canMoveCheckbox.Checked)
                {
                    properties.CanMove = canMoveCheckbox.Checked;
                }
                if (properties.CaptionColor != captionPicture.BackColor)
                {
                    properties.CaptionColor = captionPicture.BackColor;
                }
                int val;
                // Unparseable text leaves the stored duration as it was, instead of resetting it.
                if (int.TryParse(durationTB.Text, out val))
                {
                    TimeSpan span = new TimeSpan(0, 0, val);
                    if (properties.DefaultDuration != span)
                    {
                        properties.DefaultDuration = span;
                    }
                }
                if (properties.Label != labelTB.Text)
                {
                    properties.Label = labelTB.Text;
                }
                if (properties.ShowBackground != drawBackgroundCheckbox.Checked)
                {
                    properties.ShowBackground = drawBackgroundCheckbox.Checked;
                }
                // A combo with no selection, index -1, leaves DisplayType unchanged. Otherwise the
                // index is cast to the enum; for example, index 1 is the second item added in
                // InitializeSettings.
                if (this.displayTypeCombo.SelectedIndex >= 0)
                {
                    ComponentModel.MarkerDisplayType idx = (ComponentModel.MarkerDisplayType)this.displayTypeCombo.SelectedIndex;
                    if (properties.DisplayType != idx)
                    {
                        properties.DisplayType = idx;
                    }
                }
                if (properties.ShowCaption != drawCaptionsCheckbox.Checked)
                {
                    properties.ShowCaption = drawCaptionsCheckbox.Checked;
                }
                if (properties.ShowDuration != drawDurationCheckbox.Checked)
                {
                    properties.ShowDuration = drawDurationCheckbox.Checked;
                }
                if (properties.ShowPeakToPeak != drawPTPCheckbox.Checked)
                {
                    properties.ShowPeakToPeak = drawPTPCheckbox.Checked;
                }
                if (properties.ShowInOverviewList != listViewCheckbox.Checked)
                {
                    properties.ShowInOverviewList = listViewCheckbox.Checked;
                }
                if (properties.ShowLabel != drawLabelsCheckbox.Checked)
                {
                    properties.ShowLabel = drawLabelsCheckbox.Checked;
                }
                if (properties.AccentedColor != accentPicture.BackColor)
                {
                    properties.AccentedColor = accentPicture.BackColor;
                }
                if (properties.DrawAccented != drawAccentedCheckbox.Checked)
                {
                    properties.DrawAccented = drawAccentedCheckbox.Checked;
                }
                if (properties.DrawAsMark != drawMarkCheckbox.Checked)
                {
                    properties.DrawAsMark = drawMarkCheckbox.Checked;
                }

                if (properties.SubMarker != subMarkerCheckbox.Checked)
                {
                    properties.SubMarker = subMarkerCheckbox.Checked;
                }

                if (properties.ShowOnAllSignals != showOnAllSignalsCheckbox.Checked)
                {
                    properties.ShowOnAllSignals = showOnAllSignalsCheckbox.Checked;
                }

                if (properties.Visible != visibleCheckbox.Checked)
                {
                    properties.Visible = visibleCheckbox.Checked;
                }
            }
        }

        /// <summary>
        /// The accent color button and swatch are usable only while accented drawing is on.
        /// </summary>
        private void drawAccentedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            foreColorLabel.Enabled = drawAccentedCheckbox.Checked;
            accentPicture.Enabled = drawAccentedCheckbox.Checked;
        }

        /// <summary>
        /// Changes only the swatch. StoreProperties copies the swatch color into the node's
        /// AccentedColor.
        /// </summary>
        private void accentPicture_Click(object sender, EventArgs e)
        {
            this.colorDialog1.Color = this.accentPicture.BackColor;
            if (this.colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.accentPicture.BackColor = this.colorDialog1.Color;
            }
        }

        /// <summary>
        /// Returns null both when nothing is selected and when a class node is selected.
        /// </summary>
        private MarkerTypeInfo GetMarkerTypeInfoFromSelection()
        {
            if (this.selectionTV.SelectedNode != null)
            {
                return this.selectionTV.SelectedNode.Tag as MarkerTypeInfo;
            }
            return null;
        }

        /// <summary>
        /// Shared by all three location radio buttons. A combo is enabled only when a type node is
        /// selected and its radio button is checked.
        /// </summary>
        private void locationRB_CheckedChanged(object sender, EventArgs e)
        {
            MarkerTypeInfo info = this.GetMarkerTypeInfoFromSelection();
            this.groupCombo.Enabled = (info != null) && this.groupRB.Checked;
            this.locationTypeCombo.Enabled = (info != null) && this.atRB.Checked;
        }

        /// <summary>
        /// Inverse of the mapping in SetLocationProperties: switchLocationRB gives AtSwitch,
        /// groupRB gives SignalType, and anything else, which is atRB, gives Group.
        /// </summary>
        private void SetMarkerTypeProperties(MarkerTypeInfo info)
        {
            if (info != null)
            {
                if (this.switchLocationRB.Checked)
                {
                    info.Location = ComponentModel.MarkerLocation.AtSwitch;
                }
                else if (this.groupRB.Checked)
                {
                    info.Location = ComponentModel.MarkerLocation.SignalType;
                }
                else
                {
                    info.Location = ComponentModel.MarkerLocation.Group;
                }
            }
        }

        /// <summary>
        /// The shortcut is taken on KeyUp using the full KeyData, modifiers included, and
        /// IsShortcutUsed is checked with that same KeyData.
        /// </summary>
        private void shortcutTB_KeyUp(object sender, KeyEventArgs e)
        {
            // found marks an accepted value, either a free key combination or Delete or Backspace
            // to clear the shortcut.
            Keys shortcut = Keys.None;
            bool found = false;
            // Any earlier error and its pending auto-clear are removed, so they do not linger
            // after a new key is pressed.
            shortcutError.Clear();
            clearTimer.Stop();

            // Only the key code, without modifiers, is tested against the accepted ranges.
            // Releasing a lone modifier such as Ctrl therefore takes neither branch. For Ctrl+M,
            // KeyCode is M and KeyData is M combined with Control.
            if (this.IsKeyDown(e.KeyCode))
            {
                if (this.IsShortcutUsed(e.KeyData))
                {
                    // The error icon is shown until clearTimer fires after its interval.
                    shortcutError.SetError(shortcutTB, Strings.KeyCombinationAlreadyUsedMsg);
                    clearTimer.Start();
                }
                else
                {
                    shortcut = e.KeyData;
                    found = true;
                }
            }
            else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                shortcut = Keys.None;
                found = true;
            }

            // An accepted value is stored only for a type node. On a class node, the box is reset
            // to the text for no shortcut.
            if (found && selectionTV.SelectedNode != null)
            {
                MarkerTypeInfo info = selectionTV.SelectedNode.Tag as MarkerTypeInfo;
                if (info != null)
                {
                    info.Properties.ShortcutKey = shortcut;
                    shortcutTB.Text = BraneRix.ComponentModel.AppUtilities.ParseKeyData(shortcut);
                }
                else
                {
                    shortcutTB.Text = BraneRix.ComponentModel.AppUtilities.ParseKeyData(Keys.None);
                }
            }
            else if (selectionTV.SelectedNode != null)
            {
                MarkerTypeInfo info = selectionTV.SelectedNode.Tag as MarkerTypeInfo;
                shortcutTB.Text = BraneRix.ComponentModel.AppUtilities.ParseKeyData(info.Properties.ShortcutKey);
            }
            else
            {
                shortcutTB.Text = BraneRix.ComponentModel.AppUtilities.ParseKeyData(Keys.None);
            }
        }

        /// <summary>
        /// Checks the menu service first, when the workspace provides one. It then checks every
        /// type of every list entry, including the selected type itself, so pressing the selected
        /// type's own current key also counts as used.
        /// </summary>
        private bool IsShortcutUsed(Keys key)
        {
            ComponentModel.IMenuService menuService = this.workspace.GetService(typeof(ComponentModel.IMenuService)) as ComponentModel.IMenuService;
            if (menuService != null && menuService.IsShortcutUsed(key))
            {
                return true;
            }

            foreach (MarkerClassInfo info in this.classes)
            {
                foreach (MarkerTypeInfo info2 in info.Types)
                {
                    if (key == info2.Properties.ShortcutKey)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts digits and letters, the range from NumPad0 through F24 (which includes the
        /// numpad and function keys), and the OEM punctuation range from OemSemicolon through
        /// OemBackslash.
        /// </summary>
        private bool IsKeyDown(Keys key)
        {
            return ((((key >= Keys.D0) && (key <= Keys.Z)) || ((key >= Keys.NumPad0) && (key <= Keys.F24))) || ((key >= Keys.F1) && (key <= Keys.F24)) || ((key >= Keys.OemSemicolon) && (key <= Keys.OemBackslash)));
        }

        /// <summary>
        /// The Standard display type keeps the caption checkbox enabled and shows its description.
        /// Every other display type shows the timeline description and disables captions. The
        /// preview's DisplayType is set only when it has properties, but it is repainted in either
        /// case.
        /// </summary>
        private void displayTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.displayTypeCombo.SelectedIndex >= 0)
            {
                ComponentModel.MarkerDisplayType idx = (ComponentModel.MarkerDisplayType)this.displayTypeCombo.SelectedIndex;

                if (idx == ComponentModel.MarkerDisplayType.Standard)
                {
                    this.labelPreview.Text = Strings.StandardMarkerTypeDescription;
                    this.drawCaptionsCheckbox.Enabled = true;
                }
                else
                {
                    this.labelPreview.Text = Strings.TimelineMarkerTypeDescription;
                    this.drawCaptionsCheckbox.Enabled = false;
                }
                if (this.markerGroup.Properties != null)
                {
                    this.markerGroup.Properties.DisplayType = (ComponentModel.MarkerDisplayType)idx;
                }
                this.markerGroup.Refresh();
            }
        }

        /// <summary>
        /// Stops itself, so the timer acts as a one-shot that clears the duplicate-shortcut error.
        /// </summary>
        private void clearTimer_Tick(object sender, EventArgs e)
        {
            clearTimer.Stop();
            shortcutError.Clear();
        }

        /// <summary>
        /// A sub marker cannot choose a display type, so the combo is disabled while the box is
        /// checked.
        /// </summary>
        private void subMarkerCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            displayTypeCombo.Enabled = !subMarkerCheckbox.Checked;
            if (markerGroup.Properties != null)
            {
                markerGroup.Properties.SubMarker = subMarkerCheckbox.Checked;
                markerGroup.Refresh();
            }
        }

        private void drawPTPCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (markerGroup.Properties != null)
            {
                markerGroup.Properties.ShowPeakToPeak = drawPTPCheckbox.Checked;
                markerGroup.Refresh();
            }
        }

        /// <summary>
        /// The order matters. The display-type items are added in enum order before any
        /// SetProperties call. The optional pages are captured and detached before any node is
        /// selected. The initial selection comes last, so AfterSelect finds the list, the tree and
        /// the location combos already filled.
        /// </summary>
        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            displayTypeCombo.Items.Add(Strings.MarkerDisplayStandard);
            displayTypeCombo.Items.Add(Strings.MarkerDisplayTimeline);
            displayTypeCombo.Items.Add(Strings.MarkerDisplayBar);
            displayTypeCombo.Items.Add(Strings.MarkerDisplayLine);
            drawBackgroundCheckbox.CheckedChanged += new EventHandler(backgroundCheckbox_CheckedChanged);
            drawLabelsCheckbox.CheckedChanged += new EventHandler(labelCheckbox_CheckedChanged);
            // Indexes follow the page order set in InitializeComponent (general, display,
            // location, accent), so these are the location page and the accent page.
            this.nonscoringTabPage = tabControl1.TabPages[2];
            this.scoringTabPage = tabControl1.TabPages[3];
            tabControl1.TabPages.Remove(this.nonscoringTabPage);
            tabControl1.TabPages.Remove(this.scoringTabPage);
            PopulateTree();
            PopulateFromClasses();
            PopulateLocationCombos();
            SelectNodeForType(this.initialType);
        }

        /// <summary>
        /// Comparison for List.Sort that orders classes by name, ignoring case, under the current
        /// culture.
        /// </summary>
        static int SortClasses(MarkerClassInfo info1, MarkerClassInfo info2)
        {
            return string.Compare(info1.Name, info2.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Left empty; the visible flag reaches the properties only through StoreProperties.
        /// </summary>
        private void visibleCheckbox_CheckedChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires their events. The order in which tab pages
        /// are added here fixes the indexes used in InitializeSettings. classificationTB's
        /// Validating event is wired to nameTB_Validating, and both color buttons and
        /// foreColorLabel are wired to the swatch click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerTypeEditor));
            this.selectionTV = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.addButton = new System.Windows.Forms.Button();
            this.copyButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.markerTypeInformationPanel = new System.Windows.Forms.GroupBox();
            this.shortcutFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.shortcutLabel = new System.Windows.Forms.Label();
            this.shortcutTB = new System.Windows.Forms.TextBox();
            this.shortcutHintLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.GroupBox();
            this.durationFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.durationLabel = new System.Windows.Forms.Label();
            this.durationTB = new System.Windows.Forms.TextBox();
            this.durationUnitLabel = new System.Windows.Forms.Label();
            this.subMarkerCheckbox = new System.Windows.Forms.CheckBox();
            this.listViewCheckbox = new System.Windows.Forms.CheckBox();
            this.canMoveCheckbox = new System.Windows.Forms.CheckBox();
            this.labelTB = new System.Windows.Forms.TextBox();
            this.labelLabel = new System.Windows.Forms.Label();
            this.scoringCheckbox = new System.Windows.Forms.CheckBox();
            this.classificationTB = new System.Windows.Forms.TextBox();
            this.classificationLabel = new System.Windows.Forms.Label();
            this.displayTabPage = new System.Windows.Forms.TabPage();
            this.markerGroup = new MarkerPreviewControl();
            this.settingGB = new System.Windows.Forms.GroupBox();
            this.captionButton = new System.Windows.Forms.Button();
            this.captionPicture = new System.Windows.Forms.PictureBox();
            this.labelPreview = new System.Windows.Forms.Label();
            this.backgroundButton = new System.Windows.Forms.Button();
            this.backgroundPicture = new System.Windows.Forms.PictureBox();
            this.backgroundLabel = new System.Windows.Forms.Label();
            this.propertyGB = new System.Windows.Forms.GroupBox();
            this.displayTypeTable = new System.Windows.Forms.TableLayoutPanel();
            this.displayTypeCombo = new System.Windows.Forms.ComboBox();
            this.displayTypeLabel = new System.Windows.Forms.Label();
            this.drawPTPCheckbox = new System.Windows.Forms.CheckBox();
            this.drawCaptionsCheckbox = new System.Windows.Forms.CheckBox();
            this.drawDurationCheckbox = new System.Windows.Forms.CheckBox();
            this.drawLabelsCheckbox = new System.Windows.Forms.CheckBox();
            this.drawBackgroundCheckbox = new System.Windows.Forms.CheckBox();
            this.locationTabPage = new System.Windows.Forms.TabPage();
            this.signalsGB = new System.Windows.Forms.GroupBox();
            this.showOnAllSignalsCheckbox = new System.Windows.Forms.CheckBox();
            this.locationGB = new System.Windows.Forms.GroupBox();
            this.locationTypeCombo = new System.Windows.Forms.ComboBox();
            this.switchLocationRB = new System.Windows.Forms.RadioButton();
            this.atRB = new System.Windows.Forms.RadioButton();
            this.groupRB = new System.Windows.Forms.RadioButton();
            this.groupCombo = new System.Windows.Forms.ComboBox();
            this.accentTabPage = new System.Windows.Forms.TabPage();
            this.accentGB = new System.Windows.Forms.GroupBox();
            this.drawAccentedCheckbox = new System.Windows.Forms.CheckBox();
            this.foreColorLabel = new System.Windows.Forms.Button();
            this.accentPicture = new System.Windows.Forms.PictureBox();
            this.accentLabel = new System.Windows.Forms.Label();
            this.drawMarkCheckbox = new System.Windows.Forms.CheckBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.shortcutError = new System.Windows.Forms.ErrorProvider(this.components);
            this.clearTimer = new System.Windows.Forms.Timer(this.components);
            this.buttonFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.visibleCheckbox = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.markerTypeInformationPanel.SuspendLayout();
            this.shortcutFlowPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.durationFlowPanel.SuspendLayout();
            this.displayTabPage.SuspendLayout();
            this.settingGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.captionPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPicture)).BeginInit();
            this.propertyGB.SuspendLayout();
            this.displayTypeTable.SuspendLayout();
            this.locationTabPage.SuspendLayout();
            this.signalsGB.SuspendLayout();
            this.locationGB.SuspendLayout();
            this.accentTabPage.SuspendLayout();
            this.accentGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accentPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shortcutError)).BeginInit();
            this.buttonFlowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectionTV
            // 
            resources.ApplyResources(this.selectionTV, "selectionTV");
            this.selectionTV.HideSelection = false;
            this.selectionTV.ImageList = this.imageList1;
            this.selectionTV.Name = "selectionTV";
            this.selectionTV.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.selectionTV_BeforeSelect);
            this.selectionTV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.selectionTV_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "MarkerClass");
            this.imageList1.Images.SetKeyName(1, "MarkerType");
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // copyButton
            // 
            resources.ApplyResources(this.copyButton, "copyButton");
            this.copyButton.Name = "copyButton";
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.generalTabPage);
            this.tabControl1.Controls.Add(this.displayTabPage);
            this.tabControl1.Controls.Add(this.locationTabPage);
            this.tabControl1.Controls.Add(this.accentTabPage);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.markerTypeInformationPanel);
            this.generalTabPage.Controls.Add(this.panel2);
            this.generalTabPage.Controls.Add(this.labelTB);
            this.generalTabPage.Controls.Add(this.labelLabel);
            this.generalTabPage.Controls.Add(this.scoringCheckbox);
            this.generalTabPage.Controls.Add(this.classificationTB);
            this.generalTabPage.Controls.Add(this.classificationLabel);
            this.generalTabPage.Controls.Add(this.copyButton);
            resources.ApplyResources(this.generalTabPage, "generalTabPage");
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.UseVisualStyleBackColor = true;
            // 
            // markerTypeInformationPanel
            // 
            resources.ApplyResources(this.markerTypeInformationPanel, "markerTypeInformationPanel");
            this.markerTypeInformationPanel.Controls.Add(this.shortcutFlowPanel);
            this.markerTypeInformationPanel.Controls.Add(this.shortcutHintLabel);
            this.markerTypeInformationPanel.Name = "markerTypeInformationPanel";
            this.markerTypeInformationPanel.TabStop = false;
            // 
            // shortcutFlowPanel
            // 
            this.shortcutFlowPanel.Controls.Add(this.shortcutLabel);
            this.shortcutFlowPanel.Controls.Add(this.shortcutTB);
            resources.ApplyResources(this.shortcutFlowPanel, "shortcutFlowPanel");
            this.shortcutFlowPanel.Name = "shortcutFlowPanel";
            // 
            // shortcutLabel
            // 
            resources.ApplyResources(this.shortcutLabel, "shortcutLabel");
            this.shortcutLabel.Name = "shortcutLabel";
            // 
            // shortcutTB
            // 
            resources.ApplyResources(this.shortcutTB, "shortcutTB");
            this.shortcutTB.MaximumSize = new System.Drawing.Size(80, 4);
            this.shortcutTB.MinimumSize = new System.Drawing.Size(4, 20);
            this.shortcutTB.Name = "shortcutTB";
            this.shortcutTB.ShortcutsEnabled = false;
            this.shortcutTB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.shortcutTB_KeyUp);
            // 
            // shortcutHintLabel
            // 
            resources.ApplyResources(this.shortcutHintLabel, "shortcutHintLabel");
            this.shortcutHintLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.shortcutHintLabel.Name = "shortcutHintLabel";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.durationFlowPanel);
            this.panel2.Controls.Add(this.subMarkerCheckbox);
            this.panel2.Controls.Add(this.listViewCheckbox);
            this.panel2.Controls.Add(this.canMoveCheckbox);
            this.panel2.Name = "panel2";
            this.panel2.TabStop = false;
            // 
            // durationFlowPanel
            // 
            resources.ApplyResources(this.durationFlowPanel, "durationFlowPanel");
            this.durationFlowPanel.Controls.Add(this.durationLabel);
            this.durationFlowPanel.Controls.Add(this.durationTB);
            this.durationFlowPanel.Controls.Add(this.durationUnitLabel);
            this.durationFlowPanel.Name = "durationFlowPanel";
            // 
            // durationLabel
            // 
            resources.ApplyResources(this.durationLabel, "durationLabel");
            this.durationLabel.Name = "durationLabel";
            // 
            // durationTB
            // 
            resources.ApplyResources(this.durationTB, "durationTB");
            this.durationTB.Name = "durationTB";
            this.durationTB.Validating += new System.ComponentModel.CancelEventHandler(this.durationTB_Validating);
            // 
            // durationUnitLabel
            // 
            resources.ApplyResources(this.durationUnitLabel, "durationUnitLabel");
            this.durationUnitLabel.Name = "durationUnitLabel";
            // 
            // subMarkerCheckbox
            // 
            resources.ApplyResources(this.subMarkerCheckbox, "subMarkerCheckbox");
            this.subMarkerCheckbox.Name = "subMarkerCheckbox";
            this.subMarkerCheckbox.UseVisualStyleBackColor = true;
            this.subMarkerCheckbox.CheckedChanged += new System.EventHandler(this.subMarkerCheckbox_CheckedChanged);
            // 
            // listViewCheckbox
            // 
            resources.ApplyResources(this.listViewCheckbox, "listViewCheckbox");
            this.listViewCheckbox.Name = "listViewCheckbox";
            this.listViewCheckbox.UseVisualStyleBackColor = true;
            // 
            // canMoveCheckbox
            // 
            resources.ApplyResources(this.canMoveCheckbox, "canMoveCheckbox");
            this.canMoveCheckbox.Name = "canMoveCheckbox";
            this.canMoveCheckbox.UseVisualStyleBackColor = true;
            // 
            // labelTB
            // 
            resources.ApplyResources(this.labelTB, "labelTB");
            this.labelTB.Name = "labelTB";
            this.labelTB.Validating += new System.ComponentModel.CancelEventHandler(this.labelTB_Validating);
            // 
            // labelLabel
            // 
            resources.ApplyResources(this.labelLabel, "labelLabel");
            this.labelLabel.Name = "labelLabel";
            // 
            // scoringCheckbox
            // 
            resources.ApplyResources(this.scoringCheckbox, "scoringCheckbox");
            this.scoringCheckbox.Name = "scoringCheckbox";
            this.scoringCheckbox.UseVisualStyleBackColor = true;
            this.scoringCheckbox.CheckedChanged += new System.EventHandler(this.scoringCheckbox_CheckedChanged);
            // 
            // classificationTB
            // 
            resources.ApplyResources(this.classificationTB, "classificationTB");
            this.classificationTB.Name = "classificationTB";
            this.classificationTB.Validating += new System.ComponentModel.CancelEventHandler(this.nameTB_Validating);
            // 
            // classificationLabel
            // 
            resources.ApplyResources(this.classificationLabel, "classificationLabel");
            this.classificationLabel.Name = "classificationLabel";
            // 
            // displayTabPage
            // 
            this.displayTabPage.Controls.Add(this.markerGroup);
            this.displayTabPage.Controls.Add(this.settingGB);
            this.displayTabPage.Controls.Add(this.propertyGB);
            resources.ApplyResources(this.displayTabPage, "displayTabPage");
            this.displayTabPage.Name = "displayTabPage";
            this.displayTabPage.UseVisualStyleBackColor = true;
            // 
            // markerGroup
            // 
            resources.ApplyResources(this.markerGroup, "markerGroup");
            this.markerGroup.BackColor = System.Drawing.Color.White;
            this.markerGroup.Name = "markerGroup";
            // 
            // settingGB
            // 
            resources.ApplyResources(this.settingGB, "settingGB");
            this.settingGB.Controls.Add(this.captionButton);
            this.settingGB.Controls.Add(this.captionPicture);
            this.settingGB.Controls.Add(this.labelPreview);
            this.settingGB.Controls.Add(this.backgroundButton);
            this.settingGB.Controls.Add(this.backgroundPicture);
            this.settingGB.Controls.Add(this.backgroundLabel);
            this.settingGB.Name = "settingGB";
            this.settingGB.TabStop = false;
            // 
            // captionButton
            // 
            resources.ApplyResources(this.captionButton, "captionButton");
            this.captionButton.Name = "captionButton";
            this.captionButton.UseVisualStyleBackColor = true;
            this.captionButton.Click += new System.EventHandler(this.captionPicture_Click);
            // 
            // captionPicture
            // 
            this.captionPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.captionPicture, "captionPicture");
            this.captionPicture.Name = "captionPicture";
            this.captionPicture.TabStop = false;
            // 
            // labelPreview
            // 
            resources.ApplyResources(this.labelPreview, "labelPreview");
            this.labelPreview.Name = "labelPreview";
            // 
            // backgroundButton
            // 
            resources.ApplyResources(this.backgroundButton, "backgroundButton");
            this.backgroundButton.Name = "backgroundButton";
            this.backgroundButton.UseVisualStyleBackColor = true;
            this.backgroundButton.Click += new System.EventHandler(this.backgroundPicture_Click);
            // 
            // backgroundPicture
            // 
            this.backgroundPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.backgroundPicture, "backgroundPicture");
            this.backgroundPicture.Name = "backgroundPicture";
            this.backgroundPicture.TabStop = false;
            // 
            // backgroundLabel
            // 
            resources.ApplyResources(this.backgroundLabel, "backgroundLabel");
            this.backgroundLabel.Name = "backgroundLabel";
            // 
            // propertyGB
            // 
            resources.ApplyResources(this.propertyGB, "propertyGB");
            this.propertyGB.Controls.Add(this.displayTypeTable);
            this.propertyGB.Controls.Add(this.drawPTPCheckbox);
            this.propertyGB.Controls.Add(this.drawCaptionsCheckbox);
            this.propertyGB.Controls.Add(this.drawDurationCheckbox);
            this.propertyGB.Controls.Add(this.drawLabelsCheckbox);
            this.propertyGB.Controls.Add(this.drawBackgroundCheckbox);
            this.propertyGB.Name = "propertyGB";
            this.propertyGB.TabStop = false;
            // 
            // displayTypeTable
            // 
            resources.ApplyResources(this.displayTypeTable, "displayTypeTable");
            this.displayTypeTable.Controls.Add(this.displayTypeCombo, 1, 0);
            this.displayTypeTable.Controls.Add(this.displayTypeLabel, 0, 0);
            this.displayTypeTable.Name = "displayTypeTable";
            // 
            // displayTypeCombo
            // 
            this.displayTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.displayTypeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.displayTypeCombo, "displayTypeCombo");
            this.displayTypeCombo.MaximumSize = new System.Drawing.Size(90, 0);
            this.displayTypeCombo.Name = "displayTypeCombo";
            this.displayTypeCombo.SelectedIndexChanged += new System.EventHandler(this.displayTypeCombo_SelectedIndexChanged);
            // 
            // displayTypeLabel
            // 
            resources.ApplyResources(this.displayTypeLabel, "displayTypeLabel");
            this.displayTypeLabel.Name = "displayTypeLabel";
            // 
            // drawPTPCheckbox
            // 
            resources.ApplyResources(this.drawPTPCheckbox, "drawPTPCheckbox");
            this.drawPTPCheckbox.Name = "drawPTPCheckbox";
            this.drawPTPCheckbox.UseVisualStyleBackColor = true;
            this.drawPTPCheckbox.CheckedChanged += new System.EventHandler(this.drawPTPCheckbox_CheckedChanged);
            // 
            // drawCaptionsCheckbox
            // 
            resources.ApplyResources(this.drawCaptionsCheckbox, "drawCaptionsCheckbox");
            this.drawCaptionsCheckbox.Name = "drawCaptionsCheckbox";
            this.drawCaptionsCheckbox.UseVisualStyleBackColor = true;
            this.drawCaptionsCheckbox.CheckedChanged += new System.EventHandler(this.drawCaptionsCheckbox_CheckedChanged);
            // 
            // drawDurationCheckbox
            // 
            resources.ApplyResources(this.drawDurationCheckbox, "drawDurationCheckbox");
            this.drawDurationCheckbox.Name = "drawDurationCheckbox";
            this.drawDurationCheckbox.UseVisualStyleBackColor = true;
            this.drawDurationCheckbox.CheckedChanged += new System.EventHandler(this.durationCheckbox_CheckedChanged);
            // 
            // drawLabelsCheckbox
            // 
            resources.ApplyResources(this.drawLabelsCheckbox, "drawLabelsCheckbox");
            this.drawLabelsCheckbox.Name = "drawLabelsCheckbox";
            this.drawLabelsCheckbox.UseVisualStyleBackColor = true;
            // 
            // drawBackgroundCheckbox
            // 
            resources.ApplyResources(this.drawBackgroundCheckbox, "drawBackgroundCheckbox");
            this.drawBackgroundCheckbox.Name = "drawBackgroundCheckbox";
            this.drawBackgroundCheckbox.UseVisualStyleBackColor = true;
            // 
            // locationTabPage
            // 
            this.locationTabPage.Controls.Add(this.visibleCheckbox);
            this.locationTabPage.Controls.Add(this.signalsGB);
            this.locationTabPage.Controls.Add(this.locationGB);
            resources.ApplyResources(this.locationTabPage, "locationTabPage");
            this.locationTabPage.Name = "locationTabPage";
            this.locationTabPage.UseVisualStyleBackColor = true;
            // 
            // signalsGB
            // 
            resources.ApplyResources(this.signalsGB, "signalsGB");
            this.signalsGB.Controls.Add(this.showOnAllSignalsCheckbox);
            this.signalsGB.Name = "signalsGB";
            this.signalsGB.TabStop = false;
            // 
            // showOnAllSignalsCheckbox
            // 
            resources.ApplyResources(this.showOnAllSignalsCheckbox, "showOnAllSignalsCheckbox");
            this.showOnAllSignalsCheckbox.Name = "showOnAllSignalsCheckbox";
            this.showOnAllSignalsCheckbox.UseVisualStyleBackColor = true;
            // 
            // locationGB
            // 
            resources.ApplyResources(this.locationGB, "locationGB");
            this.locationGB.Controls.Add(this.locationTypeCombo);
            this.locationGB.Controls.Add(this.switchLocationRB);
            this.locationGB.Controls.Add(this.atRB);
            this.locationGB.Controls.Add(this.groupRB);
            this.locationGB.Controls.Add(this.groupCombo);
            this.locationGB.Name = "locationGB";
            this.locationGB.TabStop = false;
            // 
            // locationTypeCombo
            // 
            resources.ApplyResources(this.locationTypeCombo, "locationTypeCombo");
            this.locationTypeCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.locationTypeCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.locationTypeCombo.FormattingEnabled = true;
            this.locationTypeCombo.Name = "locationTypeCombo";
            this.locationTypeCombo.Sorted = true;
            // 
            // switchLocationRB
            // 
            resources.ApplyResources(this.switchLocationRB, "switchLocationRB");
            this.switchLocationRB.Checked = true;
            this.switchLocationRB.Name = "switchLocationRB";
            this.switchLocationRB.TabStop = true;
            this.switchLocationRB.UseVisualStyleBackColor = true;
            this.switchLocationRB.CheckedChanged += new System.EventHandler(this.locationRB_CheckedChanged);
            // 
            // atRB
            // 
            resources.ApplyResources(this.atRB, "atRB");
            this.atRB.Name = "atRB";
            this.atRB.UseVisualStyleBackColor = true;
            this.atRB.CheckedChanged += new System.EventHandler(this.locationRB_CheckedChanged);
            // 
            // groupRB
            // 
            resources.ApplyResources(this.groupRB, "groupRB");
            this.groupRB.Name = "groupRB";
            this.groupRB.UseVisualStyleBackColor = true;
            this.groupRB.CheckedChanged += new System.EventHandler(this.locationRB_CheckedChanged);
            // 
            // groupCombo
            // 
            resources.ApplyResources(this.groupCombo, "groupCombo");
            this.groupCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.groupCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.groupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupCombo.FormattingEnabled = true;
            this.groupCombo.Name = "groupCombo";
            this.groupCombo.Sorted = true;
            // 
            // accentTabPage
            // 
            this.accentTabPage.Controls.Add(this.accentGB);
            resources.ApplyResources(this.accentTabPage, "accentTabPage");
            this.accentTabPage.Name = "accentTabPage";
            this.accentTabPage.UseVisualStyleBackColor = true;
            // 
            // accentGB
            // 
            this.accentGB.Controls.Add(this.drawAccentedCheckbox);
            this.accentGB.Controls.Add(this.foreColorLabel);
            this.accentGB.Controls.Add(this.accentPicture);
            this.accentGB.Controls.Add(this.accentLabel);
            this.accentGB.Controls.Add(this.drawMarkCheckbox);
            resources.ApplyResources(this.accentGB, "accentGB");
            this.accentGB.Name = "accentGB";
            this.accentGB.TabStop = false;
            // 
            // drawAccentedCheckbox
            // 
            resources.ApplyResources(this.drawAccentedCheckbox, "drawAccentedCheckbox");
            this.drawAccentedCheckbox.Name = "drawAccentedCheckbox";
            this.drawAccentedCheckbox.UseVisualStyleBackColor = true;
            this.drawAccentedCheckbox.CheckedChanged += new System.EventHandler(this.drawAccentedCheckbox_CheckedChanged);
            // 
            // foreColorLabel
            // 
            resources.ApplyResources(this.foreColorLabel, "foreColorLabel");
            this.foreColorLabel.Name = "foreColorLabel";
            this.foreColorLabel.UseVisualStyleBackColor = true;
            this.foreColorLabel.Click += new System.EventHandler(this.accentPicture_Click);
            // 
            // accentPicture
            // 
            this.accentPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.accentPicture, "accentPicture");
            this.accentPicture.Name = "accentPicture";
            this.accentPicture.TabStop = false;
            // 
            // accentLabel
            // 
            resources.ApplyResources(this.accentLabel, "accentLabel");
            this.accentLabel.Name = "accentLabel";
            // 
            // drawMarkCheckbox
            // 
            resources.ApplyResources(this.drawMarkCheckbox, "drawMarkCheckbox");
            this.drawMarkCheckbox.Name = "drawMarkCheckbox";
            this.drawMarkCheckbox.UseVisualStyleBackColor = true;
            // 
            // shortcutError
            // 
            this.shortcutError.ContainerControl = this;
            // 
            // clearTimer
            // 
            this.clearTimer.Interval = 3000;
            this.clearTimer.Tick += new System.EventHandler(this.clearTimer_Tick);
            // 
            // buttonFlowPanel
            // 
            this.buttonFlowPanel.Controls.Add(this.removeButton);
            this.buttonFlowPanel.Controls.Add(this.addButton);
            resources.ApplyResources(this.buttonFlowPanel, "buttonFlowPanel");
            this.buttonFlowPanel.Name = "buttonFlowPanel";
            // 
            // visibleCheckbox
            // 
            resources.ApplyResources(this.visibleCheckbox, "visibleCheckbox");
            this.visibleCheckbox.Name = "visibleCheckbox";
            this.visibleCheckbox.UseVisualStyleBackColor = true;
            this.visibleCheckbox.CheckedChanged += new System.EventHandler(this.visibleCheckbox_CheckedChanged);
            // 
            // MarkerTypeEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonFlowPanel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.selectionTV);
            this.Name = "MarkerTypeEditor";
            this.tabControl1.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            this.markerTypeInformationPanel.ResumeLayout(false);
            this.markerTypeInformationPanel.PerformLayout();
            this.shortcutFlowPanel.ResumeLayout(false);
            this.shortcutFlowPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.durationFlowPanel.ResumeLayout(false);
            this.durationFlowPanel.PerformLayout();
            this.displayTabPage.ResumeLayout(false);
            this.settingGB.ResumeLayout(false);
            this.settingGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.captionPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPicture)).EndInit();
            this.propertyGB.ResumeLayout(false);
            this.propertyGB.PerformLayout();
            this.displayTypeTable.ResumeLayout(false);
            this.displayTypeTable.PerformLayout();
            this.locationTabPage.ResumeLayout(false);
            this.locationTabPage.PerformLayout();
            this.signalsGB.ResumeLayout(false);
            this.locationGB.ResumeLayout(false);
            this.locationGB.PerformLayout();
            this.accentTabPage.ResumeLayout(false);
            this.accentGB.ResumeLayout(false);
            this.accentGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accentPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shortcutError)).EndInit();
            this.buttonFlowPanel.ResumeLayout(false);
            this.buttonFlowPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Owns the image list, the error provider and the timer, which Dispose releases together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView selectionTV;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.CheckBox scoringCheckbox;
        private System.Windows.Forms.TextBox classificationTB;
        private System.Windows.Forms.Label classificationLabel;
        private System.Windows.Forms.TabPage displayTabPage;
        private System.Windows.Forms.TextBox labelTB;
        private System.Windows.Forms.Label labelLabel;
        private System.Windows.Forms.GroupBox panel2;
        private System.Windows.Forms.CheckBox canMoveCheckbox;
        private System.Windows.Forms.CheckBox listViewCheckbox;
        private System.Windows.Forms.Label durationUnitLabel;
        private System.Windows.Forms.TextBox durationTB;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.GroupBox propertyGB;
        private System.Windows.Forms.CheckBox drawBackgroundCheckbox;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.GroupBox settingGB;
        private System.Windows.Forms.PictureBox backgroundPicture;
        private System.Windows.Forms.Label backgroundLabel;
        private System.Windows.Forms.Button captionButton;
        private System.Windows.Forms.PictureBox captionPicture;
        private System.Windows.Forms.Label labelPreview;
        private System.Windows.Forms.Button backgroundButton;
        private System.Windows.Forms.CheckBox drawLabelsCheckbox;
        /// <summary>
        /// Preview that draws a marker with the selected node's properties and is repainted by the
        /// checkbox and color handlers.
        /// </summary>
        private MarkerPreviewControl markerGroup;
        private System.Windows.Forms.CheckBox drawDurationCheckbox;
        private System.Windows.Forms.TabPage locationTabPage;
        private System.Windows.Forms.RadioButton groupRB;
        private System.Windows.Forms.RadioButton switchLocationRB;
        private System.Windows.Forms.TabPage accentTabPage;
        private System.Windows.Forms.GroupBox accentGB;
        private System.Windows.Forms.CheckBox drawAccentedCheckbox;
        /// <summary>
        /// Despite its name, this is a button that opens the accent color dialog.
        /// </summary>
        private System.Windows.Forms.Button foreColorLabel;
        private System.Windows.Forms.PictureBox accentPicture;
        private System.Windows.Forms.Label accentLabel;
        private System.Windows.Forms.CheckBox drawMarkCheckbox;
        private System.Windows.Forms.RadioButton atRB;
        private System.Windows.Forms.ComboBox groupCombo;
        private System.Windows.Forms.ComboBox locationTypeCombo;
        private System.Windows.Forms.TextBox shortcutTB;
        private System.Windows.Forms.Label shortcutLabel;
        private System.Windows.Forms.GroupBox locationGB;
        private System.Windows.Forms.ComboBox displayTypeCombo;
        private System.Windows.Forms.Label displayTypeLabel;
        private System.Windows.Forms.CheckBox drawCaptionsCheckbox;
        private System.Windows.Forms.GroupBox markerTypeInformationPanel;
        private System.Windows.Forms.Label shortcutHintLabel;
        /// <summary>
        /// Shows the duplicate-shortcut error beside shortcutTB until clearTimer removes it.
        /// </summary>
        private System.Windows.Forms.ErrorProvider shortcutError;
        private System.Windows.Forms.Timer clearTimer;
        private System.Windows.Forms.CheckBox subMarkerCheckbox;
        private System.Windows.Forms.CheckBox drawPTPCheckbox;
        private System.Windows.Forms.GroupBox signalsGB;
        private System.Windows.Forms.CheckBox showOnAllSignalsCheckbox;
        private System.Windows.Forms.FlowLayoutPanel buttonFlowPanel;
        private System.Windows.Forms.TableLayoutPanel displayTypeTable;
        private System.Windows.Forms.FlowLayoutPanel durationFlowPanel;
        private System.Windows.Forms.FlowLayoutPanel shortcutFlowPanel;
        private System.Windows.Forms.CheckBox visibleCheckbox;
    }
}
