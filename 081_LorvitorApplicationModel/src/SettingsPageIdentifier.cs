/*
 * Settings pages numbered 0 to 10 in declaration order, so inserting a member shifts every value
 * after it.
 */
namespace Lorvitor.ApplicationModel
{
    public enum SettingsPageIdentifier
    {
        General,
        UserAndCompanyPage,
        PatientCustomPropertiesSettingsPage,
        AnalysisPage,
        BioCalibrationPage,
        DeviceSettingsPage,
        DataExchangePage,
        DeviceOptionsControl,
        ReportParametersPage,
        ReportOptionsPage,
        AdvancedPage
    }
}
