/*
 * Shows an analysis protocol's properties as a read-only tree in a dialog. The constructor stores
 * the protocol, and the form's Load handler either closes the dialog with Cancel when there is no
 * protocol or builds the tree. The tree has one root folder holding the protocol's name, keywords
 * and description, plus a folder of detector entries. Each entry holds its ID and a Settings
 * folder, whose children come from parsing the entry's settings text as XML. Two helpers add
 * folder and "key: value" nodes, using the label as each node's key.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using BraneRix.AnalysisProtocolSheet.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisProtocolSheet
{
    public partial class AnalysisInfoDialog : Form
    {
        /// <summary>
        /// These indexes follow the order of key names set on the designer's image list: 0 is the
        /// closed folder and 2 the property icon, while index 1, the open folder, isn't used here.
        /// </summary>
        private const int ClosedFolderImageIndex = 0;
        private const int PropertyImageIndex = 2;

        private static class Schema
        {
            /// <summary>
            /// The wrapper lets settings with several top-level elements parse as one document,
            /// e.g. "&lt;A&gt;1&lt;/A&gt;&lt;B&gt;2&lt;/B&gt;" becomes a root with two children.
            /// </summary>
            internal const string DocumentRootPlaceHolder = "<root> {0} </root>";
            internal const string KeyValuePlaceHolder = "{0}: {1}";
        }

        private readonly IAnalysisProtocol _analysisProtocol;

        public AnalysisInfoDialog(IAnalysisProtocol protocol)
        {
            InitializeComponent();

            _analysisProtocol = protocol;
        }

        private void PopulateAnalysisProperties()
        {
            // Add root nodes.
            string protocolLabel = string.Format(Strings.ProtocolProperties, _analysisProtocol.Info.Label);
            TreeNode protocolNode = _analysisPropertiesTreeView.Nodes.Add(Strings.AnalysisProtocolProperties, protocolLabel, ClosedFolderImageIndex);

            // Add protocol's properties.
            AddPropertyNode(protocolNode, Strings.Name, _analysisProtocol.Info.Label);
            AddPropertyNode(protocolNode, Strings.Keywords, _analysisProtocol.Keywords);
            AddPropertyNode(protocolNode, Strings.Description, _analysisProtocol.Description);

            //// Add detector entry properties.
            var entries = _analysisProtocol.DetectorEntries;
            // protocolNode is reassigned to the new folder, so each entry nests under the detector
            // entries folder rather than directly under the protocol root.
            protocolNode = AddFolder(protocolNode, string.Format(Strings.DetectorEntries, entries.Length));
            foreach (var entry in entries)
            {
                TreeNode entryNode = AddFolder(protocolNode, string.Format(Strings.DetectorEntry, entry.ID));
                AddPropertyNode(entryNode, Strings.ID, entry.ID);

                TreeNode settingsNode = AddFolder(entryNode, Strings.Settings);
                PopulateSettings(settingsNode, entry);
            }
        }

        private static void PopulateSettings(TreeNode settingsNode, IAnalysisProtocolEntry entry)
        {
            var document = new XmlDocument();
            // LoadXml throws an XmlException on settings that aren't well-formed XML, and nothing
            // here catches it.
            document.LoadXml(string.Format(Schema.DocumentRootPlaceHolder, entry.Settings));

            if (document.DocumentElement != null)
            {
                var nodeList = document.DocumentElement.ChildNodes;

                foreach (XmlNode node in nodeList)
                {
                    // Only direct children become nodes, and nested markup collapses into
                    // InnerText, e.g. "<A><B>1</B><C>2</C></A>" gives "A: 12".
                    AddPropertyNode(settingsNode, node.Name, node.InnerText);
                }
            }
        }

        private static TreeNode AddFolder(TreeNode node, string name)
        {
            // Note, the key gets stored in node's Name property as well.
            return node.Nodes.Add(name, name, ClosedFolderImageIndex, ClosedFolderImageIndex);
        }

        /// <summary>
        /// For key "ID" and value "7", the node's text is "ID: 7".
        /// </summary>
        private static void AddPropertyNode(TreeNode node, string key, string value)
        {
            // Note, the key gets stored in node's Name property as well.
            node.Nodes.Add(
                key, string.Format(Schema.KeyValuePlaceHolder, key, value), PropertyImageIndex, PropertyImageIndex);
        }

        private void AnalysisProtocolInfoDialog_Load(object sender, EventArgs e)
        {
            // A null protocol returns Cancel, so the caller can tell that no tree was shown.
            if (_analysisProtocol == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                PopulateAnalysisProperties();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the image list, which was created with it as its container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
