/*
 * Validates a license for this class at construction through LicenseManager and the
 * BasicLicenseProvider named in its attribute; construction throws LicenseException when
 * validation fails.
 */
using System.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.Viewer
{
    [LicenseProvider(typeof(BasicLicenseProvider))]
    public class LicenseChecker
    {
        private License _license = null;
        public LicenseChecker()
        {
            _license = LicenseManager.Validate(typeof(LicenseChecker), this);
        }
    }
}
