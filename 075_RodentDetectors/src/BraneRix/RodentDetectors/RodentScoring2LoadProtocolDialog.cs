/*
 * A modal picker listing the workspace's analysis protocols that contain an entry for the
 * RodentScoring plugin ID. Open stays disabled until a list item is selected. After an OK result,
 * the caller reads SelectedProtocol.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.RodentDetectors
{
    public partial class RodentScoring2LoadProtocolDialog : Form
    {
        IWorkspace workspace;

        public RodentScoring2LoadProtocolDialog(IWorkspace workspace)
        {
            InitializeComponent();
            this.workspace = workspace;
        }

        private void RodentScoring2LoadProtocolDialog_Load(object sender, EventArgs e)
        {
            // Without a workspace the list stays empty, so Open can never be enabled.
            if (workspace != null)
            {
                foreach (IAnalysisProtocol protocol in workspace.Application.AnalysisProtocolManager.Protocols.List())
                {
                    // This is the same string as RodentScoring2DetectorPlugin.PLUGINID; a non-null
                    // entry means the protocol includes that detector.
                    if (protocol.FindEntry("{C60C213B-72E6-46dc-854F-0AD376378BB4}") != null)
                        listBox1.Items.Add(protocol);
                }
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            applyButton.Enabled = (listBox1.SelectedIndex >= 0);
        }

        public IAnalysisProtocol SelectedProtocol
        {
            get
            {
                // Returns null when nothing is selected.
                return this.listBox1.SelectedItem as IAnalysisProtocol;
            }
        }
    }
}
