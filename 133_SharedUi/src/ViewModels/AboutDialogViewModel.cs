/*
 * Prepares the About dialog's text. The constructor sets the version title and loads the EULA text
 * once. The EULA comes from an embedded RTF resource picked by US or ROTW region and by the
 * language from the language settings. The company lines and the CE logo visibility are computed
 * again on each read.
 */
using System.Reflection;

using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;

using Microsoft.Extensions.Logging;

namespace SharedUi.ViewModels;

using Visibility = Microsoft.UI.Xaml.Visibility;

public class AboutDialogViewModel
{
	public string EulaContent { get; set; } = string.Empty;

	public string TitleVersionText { get; set; } = string.Empty;

	public string CompanyAddress => "Company_Address".GetLocalized();
	public string CompanyZipAndAddress => "Company_ZipAndCity".GetLocalized();
	public string CompanyCountry => "Company_Country".GetLocalized();
	
	public string CopyRightsText => "CopyRights_String".GetLocalized();

	private readonly AppSettings _appSettings;
	private readonly ILanguageSettingsService _languageSettingsService;
	private readonly ILogger<AboutDialogViewModel> _logger;

	private bool _hasCeLogo => _appSettings.HasCe;
	/// <summary>
	/// Visible only when the app settings flag HasCe is true.
	/// </summary>
	public Visibility CeLogoVisibility => _hasCeLogo ? Visibility.Visible : Visibility.Collapsed;

	public AboutDialogViewModel(AppSettings appSettings, ILanguageSettingsService languageSettingsService, ILogger<AboutDialogViewModel> logger)
	{
		_appSettings = appSettings;
		_languageSettingsService = languageSettingsService;
		_logger = logger;
		_logger.LogCallerInfo();
		SetTitleVersionText();
		SetEulaContent();
	}

	private void SetTitleVersionText()
	{
		var version = Assembly.GetExecutingAssembly().GetName().Version;
		var versionString = _appSettings.IsUs ? "US " : String.Empty;
		var headerTextVersion = $"{versionString}Version {version.Major}.{version.Minor}.{version.Build}.{version.Revision}";

		var udi = _appSettings.Udi;
		
		// Major, minor and build are each padded to two digits and revision is left out, so a UDI
		// of "ABC" with 2.3.1 gives "UDI: ABC020301". With no UDI, the title ends in a trailing
		// space.
		var udiText = String.IsNullOrEmpty(udi) ? String.Empty : $"UDI: {udi}{version.Major:00}{version.Minor:00}{version.Build:00}";
		TitleVersionText = $"{headerTextVersion} {udiText}";
	}

	private string GetEulaPath()
	{
		var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
		var region = _appSettings.IsUs ? "US" : "ROTW";
		var languageCode = _languageSettingsService.GetLanguageCode();
		var language = RegionHelper.GetLanguageFromLanguageCode(languageCode);
		// The resource name joins the assembly name, the region and the lower-cased language, for
		// example "App.Assets.EULA.ROTW.EULA.<language>.rtf".
		return $"{assemblyName}.Assets.EULA.{region}.EULA.{language.ToLower()}.rtf";
	}

	private void SetEulaContent()
	{
		var filePath = GetEulaPath();

		using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filePath);

		// A missing resource gives null, so the dialog shows an error text instead of throwing.
		if (stream == null)
		{
			_logger.LogError("Error getting embedded EULA resource from {path}", filePath);
			EulaContent = "Error loading EULA content";
			return;
		}

		using var reader = new StreamReader(stream);
		EulaContent = reader.ReadToEnd();
	}
}
