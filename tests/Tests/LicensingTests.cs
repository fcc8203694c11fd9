/*
 * Checks the licensing parts with no licence file and no dongle: the reader and license provider
 * on an empty folder, the licensing wizard's pages, allow-listing plugins by licensing uid,
 * refusing an unsigned licence file, a dongle scan, MAC address wildcard matching, and activating
 * features from licence options. Several tests point the static BasicLicenseProvider.Path at a
 * fresh empty temp folder. The feature test also calls LicenseReader.Reset so the reader works
 * from that folder.
 */
using System.ComponentModel;
using System.IO;
using BraneRix.Licensing;
using Sentinel.SuperPro;
using Xunit;

namespace Tests
{
    public class LicensingTests
    {
        /// <summary>
        /// The attribute makes LicenseManager check this type through BasicLicenseProvider.
        /// </summary>
        [LicenseProvider(typeof(BasicLicenseProvider))]
        class GuardedByBasicProvider { }

        [Fact]
        public void Without_a_licence_file_the_reader_has_none_and_the_provider_refuses()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The provider looks for the licence file in this folder, which is empty.
            BasicLicenseProvider.Path = dir;

            Assert.False(LicenseReader.LicenseFileExists);
            Assert.Null(LicenseReader.LoadLicense());
            // With no file the provider refuses, so IsValid returns false rather than throwing.
            Assert.False(LicenseManager.IsValid(typeof(GuardedByBasicProvider)));
        }

        [Fact]
        public void Licensing_wizard_without_a_licence_file_starts_on_the_intro_page_and_activates_nothing_without_one()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            BasicLicenseProvider.Path = dir;

            using (var wizard = new BraneRix.UI.Forms.Dialogs.LicensingWizard())
            {
                wizard.Show();
                System.Windows.Forms.Application.DoEvents();
                Assert.Equal(BraneRix.CommonStrings.Strings.LicenseActivation, wizard.Text);
                var pages = wizard.Wizard.WizardPages;
                Assert.IsType<BraneRix.UI.Forms.Settings.LicensingStartActivationPage>(pages[0]);
                Assert.IsType<BraneRix.UI.Forms.Settings.LorvitorLicensingActivateFilePage>(pages[1]);
                // After a second Next the active page is still the file page, because the wizard
                // doesn't go past it while it is invalid.
                wizard.Wizard.Next();
                wizard.Wizard.Next();
                Assert.Same(pages[1], wizard.Wizard.ActivePage);
                // no licence file chosen: nothing to finish with
                Assert.False(pages[1].IsValid);
                Assert.False(wizard.LicenseActivated);
                wizard.Close();
            }
        }

        [BraneRix.ComponentModel.ClassLicensing("7A1C-SCAN")]
        class ScannerPlugin { }

        [BraneRix.ComponentModel.ClassLicensing("7A1C-OTHER")]
        class OtherPlugin { }

        [Fact]
        public void Allowed_plugins_license_a_type_by_its_licensing_uid_only()
        {
            var allowed = new AllowedPlugins(new[] { new AllowedPlugin("7A1C-SCAN", "Scanner") });

            Assert.True(allowed.Validate(typeof(ScannerPlugin)));
            Assert.False(allowed.Validate(typeof(OtherPlugin)));
            // A type with no ClassLicensing attribute is refused even when the list isn't empty.
            Assert.False(allowed.Validate(typeof(GuardedByBasicProvider)));
            // An empty allow list refuses every type, including one that matches the uid.
            Assert.False(new AllowedPlugins().Validate(typeof(ScannerPlugin)));
        }

        [Fact]
        public void An_unsigned_licence_file_is_not_read_as_a_licence()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, LicenseReader.LicenseFileName);
            // The XML has the expected shape but no signature.
            File.WriteAllText(file, "<license><content><options /></content></license>");

            // Read verifies the signature and returns null, while ReadUnverified parses the same
            // file anyway.
            Assert.Null(LicenseReader.Read(file));
            Assert.NotNull(LicenseReader.ReadUnverified(file));
        }

        [Fact]
        public void Dongle_scan_without_a_dongle_finds_none_and_reports_it()
        {
            var scanner = new SuperProScanner(SuperProOwner.BraneRix);

            Assert.False(scanner.IsConnected("34d3"));
            var results = scanner.Scan();
            // With no dongle, the scan returns one result that carries errors rather than an empty
            // list.
            Assert.Single(results);
            Assert.True(results[0].HasErrors);
        }

        [Fact]
        public void Mac_addresses_match_with_wildcards_either_way_round()
        {
            var licensed = new MacAddresses("00-1A-2B-*");
            // The licensed prefix matches the second address regardless of case, and one matching
            // address in the set is enough.
            Assert.True(licensed.Matches(new MacAddresses("AA-BB-CC-00-00-00", "00-1a-2b-3c-4d-5e")));
            // This address differs from the pattern in its third byte, so the wildcard doesn't
            // cover it.
            Assert.False(licensed.Matches(new MacAddresses("00-1A-2C-3C-4D-5E")));
        }

        [Fact]
        public void Features_are_activated_only_by_the_licence_options_and_none_without_a_licence()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            BasicLicenseProvider.Path = dir;
            // Reset drops the cached licence, so GetActiveLicense reads the empty folder set just
            // above.
            LicenseReader.Reset();

            var unlicensed = new FeatureManager(false);
            // With no file, GetActiveLicense still returns a licence whose options activate
            // nothing.
            unlicensed.ActivateFeatures(LicenseReader.GetActiveLicense().Options);
            Assert.DoesNotContain(unlicensed.ListFeatures(), f => f.IsActivated);

            var edf = new FeatureManager(false);
            // Only the EDF file format option is given, so exactly one feature may turn on.
            edf.ActivateFeatures(new Options(new[] { new Option((int)BraneRix.ComponentModel.LicenseOption.FileFormatEdf) }));
            var activated = edf.ListFeatures().FindAll(f => f.IsActivated);
            Assert.Single(activated);
            Assert.Equal(BraneRix.ComponentModel.LicenseOption.FileFormatEdf, activated[0].Option);
        }
    }
}
