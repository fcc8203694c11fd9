/*
 * Shows every MontageType value in a combo box with its description and writes the chosen value
 * into a caller-supplied property bag under EEGMontage. The constructor fills the list and selects
 * the first entry before any bag exists, so that first selection is neither stored nor reported.
 * Initialize then attaches the bag and, if it already holds a montage, selects the matching entry.
 * GetProperties hands back that same bag object, so the caller sees each later selection written
 * into it.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    public partial class EEGMontageConnectionControl : UserControl
    {
        private PropertyBag _properties;

        #region Constructor
        public EEGMontageConnectionControl()
        {
            var montages = Enum.GetValues(typeof(MontageType)).Cast<MontageType>().ToList();
            InitializeComponent();
            PopulateMontageTypes(montages);
        }

        #endregion

        #region Public Methods

        public PropertyBag GetProperties()
        {
            return _properties;
        }

        public void Initialize(PropertyBag properties)
        {
            _properties = properties;
            if (properties.ValueExists("EEGMontage"))
            {
                // Works because the combo items and this array both come from Enum.GetValues in
                // the same order; a stored value that is not found gives -1, which Math.Max turns
                // into the first entry.
                var idx = Array.IndexOf(Enum.GetValues(typeof(MontageType)), properties["EEGMontage"]);
                // If the index is already the current one, for example the stored montage is the
                // first entry (index 0), no SelectedIndexChanged fires, so the bag keeps its value
                // and DataChanged is not raised.
                _montageComboBox.SelectedIndex = Math.Max(idx, 0);
            }
        }

        public event EventHandler DataChanged;
        #endregion

        #region Properties
        public MontageType MontageType
        {
            get { return (MontageType)((_montageComboBox == null) ? default(MontageType) : _montageComboBox.SelectedValue); }
        }
        #endregion

        #region Helper Methods
        private void PopulateMontageTypes(List<MontageType> montages)
        {
            var values = montages.Select(m => new {Value = m, Text = AppUtilities.MontageTypeDescription(m)}).ToList();
            _montageComboBox.ValueMember = "Value";
            _montageComboBox.DisplayMember = "Text";
            _montageComboBox.DataSource = values;
            _montageComboBox.SelectedIndex = 0;
        }
        #endregion

        #region Events
        private void _montageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnDataChanged(this, EventArgs.Empty);
        }

        private void OnDataChanged(object sender, EventArgs args)
        {
            // Without a bag from Initialize, selection changes are ignored entirely.
            if (_properties != null)
            {
                _properties["EEGMontage"] = MontageType;
                if (DataChanged != null) DataChanged(sender, args);
            }
        }
        #endregion
    }
}
