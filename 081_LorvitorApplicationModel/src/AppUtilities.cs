/*
 * Static helpers for a Windows Forms application: shortcut and time-window menu text, language and
 * locale settings kept in the registry, localized PDF lookup and launch, device plugin discovery,
 * data-folder resolution, free file names and template serialization. Each public method stands on
 * its own and shares no mutable state with the others, apart from the registry values and files
 * they read and write. The language methods chain: GetLanguageID reads the current-user key, then
 * the machine key, and copies a machine-wide value into the current-user key, and
 * SetCurrentThreadLocale builds both thread cultures from its result. GetDataPath hands each
 * requested base folder in turn to GetDataPathIfValid, which checks write access and creates the
 * folder according to the option flags.
 */
namespace Lorvitor.ApplicationModel
{
    using log4net;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.SystemUtilities;
    using Lorvitor.SystemUtilities.Extensions;
    using Utilities = Lorvitor.ComponentModel.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Win32;

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable"), SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification="These are really just utilities, they don't deserve an individual file")]
    public sealed class AppUtilities
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Utilities));
        /// <summary>
        /// Windows shell API call behind IsNetworkPath; it reports UNC paths and drive letters
        /// mapped to network shares as network paths.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint="PathIsNetworkPath")]
        private static extern bool PathIsNetworkPath(string pszPath);
        /// <summary>
        /// Composite format inserted by NextAvailableFilename; {0} takes the running index, so
        /// "report.txt" becomes the pattern "report ({0}).txt".
        /// </summary>
        private static string numberPattern = " ({0})";
        /// <summary>
        /// Opaque grey used as the colour key in ImageToIcon; every pixel that equals it exactly is
        /// made fully transparent.
        /// </summary>
        public static readonly Color TransparentKey = Color.FromArgb(0xc0, 0xc0, 0xc0);

        /// <summary>
        /// Bit flags that GetDataPath combines. The three folder flags are tried in the fixed order
        /// CommonAppData, AppData, LocalAppData, whatever order they are combined in. CreateFolder,
        /// UseCompanyPathName and FailOnDenyWrite change how each folder is handled.
        /// </summary>
        [Flags]
        public enum DataPathOptions
        {
            CreateFolder = 1,
            CommonAppData = 2,
            AppData = 4,
            UseCompanyPathName = 8,
            FailOnDenyWrite = 16,
            LocalAppData = 32
        }

        /// <summary>
        /// Returns a string containing the name of the key without any "NumPad" prefix,
        /// and with a '+' sign added to each key that is pressed together with the first.
        /// E.g. for Keys.Control | Keys.Shift | Keys.D0 the return value is "Ctrl+Shift+0".
        /// </summary>
        /// <param name="keys">
        /// The Keys value for which the string should resolve.
        /// </param>
        /// <returns>
        /// Combined string for the Keys or an empty string if there are no keys pressed.
        /// </returns>
        public static string ParseKeyData(Keys keys)
        {
            if (keys == Keys.None)
            {
                return string.Empty;
            }
            // Modifiers are always emitted in the order Ctrl, Alt, Shift, whatever order the flags
            // were combined in.
            string modifiers = string.Empty;
            if ((keys & Keys.Control) == Keys.Control)
            {
                modifiers = modifiers + "Ctrl+";
            }
            if ((keys & Keys.Alt) == Keys.Alt)
            {
                modifiers = modifiers + "Alt+";
            }
            if ((keys & Keys.Shift) == Keys.Shift)
            {
                modifiers = modifiers + "Shift+";
            }
            // Masking with KeyCode drops the modifier bits; with only modifiers pressed the name
            // is "None", so Keys.Control gives "Ctrl+None", and Keys.NumPad5 gives "Num5" after
            // the replace below.
            string keyName = (keys & Keys.KeyCode).ToString();
            keyName = keyName.Replace("NumPad", "Num");
            // The top-row digit keys have enum names D0 to D9; each is reduced to its bare digit,
            // while other names such as F5 pass through unchanged.
            if (keyName == "D0")
            {
                keyName = "0";
            }
            if (keyName == "D1")
            {
                keyName = "1";
            }
            if (keyName == "D2")
            {
                keyName = "2";
            }
            if (keyName == "D3")
            {
                keyName = "3";
            }
            if (keyName == "D4")
            {
                keyName = "4";
            }
            if (keyName == "D5")
            {
                keyName = "5";
            }
            if (keyName == "D6")
            {
                keyName = "6";
            }
            if (keyName == "D7")
            {
                keyName = "7";
            }
            if (keyName == "D8")
            {
                keyName = "8";
            }
            if (keyName == "D9")
            {
                keyName = "9";
            }
            return (modifiers + keyName);
        }

        /// <summary>
        /// Adds a menu item labelled with the span's text unless an item with the same text is
        /// already in the menu, so the window span never appears twice.
        /// </summary>
        private static void AddTimeSpanToMenu(TimeSpan span, ContextMenuStrip menu)
        {
            ToolStripMenuItem item = new ToolStripMenuItem
            {
                Text = TimeSpanUtils.TimeSpanToText(span)
            };
            // Comparing by Text rather than by span means a span whose text equals an existing
            // label is not added.
            if (!(from ToolStripMenuItem iterItem in menu.Items.Cast<ToolStripMenuItem>() select iterItem).Any<ToolStripMenuItem>(delegate (ToolStripMenuItem iterItem) {
                return item.Text == iterItem.Text;
            }))
            {
                menu.Items.Add(item);
            }
        }

        /// <summary>
        /// A new array is built on each read, so a caller may change the returned array without
        /// affecting later reads.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId="Member", Justification="More code"), SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification="Dealt w")]
        public static int[] FixedMenuSeconds =>
            new int[] { 
                2, 5, 10, 0x19, 30, 60, 120, 180, 300, 600, 0x4b0, 0x708, 0xe10, 0x1c20, 0x3840, 0x7080
             };

        /// <summary>
        /// Appends the fixed entries from "2s" to "8h" in ascending order, and slots the current
        /// window span in between the two fixed entries it lies strictly between. For a 45-second
        /// window the order runs "40s", then the 45-second item, then "1m". A span equal to a fixed
        /// value adds no extra item, because every test is strict. The menu is not cleared here, so
        /// the caller must start with an empty menu to avoid duplicated fixed entries.
        /// </summary>
        public static void PopulateTimeMenu(ContextMenuStrip menu, TimeSpan windowSpan)
        {
            ToolStripMenuItem item;
            // Spans under two seconds go before the first fixed entry, and spans over eight hours
            // go after the last one.
            if (windowSpan.TotalSeconds < 2.0)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "2s"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalSeconds > 2.0) && (windowSpan.TotalSeconds < 5.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "5s"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalSeconds > 5.0) && (windowSpan.TotalSeconds < 10.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "10s"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalSeconds > 10.0) && (windowSpan.TotalSeconds < 25.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "25s"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalSeconds > 25.0) && (windowSpan.TotalSeconds < 30.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "30s"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalSeconds > 30.0) && (windowSpan.TotalSeconds < 40.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "40s"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalSeconds > 40.0) && (windowSpan.TotalSeconds < 60.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "1m"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalMinutes > 1.0) && (windowSpan.TotalMinutes < 2.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "2m"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalMinutes > 2.0) && (windowSpan.TotalMinutes < 3.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "3m"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalMinutes > 3.0) && (windowSpan.TotalMinutes < 5.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "5m"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalMinutes > 5.0) && (windowSpan.TotalMinutes < 10.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "10m"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalMinutes > 10.0) && (windowSpan.TotalMinutes < 30.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "30m"
            };
            menu.Items.Add(item);
            // The upper bound switches to TotalHours here; "< 1 hour" is the same as "< 60
            // minutes", so the span still falls between "30m" and "1h".
            if ((windowSpan.TotalMinutes > 30.0) && (windowSpan.TotalHours < 1.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "1h"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalHours > 1.0) && (windowSpan.TotalHours < 2.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "2h"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalHours > 2.0) && (windowSpan.TotalHours < 4.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "4h"
            };
            menu.Items.Add(item);
            if ((windowSpan.TotalHours > 4.0) && (windowSpan.TotalHours < 8.0))
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
            item = new ToolStripMenuItem
            {
                Text = "8h"
            };
            menu.Items.Add(item);
            if (windowSpan.TotalHours > 8.0)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
        }

        /// <summary>
        /// Loads all device UI plugins on each call and returns the first whose DeviceID matches
        /// exactly, or null when none does.
        /// </summary>
        public static IDeviceUIPlugin GetDeviceUiPlugin(string deviceId)
        {
            return (from p in Lorvitor.ComponentModel.PluginLoader.LoadPlugins(PluginType.DeviceUI, null).Cast<IDeviceUIPlugin>() select p).FirstOrDefault((IDeviceUIPlugin plugin) => plugin.DeviceID == deviceId);
        }

        /// <summary>
        /// Takes the lower-cased English culture name up to its first space, so "German (Germany)"
        /// gives "german"; PdfPathForCurrentLanguage builds file names from this word.
        /// </summary>
        public static string GetCurrentLanguageEnglishName()
        {
            string str = Thread.CurrentThread.CurrentUICulture.EnglishName.ToLower();
            string[] strArray = str.Split(new char[] { ' ' });
            if (strArray.Length > 0)
            {
                return strArray[0];
            }
            return str;
        }

        /// <summary>
        /// The owner argument is not used; the manual is looked up in the application folder.
        /// </summary>
        public static void ShowHelp(Control owner)
        {
            OpenPdfForCurrentLanguage(PathInfo.ApplicationPath, "Software Manual");
        }

        public static void OpenPdfForCurrentLanguage(string path, string pdfPrefix)
        {
            OpenPdf(PdfPathForCurrentLanguage(path, pdfPrefix));
        }

        /// <summary>
        /// Tries "&lt;prefix&gt;.&lt;language&gt;.pdf" first, for example "Software
        /// Manual.german.pdf". The English file is returned without checking that it exists, so
        /// OpenPdf decides what happens when it is missing.
        /// </summary>
        public static string PdfPathForCurrentLanguage(string path, string pdfPrefix)
        {
            string str = Path.Combine(path, pdfPrefix + "." + GetCurrentLanguageEnglishName() + ".pdf");
            if (File.Exists(str))
            {
                return str;
            }
            return Path.Combine(path, pdfPrefix + ".english.pdf");
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        public static bool OpenPdf(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                Process.Start("\"" + path + "\"");
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Could not open file " + path, exception);
                return false;
            }
        }

        public static bool HookupDocumentAvailable()
        {
            // A null application path is treated as empty, which makes the file name relative to
            // the current directory.
            return File.Exists(Path.Combine((PathInfo.ApplicationPath ?? string.Empty), "T3-Hookup.pdf"));
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        public static void LaunchHookupDocument()
        {
            if (HookupDocumentAvailable())
            {
                Process.Start(Path.Combine(PathInfo.ApplicationPath, "T3-Hookup.pdf"));
            }
        }

        /// <summary>
        /// Shifts the form into the working area of the screen that holds most of it. Right and
        /// bottom are handled before left and top, so a form larger than the work area ends up
        /// aligned to its left and top edges. Example: with a work-area right edge at 1920 and a
        /// form right edge at 2000, Left decreases by 80. Width and height are then raised to at
        /// least 100 pixels, after the position has been fixed.
        /// </summary>
        public static void CorrectWindowLocation(Form form)
        {
            Screen screen = Screen.FromControl(form);
            if (screen.WorkingArea.Right < form.Right)
            {
                form.Left -= form.Right - screen.WorkingArea.Right;
            }
            if (screen.WorkingArea.Left > form.Left)
            {
                form.Left = screen.WorkingArea.Left;
            }
            if (screen.WorkingArea.Bottom < form.Bottom)
            {
                form.Top -= form.Bottom - screen.WorkingArea.Bottom;
            }
            if (screen.WorkingArea.Top > form.Top)
            {
                form.Top = screen.WorkingArea.Top;
            }
            if (form.Width < 100)
            {
                form.Width = 100;
            }
            if (form.Height < 100)
            {
                form.Height = 100;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId="subKey"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        public static string GetLanguageID()
        {
            string subkey;
            subkey = RegistrySubKey;
            CultureInfo languageCulture = GetLanguageCulture(Registry.CurrentUser.OpenSubKey(subkey));
            if (languageCulture != null)
            {
                return languageCulture.Name;
            }
            languageCulture = GetLanguageCulture(Registry.LocalMachine.OpenSubKey(subkey));
            if (languageCulture != null)
            {
                SetLanguageID(languageCulture.Name);
                return languageCulture.Name;
            }
            return CultureInfo.GetCultureInfo("en").Name;
        }

        /// <summary>
        /// Returns null for a null key, a missing or non-string value, or blank text. The codes
        /// "zh" and "chinese", in any case, both map to zh-CN, and other text is tried first as a
        /// culture name and then as a display name. The error is logged only when neither lookup
        /// matches.
        /// </summary>
        private static CultureInfo GetLanguageCulture(RegistryKey key)
        {
            object storedValue = key?.GetValue("Language", "");
            if (!(storedValue is string) || ((string)storedValue).IsNullOrWhiteSpace())
            {
                return null;
            }
            string language = (string)storedValue;
            const string chineseLanguage = "zh";
            if (language.Equals(chineseLanguage, StringComparison.InvariantCultureIgnoreCase))
            {
                return CultureInfo.GetCultureInfo("zh-CN");
            }
            try
            {
                return CultureInfo.GetCultureInfo(language);
            }
            catch (CultureNotFoundException)
            {
                CultureInfo cultureByLanguage = GetCultureByLanguage(language);
                if (cultureByLanguage != null)
                {
                    return cultureByLanguage;
                }
                _logger.ErrorFormat("Invalid language ({0}) stored in registry key {1}", new object[] { storedValue, key });
            }
            return null;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId="System.String.EndsWith(System.String)"), SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), SuppressMessage("Microsoft.Globalization", "CA1304")]
        private static CultureInfo GetCultureByLanguage(string language)
        {
            const string chineseLanguage = "chinese";
            if (language.Equals(chineseLanguage, StringComparison.InvariantCultureIgnoreCase))
            {
                return CultureInfo.GetCultureInfo("zh-CN");
            }
            return (CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures).FirstOrDefault((CultureInfo c) => c.DisplayName.Equals(language, StringComparison.InvariantCultureIgnoreCase)));
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId="subKey"), SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public static void SetLanguageID(string id)
        {
            CultureInfo cultureInfo = CultureInfo.GetCultureInfo("en");
            try
            {
                cultureInfo = CultureInfo.GetCultureInfo(id);
            }
            catch (CultureNotFoundException)
            {
            }
            string subkey = RegistrySubKey;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey, true) ?? Registry.CurrentUser.CreateSubKey(subkey);
            key?.SetValue("Language", cultureInfo.Name, RegistryValueKind.String);
        }

        /// <summary>
        /// Both the language and the locale values live under the same key: SOFTWARE, then a fixed
        /// company folder, then the application name with its extension.
        /// </summary>
        private static string RegistrySubKey => 
            $@"SOFTWARE\{"Lorvitor Medical"}\{ApplicationConstants.ApplicationInfo.ApplicationNameWithExtension}";

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId="subKey")]
        public static bool GetUseDefaultLocale()
        {
            bool useDefaultLocale = true;
            string subkey = RegistrySubKey;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subkey) ?? Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subkey);
            if (key != null)
            {
                object storedValue = key.GetValue("UseDefaultLocale", 1);
                if (storedValue != null)
                {
                    useDefaultLocale = ((int)storedValue) != 0;
                }
            }
            return useDefaultLocale;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters"), SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId="subKey")]
        public static void SetUseDefaultLocale(bool useLocale)
        {
            string subkey = RegistrySubKey;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subkey, true) ?? Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subkey);
            key?.SetValue("UseDefaultLocale", useLocale ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
        }

        /// <summary>
        /// Returns the part before the first hyphen, so "pt-BR" gives "pt". Null, empty or
        /// hyphen-only input gives "en".
        /// </summary>
        public static string GetMainLanguageID(string cultureName)
        {
            if (!string.IsNullOrEmpty(cultureName))
            {
                string[] strArray = cultureName.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length > 0)
                {
                    return strArray[0];
                }
            }
            return "en";
        }

        /// <summary>
        /// ORs together the Type expressions of every event type that is a sub-marker or is hidden.
        /// ReferenceEquals tests for null without going through any operator overloads on
        /// Expression, and null is returned when no type qualifies.
        /// </summary>
        public static Expression GetSubMarkerExpression(IWorkspace workspace)
        {
            Expression expression = null;
            foreach (IEventType type in workspace.Application.Events.Types)
            {
                if (type.Properties.SubMarker || !type.Properties.Visible)
                {
                    expression = ReferenceEquals(expression, null) ? type.Type : (expression | type.Type);
                }
            }
            return expression;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        public static void SetCurrentThreadLocale()
        {
            // Only the first two characters of the stored culture name are kept, so "de-DE" gives
            // "de", and Chinese is widened back to zh-cn. Both the UI culture and the formatting
            // culture of the calling thread are set, and other threads are not affected.
            string cultureName = GetLanguageID().Substring(0, 2);
            if (cultureName == "zh")
            {
                cultureName = "zh-cn";
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static List<DeviceType> GetAddableDeviceTypes(RecordingTypeEnum recordingTypeEnum = RecordingTypeEnum.Online)
        {
            List<DeviceType> addableDeviceTypes = new List<DeviceType>();
            List<IDevicePlugin> devicePlugins = (from p in PluginLoader.LoadPlugins(PluginType.Device, null).OfType<IDevicePlugin>() select p).ToList<IDevicePlugin>();
            // Families are taken from all loaded plugins before filtering by recording type; a
            // family left with no usable plugin yields null from FirstOrDefault and is skipped in
            // AddDeviceTypeFromPlugin.
            foreach (DeviceFamily family in (from p in devicePlugins select p.Family).Distinct<DeviceFamily>())
            {
                List<IDevicePlugin> familyPlugins = (from p in devicePlugins
                                             where (p.Family == family) && p.CanBeUsedInRecordingType(recordingTypeEnum)
                                             select p).ToList<IDevicePlugin>();
                if (family == DeviceFamily.TheE4)
                {
                    foreach (IDevicePlugin familyPlugin in familyPlugins)
                    {
                        AddDeviceTypeFromPlugin(addableDeviceTypes, familyPlugin);
                    }
                }
                else
                {
                    IDevicePlugin earliestPlugin = (from p in familyPlugins orderby p.Generation select p).FirstOrDefault<IDevicePlugin>();
                    AddDeviceTypeFromPlugin(addableDeviceTypes, earliestPlugin);
                }
            }
            return (from d in addableDeviceTypes orderby d.Name select d).ToList<DeviceType>();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters"), SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static void AddDeviceTypeFromPlugin(List<DeviceType> addableDeviceTypes, IDevicePlugin plugin)
        {
            if (plugin == null)
            {
                return;
            }
            IDeviceUIPlugin deviceUiPlugin = GetDeviceUiPlugin(plugin.ID);
            DeviceType item = new DeviceType
            {
                DeviceId = plugin.ID,
                Name = plugin.Name,
                Description = plugin.Description,
                Image = (deviceUiPlugin != null) ? deviceUiPlugin.LargeImage : null
            };
            addableDeviceTypes.Add(item);
        }

        /// <summary>
        /// Both LAN variants share one label, and both Bluetooth variants share another; any type
        /// not listed returns an empty string.
        /// </summary>
        public static string ConnectionTypeDescription(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.ADC:
                    return Strings.ADC;

                case ConnectionType.LanWithPort:
                case ConnectionType.Lan:
                    return Strings.Lan;

                case ConnectionType.Bluetooth:
                    return Strings.Bluetooth;

                case ConnectionType.Bluetooth_Via_A1:
                    return Strings.Bluetooth;

                case ConnectionType.USB_Via_C1:
                    return Strings.C1SerialPort;
            }
            return "";
        }

        /// <summary>
        /// Only the monopolar referential montage has a label; every other value throws
        /// ArgumentException.
        /// </summary>
        public static string MontageTypeDescription(MontageType montageType)
        {
            string eEGMontageType_MonopolarReferential;
            if (montageType != MontageType.MonopolarReferencial)
            {
                throw new ArgumentException("Illegal EEG montage type");
            }
            else
            {
                eEGMontageType_MonopolarReferential = Strings.EEGMontageType_MonopolarReferential;
            }
            return eEGMontageType_MonopolarReferential;
        }

        /// <summary>
        /// Works on a copy, so the caller's image is left unchanged, and the copy's colour-key
        /// pixels are replaced with transparent black. The copy is disposed after GetHicon; the
        /// returned Icon wraps the native icon handle made from it.
        /// </summary>
        public static Icon ImageToIcon(Image image)
        {
            Bitmap bitmap = new Bitmap(image);
            for (int i = 0; i < bitmap.Height; i++)
            {
                for (int j = 0; j < bitmap.Width; j++)
                {
                    if (bitmap.GetPixel(j, i) == TransparentKey)
                    {
                        bitmap.SetPixel(j, i, Color.FromArgb(0));
                    }
                }
            }
            Icon icon = Icon.FromHandle(bitmap.GetHicon());
            bitmap.Dispose();
            return icon;
        }

        /// <summary>
        /// Returns false for a missing file. For an existing file, reading its access control
        /// counts as readable. An UnauthorizedAccessException whose message text contains
        /// "read-only" also counts as readable, and any other such exception gives false.
        /// </summary>
        public static bool HasReadAccessToFile(string path)
        {
            bool readable = false;
            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                try
                {
                    info.GetAccessControl();
                    readable = true;
                }
                catch (UnauthorizedAccessException exception)
                {
                    if (exception.Message.Contains("read-only"))
                    {
                        readable = true;
                    }
                }
                catch (PlatformNotSupportedException)
                {
                    // Mono: no access rules on this host; Windows reads them for an existing file
                    readable = true;
                }
            }
            return readable;
        }

        /// <summary>
        /// Returns the first usable folder among the requested base folders, or an empty string
        /// when no folder flag is set or every requested one fails. Without FailOnDenyWrite, the
        /// first requested base folder always wins. Example: CommonAppData | AppData |
        /// FailOnDenyWrite, with a common folder that cannot be written, falls through to the
        /// user's roaming folder.
        /// </summary>
        public static string GetDataPath(string subfolder, DataPathOptions options)
        {
            string path = subfolder;
            // With UseCompanyPathName set, the subfolder is nested as "Lorvitor Medical\<app
            // name>\subfolder".
            if (options.HasFlag(DataPathOptions.UseCompanyPathName))
            {
                path = Path.Combine("Lorvitor Medical", ApplicationConstants.ApplicationInfo.ApplicationNameWithExtension);
                path = Path.Combine(path, subfolder);
            }
            if ((options & DataPathOptions.CommonAppData) == DataPathOptions.CommonAppData)
            {
                string commonAppDataPath = GetDataPathIfValid(Environment.SpecialFolder.CommonApplicationData, path, options);
                if (!string.IsNullOrEmpty(commonAppDataPath))
                {
                    return commonAppDataPath;
                }
            }
            if ((options & DataPathOptions.AppData) == DataPathOptions.AppData)
            {
                string appDataPath = GetDataPathIfValid(Environment.SpecialFolder.ApplicationData, path, options);
                if (!string.IsNullOrEmpty(appDataPath))
                {
                    return appDataPath;
                }
            }
            if ((options & DataPathOptions.LocalAppData) == DataPathOptions.LocalAppData)
            {
                string localAppDataPath = GetDataPathIfValid(Environment.SpecialFolder.LocalApplicationData, path, options);
                if (!string.IsNullOrEmpty(localAppDataPath))
                {
                    return localAppDataPath;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// An environment variable, when set and non-empty, replaces the system folder: one
        /// variable for the common folder, and another shared by the roaming and local folders.
        /// Write access is tested on the base folder, not on the appended path. The folder is
        /// created only when that test passes or is not requested. An empty string is returned only
        /// when FailOnDenyWrite is set and the test fails.
        /// </summary>
        private static string GetDataPathIfValid(Environment.SpecialFolder specialFolder, string pathAppend, DataPathOptions options)
        {
            string environmentVariable;
            if (specialFolder == Environment.SpecialFolder.CommonApplicationData)
            {
                environmentVariable = Environment.GetEnvironmentVariable("ngencommonconfigurationpath");
            }
            else
            {
                environmentVariable = Environment.GetEnvironmentVariable("ngenconfigurationpath");
            }
            if (string.IsNullOrEmpty(environmentVariable))
            {
                environmentVariable = Environment.GetFolderPath(specialFolder);
            }
            string path = Path.Combine(environmentVariable, pathAppend);
            if (!CanWriteToLocation(environmentVariable, options))
            {
                if ((options & DataPathOptions.FailOnDenyWrite) == DataPathOptions.FailOnDenyWrite)
                {
                    return string.Empty;
                }
            }
            else
            {
                CreatePathIfNeeded(path, options);
            }
            return path;
        }

        /// <summary>
        /// Creation failures are swallowed, so a returned path may not exist on disk yet.
        /// </summary>
        private static void CreatePathIfNeeded(string path, DataPathOptions options)
        {
            if ((options & DataPathOptions.CreateFolder) == DataPathOptions.CreateFolder)
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Without FailOnDenyWrite this reports true without touching the disk, which is why only
        /// that flag can make a folder fail.
        /// </summary>
        private static bool CanWriteToLocation(string path, DataPathOptions options)
        {
            return (((options & DataPathOptions.FailOnDenyWrite) != DataPathOptions.FailOnDenyWrite) || FileSystemUtils.CanWriteToLocation(path));
        }

        public static bool IsNetworkPath(string path)
        {
            return PathIsNetworkPath(path);
        }

        /// <summary>
        /// True when pointers in the current process are eight bytes wide.
        /// </summary>
        public static bool Is64BitOS => (IntPtr.Size == 8);

        /// <summary>
        /// Returns the path unchanged when it is free. Otherwise " (n)" is inserted before the last
        /// extension, or appended when there is none, and the lowest free index is searched for.
        /// Example: "log.txt" with "log (1).txt" present gives "log (2).txt" if that file is free.
        /// </summary>
        public static string NextAvailableFilename(string path)
        {
            if (!File.Exists(path))
            {
                return path;
            }
            if (Path.HasExtension(path))
            {
                return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path)), numberPattern));
            }
            return GetNextFilename(path + numberPattern);
        }

        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        private static string GetNextFilename(string pattern)
        {
            string str = string.Format(pattern, 1);
            if (str == pattern)
            {
                throw new ArgumentException("The pattern must include an index place-holder", "pattern");
            }
            if (!File.Exists(str))
            {
                return str;
            }
            int lastExisting = 1;
            int i = 2;
            // After this loop, lastExisting is the last index found and i is the first missing
            // power of two. Example: with (1) to (3) present, i stops at 4 and lastExisting is 2.
            for (; File.Exists(string.Format(pattern, i)); i *= 2)
            {
                lastExisting = i;
            }
            while (true)
            {
                // Continuing that example: (4 + 2) / 2 = 3 exists, so lastExisting becomes 3, and
                // since i equals lastExisting + 1 the name with index 4 is returned.
                int result = (i + lastExisting) / 2;
                if (File.Exists(string.Format(pattern, result)))
                {
                    lastExisting = result;
                }
                else
                {
                    i = result;
                }
                if (i == (lastExisting + 1))
                {
                    return string.Format(pattern, i);
                }
            }
        }

        /// <summary>
        /// A setting of 0 gives 50 Hz; every other value, including negative ones, gives 60 Hz.
        /// </summary>
        public static double PowerlineAppSettingToFrequency(int powerlineAppSetting)
        {
            if (powerlineAppSetting == 0)
            {
                return 50.0;
            }
            return 60.0;
        }

        /// <summary>
        /// System templates are not serialized and give null. Other templates are written with
        /// BinaryFormatter using simple assembly names, so reading the data back does not require
        /// an exact match with the assembly versions used when writing it. The fallback binder is
        /// given this assembly and the assemblies that contain PropertyBag and SheetModel.
        /// </summary>
        public static byte[] TemplateToBlob(ISheetTemplate template)
        {
            if (template.IsSystem)
            {
                return null;
            }
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            SerializationFallbackBinder binder = new SerializationFallbackBinder();
            binder.AddAssembly(Assembly.GetExecutingAssembly());
            binder.AddAssembly(typeof(PropertyBag).Assembly);
            binder.AddAssembly(typeof(SheetModel).Assembly);
            formatter.Binder = binder;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, template);
                return stream.ToArray();
            }
        }
    }
}
