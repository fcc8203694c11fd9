/*
 * Shows the active license, trial, standard or custom, with its per-feature activation and expiry
 * list. It also lets the user enter an upgrade key. On load, the labels, the upgrade button state
 * and the feature list all come from the active license. A successful upgrade writes the key to
 * the license database, reloads the license and rebuilds the feature list. Any failure in that
 * step is reported as a privilege problem.
 */
using System;
using System.Windows.Forms;
using log4net;
using Lorvitor.CommonStrings;
using BraneRix.Licensing;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class LicenseDialog : Form
    {
        private readonly bool _listResearchVariant;

        public LicenseDialog(bool closeTriggersRestart = false, bool listResearchVariant = false)
        {
            _listResearchVariant = listResearchVariant;
            InitializeComponent();
            // The flag only changes the button text; the button always closes with OK.
            _closeButton.Text = closeTriggersRestart ? Strings.Restart : Strings.Close;
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnUpgradeClick(object sender, EventArgs e)
        {
            LorvitorUpgrade upgradeDialog = new LorvitorUpgrade();

            if (upgradeDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The key code is written to the license database, and then the reloaded active
            // license supplies the new feature options.
            Upgrade upgrade = new Upgrade(upgradeDialog.KeyCode);
            bool inPrivilege = false;
            try
            {
                using (var db = LicenseReader.OpenLicenseDB())
                {
                    db.Write(upgrade);
                }

                var data = LicenseReader.UpdateActiveLicense();
                UpdateFeatures(data.Options);
            }
            catch (Exception ) // all exceptions, it must be a permission issue
            {
                inPrivilege = true;
            }

            // Any failure in the write or reload ends here. A cancelled key dialog returns earlier
            // with no message.
            if (inPrivilege)
            {
                MessageBoxEx.Show(Strings.YouNeedAdministrativePrivilegesToUpgradeLicense,
                                Strings.UpgradeFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            var license = LicenseReader.GetActiveLicense();
            UpdateLabelDescriptionAndUpgradeButton(license);
            UpdateFeatures(license.Options);
        }

        /// <summary>
        /// Update all the feature list for the main form
        /// </summary>
        private void UpdateFeatures(Options options)
        {
            // The list is rebuilt from scratch on each call. Every row has the label and Yes/No,
            // and it gets an expiry column only when the feature has a date.
            _licenseFeaturesListView.Items.Clear();
            FeatureManager featureManager = new FeatureManager(_listResearchVariant);
            featureManager.ActivateFeatures(options);

            foreach (var feature in featureManager.ListFeatures())
            {
                var item = new ListViewItem(feature.Label);

                item.SubItems.Add(feature.IsActivated ? Strings.Yes : Strings.No);

                if (feature.ExpirationDate != null)
                {
                    // Counts whole days from today. An expiry three days ahead shows the date
                    // followed by "(3 days)", exactly one day uses the lowercase singular, and
                    // past dates give a negative count.
                    int daysLeft = (feature.ExpirationDate.Value - DateTime.Today).Days;
                    var days = (daysLeft == 1) ? Strings.Day.ToLower() : Strings.days;

                    item.SubItems.Add(string.Format("{0} ({1} {2})", feature.ExpirationDate.Value.ToShortDateString(),
                        daysLeft.ToString("N0"), days));
                }
                _licenseFeaturesListView.Items.Add(item);
            }
            
        }

        private void UpdateLabelDescriptionAndUpgradeButton(LicenseData license)
        {
            // A license with no options is shown as custom, and upgrading is disabled for it.
            if (license.Options.Count == 0)
            {
                _licenseStatusLbl.Text = Strings.CustomLicenseLabel;
                _licenseDescription.Text = Strings.CustomLicenseDescription;
                _upgradeButton.Enabled = false;
                return;
            }
            
            // how many days have expired
            int days = FeatureManager.TrialLicenseDaysRemaining(license);
            // Zero or more remaining days shows the trial text, and 0 uses the plural format. A
            // negative count falls through to the standard license text.
            if (days >= 0)
            {
                string expireLabel = (days == 1)
                                        ? Strings.TrialLicenseExpiresInDayFormatSingular
                                        : Strings.TrialLicenseExpiresInDaysFormatPlural;
                _licenseStatusLbl.Text = string.Format(expireLabel, days);
                _licenseDescription.Text = Strings.TrialLicenseAllFeaturesEnabledDescription;
                _upgradeButton.Enabled = true;
                return;
            }

            _licenseStatusLbl.Text = Strings.StandardLicenseLabel;
            _licenseDescription.Text = Strings.StandardLicenseDescription;
            _upgradeButton.Enabled = true;
        }
    }
}
