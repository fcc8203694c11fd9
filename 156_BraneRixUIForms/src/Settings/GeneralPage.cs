/*
 * Backs a settings page for paper size, units, auto-save, epoch size, powerline frequency, page
 * flipping, mouse-wheel scrolling, signal color, watermark, language, data location and event
 * visibility. InitializeSettings calls InitalizeData, which fills the combo boxes and then loads
 * each stored value into its control through the shared SettingsProperties under the
 * ApplicationSettings name. OnApply reads the same keys back from the same controls, and for many
 * of them also writes the value into the static Lorvitor.ComponentModel.Constants.Settings. Text
 * changes in the two numeric boxes revalidate both, and ValidateStatusChanged is raised only when
 * IsValid flips. Wake-critical marker choices made in the marker dialog are held in a field, and
 * only OnApply writes them out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Core.LanguageSupport;
using BraneRix.UI.Forms.Dialogs;
using EventArgs = System.EventArgs;
using Mode = Lorvitor.ComponentModel.Mode;

namespace BraneRix.UI.Forms.Settings
{
    public partial class GeneralPage : SettingsPage, IValidatingControl
    {
        /// <summary>
        /// Supplies the event list for the marker dialog, the current download folder, and the
        /// library manager that receives a new data location.
        /// </summary>
        readonly IApplication _application;
        /// <summary>
        /// Shared store keyed by setting name; InitalizeData and OnApply both set its Name to
        /// ApplicationSettings before touching any key.
        /// </summary>
        readonly SettingsProperties _properties;
        /// <summary>
        /// Working copy of the wake-critical marker list. SetUpEventVisibility seeds it from the
        /// global settings, the marker dialog's Applied event replaces it, and OnApply persists it.
        /// A null value falls back to the global list when the dialog opens, and to an empty list
        /// when applied.
        /// </summary>
        string[] _temporaryWakeCriticalMarkerDefinitions;

        public GeneralPage(IApplication application, SettingsProperties properties)
        {
            _application = application;
            _properties = properties;

            // Controls must exist before any field below is touched; data loading happens later,
            // when InitializeSettings calls InitalizeData.
            InitializeComponent();

            // only admins can change data location, figure out in initialize
            _dataLocationTextBox.ReadOnly = false;
            // These defaults hold unless InitalizeData finds a non-admin session with a default
            // DataLocation, in which case it locks both controls.
            _browseButton.Enabled = true;
        }

        /// <inheritdoc />
        public override Image Image => Images.Options_1_32;

        /// <inheritdoc />
        public override string Heading => Strings.General;

        private void InitalizeData()
        {
            _paperSizeComboBox.Items.Add(Strings.A4);
            _paperSizeComboBox.Items.Add(Strings.Letter);
            _paperSizeComboBox.Items.Add(Strings.Legal);

            _unitSystemComboBox.Items.Add(Strings.UnitSystemMetric);
            _unitSystemComboBox.Items.Add(Strings.UnitSystemUS);

            // Item order Top, Center, Bottom is relied on by OnApply, which casts SelectedIndex
            // straight to WatermarkVerticalLocation.
            _watermarkLocationComboBox.Items.Add(Strings.LocationTop);
            _watermarkLocationComboBox.Items.Add(Strings.LocationCenter);
            _watermarkLocationComboBox.Items.Add(Strings.LocationBottom);
            
            var languageManager = new LanguageManager();
            // Cultures are found relative to the executable's folder. The list is sorted by
            // culture name, so the prefix lookup in SelectLanguage reaches the shortest matching
            // name first, e.g. "de" before "de-DE".
            languageManager.Initialize(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));
            // The combo holds CultureInfo objects and shows each one's NativeName; OnApply reads
            // SelectedItem back as a CultureInfo.
            _languageDropdownList.DisplayMember = nameof(CultureInfo.NativeName);
            _languageDropdownList.Items.AddRange(languageManager.Cultures.OrderBy(x => x.Name).Cast<object>().ToArray());


            var languageID = AppUtilities.GetLanguageID();
            // Falls back to English when the stored ID matches no listed culture. If English is
            // missing too, nothing is selected and OnApply skips language handling.
            if (!SelectLanguage(languageID))
            {
                SelectLanguage("en");
            }

            _defaultLocaleSettings.Checked = AppUtilities.GetUseDefaultLocale();

            _properties.Name = nameof(ApplicationSettings);
            // Each call pairs a key with its default and its control. OnApply reads the same key
            // from the same control, so adding a setting means adding both sides.
            _properties.SetControlValue(nameof(ApplicationSettings.PaperSize), (int) PaperSize.A4, _paperSizeComboBox);
            _properties.SetControlValue(nameof(ApplicationSettings.SetPaperSize), false, _setPaperSizeCheckBox);
            _properties.SetControlValue(nameof(ApplicationSettings.AutoSaveActive), true, _autoSaveWorkspacesCheckBox);
            _properties.SetControlValue(nameof(ApplicationSettings.AutoSaveInterval), 10, _autoSaveDurationTextBox);
            _properties.SetControlValue(nameof(ApplicationSettings.DefaultEpochSize), Lorvitor.ComponentModel.Constants.Settings.DefaultEpochDuration, _defaultEpochSizeDuration);
            _properties.SetControlValue(nameof(ApplicationSettings.UnitSystem), (int) SystemUnits.UnitSystem.Metric, _unitSystemComboBox);
            _properties.SetControlValue(nameof(ApplicationSettings.WatermarkLocation), (int) WatermarkVerticalLocation.Center, _watermarkLocationComboBox);
            _properties.SetControlValue(nameof(ApplicationSettings.WatermarkOpacity), Lorvitor.ComponentModel.Constants.Settings.WatermarkOpacity, _watermarkOpacityTrackBar);

            // CheckedChanged fires only when the check state changes, so the combo's enabled state
            // is synced once here; _setPaperSizeCheckBox_CheckedChanged keeps it in step
            // afterwards.
            _paperSizeComboBox.Enabled = _setPaperSizeCheckBox.Checked;

            // Items are 50 Hz then 60 Hz. The stored value is an int, and OnApply converts it
            // through AppUtilities.PowerlineAppSettingToFrequency.
            _powerlineFrequencyComboBox.Items.Add(string.Format(Strings.HzValue, 50d));
            _powerlineFrequencyComboBox.Items.Add(string.Format(Strings.HzValue, 60d));
            _properties.SetControlValue(nameof(ApplicationSettings.PowerLineFrequency),
                                        (int) Lorvitor.ComponentModel.Constants.PowerlineFrequency.Freq50Hz, _powerlineFrequencyComboBox);

            // Both buttons of each group go through SetControlValueEnabledState with the same key;
            // their checked state is set separately, below and in SetUpWheelScrollingMode.
            _properties.SetControlValueEnabledState(nameof(ApplicationSettings.HalfPageFlip), _halfPageDefaultRadioButton);
            _properties.SetControlValueEnabledState(nameof(ApplicationSettings.HalfPageFlip), _fullPageDefaultRadioButton);

            _properties.SetControlValueEnabledState(nameof(ApplicationSettings.MouseWheelScrollMode), _tenthPageMouseWheelScrollRadioButton);
            _properties.SetControlValueEnabledState(nameof(ApplicationSettings.MouseWheelScrollMode), _oneEpochMouseWheelScrollRadioButton);
            _properties.SetControlValueEnabledState(nameof(ApplicationSettings.MouseWheelScrollMode), _fullPageFlipMouseWheelScrollRadioButton);
            SetUpWheelScrollingMode();
            SetUpEventVisibility();

            // Signal color
            _properties.SetControlValue(nameof(ApplicationSettings.DefaultSelectionSignal), Color.Blue, _captionColorPictureBox, _captionColorButton);

            // Data location
            if (!Lorvitor.ComponentModel.Constants.Settings.AdminMode && _properties.HasDefaultValue(nameof(ApplicationSettings.DataLocation)))
            {
                // Non-admin session with a default DataLocation: show the default and lock the
                // text box and the Browse button. Because the box ends up disabled, OnApply skips
                // its data-location branch.
                var settingValue = _properties.GetDefault(nameof(ApplicationSettings.DataLocation));
                _dataLocationTextBox.Text = settingValue.Value.ToString();
                _dataLocationTextBox.ReadOnly = true;
                _dataLocationTextBox.Enabled = false;
                _browseButton.Enabled = false;
            }
            else
            {
                // Admins start from an empty default, which the validator treats as valid;
                // everyone else defaults to the recording path.
                _properties.SetControlValue(nameof(ApplicationSettings.DataLocation), Lorvitor.ComponentModel.Constants.Settings.AdminMode ? string.Empty : PathInfo.RecordingPath, _dataLocationTextBox);
            }

            // Defaults to half-page flip when nothing is stored; exactly one of the two buttons
            // ends up checked.
            var halfPageValue = _properties.GetBoolValue(nameof(ApplicationSettings.HalfPageFlip), true);
            _halfPageDefaultRadioButton.Checked = halfPageValue;
            _fullPageDefaultRadioButton.Checked = !halfPageValue;

            // hide unused controls in cloud mode 
            if (Lorvitor.ComponentModel.Constants.Settings.CloudMode == Mode.CloudMode.Cloud || Lorvitor.ComponentModel.Constants.Settings.CloudMode == Mode.CloudMode.Test)
            {
                // Hiding only affects display; OnApply still reads the auto-save and epoch
                // controls, and reads the data location whenever its box is enabled.
                dataLocationPanel.Visible = false;
                autoSavePanel.Visible = false;
                epochPanel.Visible = false;
            }
        }

        /// <summary>
        /// Reads the current globals rather than _properties, so the page opens on the values now
        /// in effect.
        /// </summary>
        private void SetUpEventVisibility()
        {
            // The settings page has not yet been submitted so storing the inital config in a temporary variable
            _temporaryWakeCriticalMarkerDefinitions = Lorvitor.ComponentModel.Constants.Settings.WakeCriticalMarkerDefinitions;
            // Any value other than Hidden, including one not listed, checks the gray-out button.
            switch (Lorvitor.ComponentModel.Constants.Settings.EventVisibility)
            {
                case Lorvitor.ComponentModel.Constants.EventVisibility.GrayedOut:
                default:
                {
                    _grayOutRadioButton.Checked = true;
                    break;
                }
                case Lorvitor.ComponentModel.Constants.EventVisibility.Hidden:
                    _hideRadioButton.Checked = true;
                    break;
            }
        }

        private void SetUpWheelScrollingMode()
        {
            // TenthPage is both the default when nothing is stored and the fallback for any
            // unmatched value, the same fallback OnApply uses when no button is checked.
            var mode = _properties.GetEnumValue(nameof(ApplicationSettings.MouseWheelScrollMode), MouseWheelScrollMode.TenthPage);
            switch (mode)
            {
                case MouseWheelScrollMode.OneEpoch:
                {
                    _oneEpochMouseWheelScrollRadioButton.Checked = true;
                    break;
                }
                case MouseWheelScrollMode.FullPage:
                    _fullPageFlipMouseWheelScrollRadioButton.Checked = true;
                    break;
                default:
                    _tenthPageMouseWheelScrollRadioButton.Checked = true;
                    break;
            }
        }

        private bool SelectLanguage(string id)
        {
            // Case-insensitive prefix match on the culture name, so "en" selects the first listed
            // culture whose name starts with "en", such as "en" or "en-US".
            var item = _languageDropdownList.Items.OfType<CultureInfo>().FirstOrDefault(x => x.Name.StartsWith(id, StringComparison.OrdinalIgnoreCase));
            if (item == null)
            {
                return false;
            }
            _languageDropdownList.SelectedItem = item;
            return true;
        }

        /// <inheritdoc />
        public override Task OnApply()
        {
            // Mirrors InitalizeData: the same keys are read from the same controls, and the two
            // text-box reads pass the same defaults (10 and DefaultEpochDuration).
            _properties.Name = nameof(ApplicationSettings);
            _properties.GetControlValue(nameof(ApplicationSettings.PaperSize), _paperSizeComboBox);
            _properties.GetControlValue(nameof(ApplicationSettings.SetPaperSize), _setPaperSizeCheckBox);
            _properties.GetControlValue(nameof(ApplicationSettings.AutoSaveActive), _autoSaveWorkspacesCheckBox);
            _properties.GetControlValue(nameof(ApplicationSettings.AutoSaveInterval), 10, _autoSaveDurationTextBox);
            _properties.GetControlValue(nameof(ApplicationSettings.DefaultEpochSize), Lorvitor.ComponentModel.Constants.Settings.DefaultEpochDuration, _defaultEpochSizeDuration);
            _properties.GetControlValue(nameof(ApplicationSettings.UnitSystem), _unitSystemComboBox);
            _properties.GetControlValue(nameof(ApplicationSettings.WatermarkLocation), _watermarkLocationComboBox);
            _properties.GetControlValue(nameof(ApplicationSettings.WatermarkOpacity), _watermarkOpacityTrackBar);

            // These next 4 lines are required to refresh the plot after applying the settings. This would normally happen in the ApplySettingsformula formula.
            var powerlineFilter = _properties.GetControlValue(nameof(ApplicationSettings.PowerLineFrequency), _powerlineFrequencyComboBox);
            // Only an int result updates the global filter; any other result leaves the current
            // filter as it is.
            if (powerlineFilter is int i)
            {
                Lorvitor.ComponentModel.Constants.Settings.PowerlineFilter = AppUtilities.PowerlineAppSettingToFrequency(i);
            }

            // Signal color
            _properties.GetBackColorControlValue(nameof(ApplicationSettings.DefaultSelectionSignal), _captionColorPictureBox);
            // The picture box's BackColor holds the color chosen through GetColor; it is copied to
            // the global setting after being stored.
            Lorvitor.ComponentModel.Constants.Settings.DefaultSelectionColor = _captionColorPictureBox.BackColor;

            Lorvitor.ComponentModel.Constants.Settings.WatermarkOpacity = _watermarkOpacityTrackBar.Value;
            // Any index that is not a defined WatermarkVerticalLocation value falls back to
            // Center. Valid indices are cast directly, so the combo's item order must match the
            // enum.
            Lorvitor.ComponentModel.Constants.Settings.WatermarkLocation = Enum.IsDefined(typeof(WatermarkVerticalLocation), _watermarkLocationComboBox.SelectedIndex)
                                                                          ? (WatermarkVerticalLocation) _watermarkLocationComboBox.SelectedIndex
                                                                          : WatermarkVerticalLocation.Center;

            // Half-page flip is stored and pushed to the global directly from the radio button,
            // not through GetControlValue.
            _properties.SetValue(nameof(ApplicationSettings.HalfPageFlip), _halfPageDefaultRadioButton.Checked);
            Lorvitor.ComponentModel.Constants.Settings.HalfPageFlip = _halfPageDefaultRadioButton.Checked;

            // Language handling
            if (_languageDropdownList.SelectedItem is CultureInfo cultureInfo)
            {
                var oldID = AppUtilities.GetLanguageID();
                var newID = cultureInfo.Name;

                var oldDefaultLocale = AppUtilities.GetUseDefaultLocale();
                var newDefaultLocale = _defaultLocaleSettings.Checked;
                // A restart is requested only if the culture name or the default-locale flag
                // differs from what is stored. For example, keeping the same language and leaving
                // the box unchanged writes nothing.
                if (newID != oldID || oldDefaultLocale != newDefaultLocale)
                {
                    AppUtilities.SetLanguageID(newID);
                    AppUtilities.SetUseDefaultLocale(newDefaultLocale);
                    NeedsRestart = true;
                }
            }

            // A disabled box means InitalizeData locked in the non-admin default, so nothing is
            // written.
            if (_dataLocationTextBox.Enabled)
            {
                if (_dataLocationTextBox.Text.HasContent())
                {
                    // Skips both the stored write and the library manager call when the folder is
                    // unchanged.
                    if (_application.Settings.DownloadFolder != _dataLocationTextBox.Text)
                    {
                        _properties.GetTextControlValue(nameof(ApplicationSettings.DataLocation), _dataLocationTextBox);
                        _application.RecordingIndexer.LibraryManager.SetDownloadFolder(_dataLocationTextBox.Text);
                    }
                }
                else
                {
                    // An empty box removes the stored key and passes null to SetDownloadFolder, in
                    // line with the validator's rule that empty means the default location.
                    _properties.Remove(nameof(ApplicationSettings.DataLocation));
                    _application.RecordingIndexer.LibraryManager.SetDownloadFolder(null);
                }
            }

            // The first checked button maps to its mode; with none checked, TenthPage is used.
            var scrollMode = _oneEpochMouseWheelScrollRadioButton.Checked ? MouseWheelScrollMode.OneEpoch :
                             _fullPageFlipMouseWheelScrollRadioButton.Checked ? MouseWheelScrollMode.FullPage : 
                             MouseWheelScrollMode.TenthPage;
            _properties.SetValue(nameof(ApplicationSettings.MouseWheelScrollMode), (int) scrollMode);
            Lorvitor.ComponentModel.Constants.Settings.MouseWheelScrollingMode = scrollMode;

            // Gray-out wins if checked, otherwise Hidden if checked. With neither checked the
            // result is GrayedOut, the same fallback SetUpEventVisibility uses.
            var eventVisibility = _grayOutRadioButton.Checked ? Lorvitor.ComponentModel.Constants.EventVisibility.GrayedOut :
                _hideRadioButton.Checked ? Lorvitor.ComponentModel.Constants.EventVisibility.Hidden : Lorvitor.ComponentModel.Constants.EventVisibility.GrayedOut;
            _properties.SetValue(nameof(ApplicationSettings.EventVisibility), (int) eventVisibility);
            Lorvitor.ComponentModel.Constants.Settings.EventVisibility = eventVisibility;
            
            // applies the temporary variable containing the temporary configured settings
            var wakeCriticalMarkersValue = string.Join(";", _temporaryWakeCriticalMarkerDefinitions ?? Array.Empty<string>());
            // Markers are stored as one semicolon-joined string, e.g. ["A","B"] becomes "A;B". A
            // null working copy stores an empty string and sets the global list to empty.
            _properties.SetValue(nameof(ApplicationSettings.WakeCriticalMarkers), wakeCriticalMarkersValue);
            Lorvitor.ComponentModel.Constants.Settings.WakeCriticalMarkerDefinitions = _temporaryWakeCriticalMarkerDefinitions ?? Array.Empty<string>();

            return Task.CompletedTask;
        }

        static readonly ILog _logger = log4net.LogManager.GetLogger(typeof(GeneralPage));

        /// <summary>
        /// Setting e.Cancel keeps focus in the box until the path passes. _browseButton has
        /// CausesValidation turned off, so it can still be clicked while the box holds an invalid
        /// path.
        /// </summary>
        private void _dataLocationTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(_dataLocationTextBox.Text))
            {
                // empty is valid, it means that we should use the default location
                _errorProvider.Clear();
            }
            else if (!Directory.Exists(_dataLocationTextBox.Text))
            {
                // A non-empty path must name an existing directory.
                _errorProvider.SetError(_dataLocationTextBox, Strings.DataLocationError);
                e.Cancel = true;
            }
            // When Signalview is in admin mode then the data path must be a network path 
            else if (Lorvitor.ComponentModel.Constants.Settings.AdminMode && !AppUtilities.IsNetworkPath(_dataLocationTextBox.Text))
            {
                // In admin mode, an existing directory must also be a network path.
                _errorProvider.SetError(_dataLocationTextBox, Strings.AdminModeDownloadLocationWarning);
                e.Cancel = true;
            }
            else
            {
                _errorProvider.Clear();
            }
        }

        private void _browseButton_Click(object sender, System.EventArgs e)
        {
            // Starts the dialog at the current text. The chosen folder is only copied into the
            // box; it is checked later, when the box's Validating event runs.
            var folderSelectDialog = new FolderSelectDialog
            {
                Title = Strings.FolderSelectionDescription,
                InitialDirectory = _dataLocationTextBox.Text
            };

            // The dialog is parented to this page's window handle.
            if (folderSelectDialog.ShowDialog(Handle))
            {
                _dataLocationTextBox.Text = folderSelectDialog.FileName;
            }
        }

        /// <inheritdoc />
        public event EventHandler ValidateStatusChanged;

        private void OnValidatingTextChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }

        /// <summary>
        /// Clears every error first, so a corrected field loses its icon. Epoch size is checked
        /// only when auto-save passes, so at most one field shows an error at a time.
        /// </summary>
        private void ValidateControls()
        {
            _errorProvider.Clear();

            bool result = ValidateAutoSaveDuration();
            if (result)
            {
                result = ValidateEpochDuration();
            }

            SetValid(result);
        }

        private bool ValidateEpochDuration()
        {
            var result = true;
            // The accepted range is 2 to 299: 2 passes and 300 fails. Text that is not an integer
            // also makes the page invalid.
            if (int.TryParse(_defaultEpochSizeDuration.Text, out var integerValue))
            {
                if (integerValue < 2 || integerValue >= 300)
                {
                    _errorProvider.SetIconAlignment(_defaultEpochSizeDuration, ErrorIconAlignment.MiddleRight);
                    _errorProvider.SetError(_defaultEpochSizeDuration, string.Format(Strings.AutoSaveRangeInterval, 2, 300));
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        private bool ValidateAutoSaveDuration()
        {
            var result = true;
            // Same 2 to 299 range as the epoch check; non-numeric text also gets the range
            // message.
            if (int.TryParse(_autoSaveDurationTextBox.Text, out var integerValue))
            {
                if (integerValue < 2 || integerValue >= 300)
                {
                    _errorProvider.SetIconAlignment(_autoSaveDurationTextBox, ErrorIconAlignment.MiddleRight);
                    _errorProvider.SetError(_autoSaveDurationTextBox, string.Format(Strings.AutoSaveRangeInterval, 2, 300));
                    result = false;
                }
            }
            else
            {
                _errorProvider.SetError(_autoSaveDurationTextBox, string.Format(Strings.AutoSaveRangeInterval, 2, 300));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Starts true, so the first failed check raises ValidateStatusChanged.
        /// </summary>
        private bool _isValid = true;

        /// <summary>
        /// Raises the event only on a change, so repeated keystrokes with the same outcome stay
        /// silent.
        /// </summary>
        private void SetValid(bool value)
        {
            if (value != _isValid)
            {
                _isValid = value;
                ValidateStatusChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <inheritdoc />
        public bool IsValid => _isValid;

        private void _setPaperSizeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _paperSizeComboBox.Enabled = _setPaperSizeCheckBox.Checked;
        }

        /// <inheritdoc />
        protected override Task InitializeSettings()
        {
            InitalizeData();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The dialog opens on the control's current color, and only OK replaces it, so Cancel
        /// leaves the color as it was. This BackColor is the value OnApply reads.
        /// </summary>
        private void GetColor(Control colorControl)
        {
            _colorDialog.Color = colorControl.BackColor;

            if (_colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                colorControl.BackColor = _colorDialog.Color;
            }
        }

        private void _captionColorButton_Click(object sender, EventArgs e)
        {
            GetColor(_captionColorPictureBox);
        }

        private void _watermarkOpacityTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // Shows the slider value as a percentage and refreshes the preview fill.
            _watermarkOpacityLabel.Text = $"{Strings.Opacity}: {_watermarkOpacityTrackBar.Value} %";
            DrawWatermarkExample();
        }


        /// <summary>
        /// Alpha = Value * 255 / Maximum in integer math. With Maximum 100, a value of 50 gives 127
        /// and a value of 100 gives 255; the fill is always black.
        /// </summary>
        private void DrawWatermarkExample()
        {
            // The color gets a custom opacity based on the opacity selection of the slider control
            _watermarkExampleLabel.BackColor = Color.FromArgb(_watermarkOpacityTrackBar.Value * 255 / _watermarkOpacityTrackBar.Maximum, 0, 0, 0);
        }

        /// <summary>
        /// Border alpha adds 10% of the range before scaling and is capped at 255. A value of 0
        /// gives 25, 50 gives 153, and 100 would give 280.5, so it is capped to 255.
        /// </summary>
        private void _watermarkExampleLabel_Paint(object sender, PaintEventArgs e)
        {
            // We add some extra opacity to the border so that the user always sees where the border is
            int opacity = (int) Math.Min((_watermarkOpacityTrackBar.Value + 0.1 * _watermarkOpacityTrackBar.Maximum)
                                         * 255 / _watermarkOpacityTrackBar.Maximum, 255);
            Color drawColor = Color.FromArgb(opacity, 0, 0, 0);
            ControlPaint.DrawBorder(e.Graphics, _watermarkExampleLabel.DisplayRectangle, drawColor, ButtonBorderStyle.Solid);
        }

        private void _eventSelection_Click(object sender, EventArgs e)
        {
            // Opens on the working copy when one exists, else on the global list, so choices made
            // earlier in this session are kept.
            var selectedMarkers = _temporaryWakeCriticalMarkerDefinitions ?? Lorvitor.ComponentModel.Constants.Settings.WakeCriticalMarkerDefinitions;
            
            var markerSelection = new MarkerSelection(_application.Events, selectedMarkers, true);
            var dialog = new SelectMarkersDialog
            {
                StartPosition = FormStartPosition.CenterParent
            };
            dialog.Initialize(markerSelection, true);

            // stores the configured settings in the temporary variables until the ok button is pressed
            markerSelection.Applied += (_, args) =>
            {
                // Replaces the working copy only; OnApply writes it out.
                _temporaryWakeCriticalMarkerDefinitions = args.Data;
            };
            
            // Closing on RequestClose uninitializes the dialog first.
            markerSelection.RequestClose += (_, __) =>
            {
                dialog.Uninitialize();
                dialog.Close();
            };
            // Modal; the handlers above run while the dialog is open.
            dialog.ShowDialog();
        }
    }
}
