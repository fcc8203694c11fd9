/*
 * Shows one signal's metadata and its recording sessions as a read-only tree in a dialog. The
 * constructor only stores the signal. The Load handler either closes the dialog when there is no
 * signal or builds the tree through PopulateSignalProperties, which creates folder nodes with
 * AddFolder and leaf nodes with AddPropertyNode. Folder nodes start with the closed-folder icon,
 * and the expand and collapse handlers swap that icon as folders open and close.
 */
using System;
using System.Windows.Forms;

using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class SignalInfoDialog : Form
    {
        private readonly ISignal _signal;

        /// <summary>
        /// Positions in the designer's image list, which registers the closed folder, open folder
        /// and property icons at 0, 1 and 2 in that order.
        /// </summary>
        private const int ClosedFolderImageIndex = 0;
        private const int OpenFolderImageIndex = 1;
        private const int PropertyImageIndex = 2;

        public SignalInfoDialog(ISignal signal)
        {
            InitializeComponent();
            _signal = signal;
        }

        void SignalInfoDialog_Load(object sender, EventArgs e)
        {
            // A null signal ends the dialog with Cancel before any node is built, so
            // PopulateSignalProperties can read _signal without checks.
            if (_signal == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            PopulateSignalProperties();
        }

        private void PopulateSignalProperties()
        {
            // The root node is keyed by the raw SignalProperties string and titled with that
            // string formatted with the signal's label. It takes the closed-folder index, so the
            // expand handler switches its icon.
            var rootNode = _signalPropertiesTreeView.Nodes.Add(Strings.SignalProperties,
                string.Format(Strings.SignalProperties, _signal.Info.Label), ClosedFolderImageIndex);
            AddPropertyNode(rootNode, Strings.Label, _signal.Info.Label);
            AddPropertyNode(rootNode, Strings.Type, _signal.Info.Type.FullType);
            AddPropertyNode(rootNode, Strings.Unit, _signal.Info.Unit);
            AddPropertyNode(rootNode, Strings.Source, _signal.Info.Source);
            AddPropertyNode(rootNode, Strings.DeviceID, _signal.Info.DeviceID);
            AddPropertyNode(rootNode, Strings.DeviceSerial, _signal.Info.DeviceSerial);
            AddPropertyNode(rootNode, Strings.ChannelNumber,
                SignalUtility.FormatChannelNumber(_signal.Info.ChannelNumber));
            AddPropertyNode(rootNode, Strings.StartTime, _signal.StartTime.ToString("G"));
            AddPropertyNode(rootNode, Strings.StopTime, _signal.StopTime.ToString("G"));
            // The whole-signal duration is StopTime minus StartTime. For example, 10:00:00 to
            // 10:05:30 gives a span of 5 minutes 30 seconds, which TimeSpanUtils then turns into
            // text.
            var duration = TimeSpanUtils.TimespanToFormatText(_signal.StopTime - _signal.StartTime, true);
            AddPropertyNode(rootNode, Strings.Duration, duration);

            // Custom properties follow the fixed fields, one leaf per key, with each value shown
            // through ToString.
            if (!_signal.Info.CustomProperties.IsEmpty)
            {
                foreach (var key in _signal.Info.CustomProperties.Keys)
                    AddPropertyNode(rootNode, key, _signal.Info.CustomProperties[key].ToString());
            }

            // The folder title carries the session count, so three sessions give Strings.Sessions
            // formatted with 3.
            var sessions = AddFolder(rootNode, string.Format(Strings.Sessions, _signal.Sessions.Count));
            // The counter runs from 1 for the displayed number while the list is read at i - 1.
            // With two sessions, the folders are numbered 1 and 2 for indices 0 and 1.
            for (int i = 1; i <= _signal.Sessions.Count; ++i)
            {
                var session = _signal.Sessions[i - 1];
                // Each session folder's text is the numbered Session string followed by that
                // session's own duration in parentheses.
                var sessionNode = AddFolder(sessions, string.Format(Strings.Session, i) + string.Format(" ({0})",
                                                                                                         TimeSpanUtils.
                                                                                                             TimespanToFormatText
                                                                                                             (session
                                                                                                                  .
                                                                                                                  StopTime
                                                                                                              -
                                                                                                              session
                                                                                                                  .
                                                                                                                  StartTime,
                                                                                                              true)));
                AddPropertyNode(sessionNode, Strings.StartTime, session.StartTime.ToString("G"));
                AddPropertyNode(sessionNode, Strings.StopTime, session.StopTime.ToString("G"));
                AddPropertyNode(sessionNode, Strings.SamplingRate, 
                    string.Format(Strings.HzValue, session.SamplingRate));
                AddPropertyNode(sessionNode, Strings.NumberOfSamples, session.NumberOfSamples.ToString());
            }

            // Expanding the root and each direct child fires AfterExpand, which gives those
            // folders the open icon. Expand does not recurse, so the individual session folders
            // under the sessions folder stay collapsed.
            rootNode.Expand();

            foreach (var node in rootNode.Nodes)
                ((TreeNode)node).Expand();
        }

        private TreeNode AddFolder(TreeNode node, string name)
        {
            // The name serves as both key and text, and the closed-folder icon is used for both
            // the normal and selected states.
            return node.Nodes.Add(name, name, ClosedFolderImageIndex, ClosedFolderImageIndex);
        }

        private void AddPropertyNode(TreeNode node, string key, string value)
        {
            // Leaf text is "key: value", so Unit and mV show as "Unit: mV". The key also becomes
            // the node's key.
            node.Nodes.Add(key, key + ": " + value, PropertyImageIndex, PropertyImageIndex);
        }

        private void AddPropertyNode(TreeNode node, string key, string prefix, string value)
        {
            node.Nodes.Add(key, prefix + value, PropertyImageIndex, PropertyImageIndex);
        }

        private void _signalPropertiesTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Only nodes carrying the closed-folder index are switched, so property leaves keep
            // their icon.
            if (e.Node.ImageIndex == ClosedFolderImageIndex)
                e.Node.ImageIndex = OpenFolderImageIndex;
        }

        private void _signalPropertiesTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Mirror of the expand handler: open folders go back to the closed icon.
            if (e.Node.ImageIndex == OpenFolderImageIndex)
                e.Node.ImageIndex = ClosedFolderImageIndex;
        }
    }
}
