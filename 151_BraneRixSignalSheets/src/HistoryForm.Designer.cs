using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.SignalProcessing;

namespace BraneRix.SignalSheets
{
    public partial class HistoryForm : Form
    {
        public HistoryForm()
        {
            InitializeComponent();
        }

        ScoringsUIController _ctrl;
        /// <summary>
        /// Initializes 
        /// </summary>
        /// <param name="ctrl"></param>
        internal void setController(ScoringsUIController ctrl)
        {
            _ctrl = ctrl;

            setContent();
            updateCommandStates();

        }

        /// <summary>
        /// Loads the current revisions
        /// </summary>
        void setContent()
        {
            List<IRevision> revs = new List<IRevision>();
            string name = _ctrl.Base.Recording.Scorings.Active.Group.Name;
            int i = 0;

            while (_ctrl.Base.Recording.Scorings.Revisions.Contains(name, i))
            {
                revs.Add(_ctrl.Base.Recording.Scorings.Revisions[name, i]);
                i++;
            }

            revs.Sort(new Comparison<IRevision>(compareVersions));

            foreach (IRevision r in revs)
            {
                string[] items = new string[3];

                items[0] = r.Version.ToString();
                items[1] = r.DateCreated.ToString();
                items[2] = String.Empty;

                ListViewItem item = new ListViewItem(items);
                item.Tag = r;

                _listView.Items.Add(item);
            }



        }

        /// <summary>
        /// Sorts revisions by descending version
        /// </summary>
        static int compareVersions(IRevision x, IRevision y)
        {
            return y.Version.CompareTo(x.Version);
        }

        /// <summary>
        /// Toggles the state of the OK button
        /// </summary>
        void updateCommandStates()
        {
            _okButton.Enabled = _listView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _okButton_Click(object sender, EventArgs e)
        {
            revertRevision();
        }

        void _listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateCommandStates();
        }

        void _listView_DoubleClick(object sender, EventArgs e)
        {
            revertRevision();
        }

        void revertRevision()
        {
            IRevision rev = (IRevision)_listView.SelectedItems[0].Tag;

            DialogResult r = _ctrl.SwitchToRevision(rev.Content.Name, rev.Version);

            if (r != System.Windows.Forms.DialogResult.Cancel)
                this.Close();
        }
    }
}
