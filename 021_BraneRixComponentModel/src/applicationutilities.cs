/*
 * Static helpers for the desktop application: per-user settings kept under one registry key, UI
 * text chosen by the stored language, shortcut and time-span menu formatting, plugin discovery and
 * window placement. The language setting goes from SetLanguageID into the registry and comes back
 * through GetLanguageID and GetMainLanguageID. From there it feeds TranslatableStrings,
 * GetHelpPath and SetCurrentThreadLocale. Reads try the current user's hive first and fall back to
 * the machine hive, while writes only touch the current user's hive. Loaded plugins are cached in
 * one static array shared by both LoadPlugins overloads, so the plugin folder is scanned only
 * until one scan completes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using BraneRix.ComponentModel;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Immutable holder for one text in five languages; TranslatableStrings picks one of its fields
    /// on each call.
    /// </summary>
    internal class Sentence
    {
        private string _english;
        private string _german;
        private string _french;
        private string _spanish;
        private string _italian;
        public string English
        {
            get { return _english; }
        }
        public string German
        {
            get { return _german; }
        }
        public string French
        {
            get { return _french; }
        }
        public string Spanish
        {
            get { return _spanish; }
        }
        public string Italian
        {
            get { return _italian; }
        }
        public Sentence(string english, string german, string french, string spanish, string italian)
        {
            _english = english;
            _german = german;
            _french = french;
            _spanish = spanish;
            _italian = italian;
        }
    }

    public static class TranslatableStrings
    {
        /// <summary>
        /// Chooses the field by the main part of the language ID from the registry setting, not by
        /// the thread's UI culture. Any main ID other than de, fr, es or it, including zh, falls
        /// back to English. Example: an ID such as fr-FR reduces to fr and returns the French text.
        /// </summary>
        private static string Translate(Sentence sentence)
        {
            switch (AppUtilities.GetMainLanguageID(AppUtilities.GetLanguageID()))
            {
                case "de":
                    {
                        return sentence.German;
                    }
                case "fr":
                    {
                        return sentence.French;
                    }
                case "es":
                    {
                        return sentence.Spanish;
                    }
                case "it":
                    {
                        return sentence.Italian;
                    }
                default:
                    {
                        return sentence.English;
                    }
            }
        }

        /// <summary>
        /// Each text property builds a new Sentence and re-reads the language setting on every
        /// access, so a changed setting shows on the next read without a restart.
        /// </summary>
        public static string ToActivateYourSoftware
        {
            get
            {
                Sentence s = new Sentence(
                    "To activate your software or upgrade an existing license with new options, " +
                    "browse for your license file or upgrade an existing license.",
                    "Um Ihre Software zu aktivieren oder ein Upgrade einer bestehenden Lizenz mit neuen Optionen " +
                    "zu machen, suchen Sie nach Ihrer Lizenz-Datei oder für das Upgrade können Sie auch die Upgrade Taste drücken",
                    "Pour activer votre logiciel ou pour transferer une existant autorisation avec nouveaux possibilités, " +
                    "trouvez votre fichier d´autorisation ou transferez une existant autorisation.",
                    "Para activar su software o aumentar una licencia existente con nuevas opciones, " +
                    "hojee para su archivo de la licencia o aumente una licencia existente.",
                    "Per attivare il software o aggiornare una licenza esistente con nuove opzioni, " +
                    "cercare il vostro file di licenza o aggiornare la licenza.");

                return Translate(s);
            }
        }

        public static string ToUpgradeYourLicense
        {
            get
            {
                Sentence s = new Sentence(
                    "To upgrade your license: contact your local distributor, read or email the identifier to her and input the received key code.",
                    "Um ein Upgrade Ihrer Lizenz zu bekommen: wenden Sie sich an Ihren lokalen Händler und geben Sie den Code erhalten ein.",
                    "Pour activer votre licence, contactez votre distributeur et lui transmettre l’Identifiant Licence ci-dessous puis rentrez la Clé Licence reçue.",
                    "Para aumentar su licencia entre en contacto con su distribuidor local, le o envie por correo electronico el identificador a su y entre el key code recibido.",
                    "Per aggiornare la licenza: contattare il proprio distributore locale, leggere o inviare per e-mail l'identificatore e inserire il codice ricevuto.");
                return Translate(s);
            }
        }
        public static string Identifier
        {
            get 
            {
                Sentence s = new Sentence(
                    "Identifier",
                    "Identifier",
                    "Identifiant Licence",
                    "Identificador",
                    "Identificatore");
                return Translate(s);
            }
        }
        public static string Keycode
        {
            get 
            {
                Sentence s = new Sentence(
                    "Key Code",
                    "Key Code",
                    "Clé Licence",
                    "Key Code",
                    "Codice");
                return Translate(s);
            }
        }
        public static string Copy
        {
            get 
            {
                // The ampersand marks the following letter as the keyboard mnemonic when the text
                // is used on a WinForms button or menu item.
                Sentence s = new Sentence(
                    "&Copy",
                    "&Kopieren",
                    "&Copie",
                    "&Copiar",
                    "&Copia");
                return Translate(s);
            }
        }
        public static string Upgrade
        {
            get 
            {
                Sentence s = new Sentence(
                    "&Upgrade",
                    "&Upgrade",
                    "&Upgrade",
                    "&Upgrade",
                    "&Aggiornamento");
                return Translate(s);
            }
        }
        public static string Browse
        {
            get 
            {
                Sentence s = new Sentence(
                    "&Browse",
                    "&Suchen",
                    "&Parcourir",
                    "&Navegar",
                    "&Sfoglia");
                return Translate(s);
            }
        }
        public static string Refresh
        {
            get 
            {
                Sentence s = new Sentence(
                    "&Refresh",
                    "&Aktualisieren",
                    "&Refrescar",
                    "&Refrescar",
                    "&Refresh");
                return Translate(s);
            }
        }
    }
    public sealed class AppUtilities
    {
        /// <summary>
        /// Each value is a distinct power of two, so options can be combined with | and tested with
        /// &amp;.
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
        /// Cache filled by the first LoadPlugins scan that finishes and returned unchanged
        /// afterwards; null means no scan has completed yet.
        /// </summary>
        private static IPlugin[] _plugins = null;

        /// <summary>
        /// Builds a display string for a shortcut, with modifiers in the fixed order Ctrl, Alt,
        /// Shift and then the key name. Example: Keys.Control | Keys.Shift | Keys.D5 gives
        /// Ctrl+Shift+5, and Keys.Alt | Keys.NumPad3 gives Alt+Num3. Keys.None returns an empty
        /// string.
        /// </summary>
        public static string ParseKeyData(Keys keys)
        {
            if (keys == Keys.None)
            {
                return string.Empty;
            }
            string str = string.Empty;
            if ((keys & Keys.Control) == Keys.Control)
            {
                str = str + "Ctrl+";
            }
            if ((keys & Keys.Alt) == Keys.Alt)
            {
                str = str + "Alt+";
            }
            if ((keys & Keys.Shift) == Keys.Shift)
            {
                str = str + "Shift+";
            }
            // F16 | F17 is 0x7F | 0x80 = 0xFF, so this keeps the low byte holding the key code and
            // drops the modifier bits before the enum value is turned into its name.
            string key = ((Keys.F16 | Keys.F17) & keys).ToString();
            key = key.Replace("NumPad", "Num");
            // The enum names the top-row digit keys D0 to D9, and these checks reduce them to the
            // bare digit. Only exact matches change, so numeric keypad digits keep their Num
            // prefix.
            if (key == "D0")
            {
                key = "0";
            }
            if (key == "D1")
            {
                key = "1";
            }
            if (key == "D2")
            {
                key = "2";
            }
            if (key == "D3")
            {
                key = "3";
            }
            if (key == "D4")
            {
                key = "4";
            }
            if (key == "D5")
            {
                key = "5";
            }
            if (key == "D6")
            {
                key = "6";
            }
            if (key == "D7")
            {
                key = "7";
            }
            if (key == "D8")
            {
                key = "8";
            }
            if (key == "D9")
            {
                key = "9";
            }
            return (str + key);
        }

        /// <summary>
        /// Adds the span as one item unless an item with the same text is already in the menu.
        /// Duplicates are found by comparing formatted text, so two spans that format alike count
        /// as equal.
        /// </summary>
        private static void AddTimeSpanToMenu(TimeSpan span, ContextMenuStrip menu)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = Utilities.TimeSpanToText(span);

            foreach (ToolStripMenuItem i in menu.Items)
            {
                if (item.Text == i.Text)
                {
                    return;
                }
            }

            menu.Items.Add(item);
        }

        /// <summary>
        /// Returns a new array on every read, so a caller that changes it does not affect other
        /// callers. Values are seconds in ascending order, from 2 up to 28800, which is 8 hours.
        /// </summary>
        public static int[] FixedMenuSeconds
        {
            get
            {
                return new int[] { 2, 5, 10, 25, 30, 60, 
                    120, 180, 300, 600, 1200, 1800, 3600, 7200, 14400, 28800 }; 
            }
        }

        /// <summary>
        /// Appends the fixed choices 2s through 8h in ascending order and inserts windowSpan as an
        /// extra item in the gap where it falls, keeping the list sorted. Comparisons are strict,
        /// so a span equal to a fixed choice, such as exactly 5 seconds, adds nothing extra.
        /// Example: 45 seconds is above 40 and below 60, so it lands between 40s and 1m. Items
        /// already in the menu are kept.
        /// </summary>
        public static void PopulateTimeMenu(ContextMenuStrip menu, TimeSpan windowSpan)
        {            
            // Spans under 2 seconds, including zero, go before every fixed item.
            if (windowSpan.TotalSeconds < 2)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "2s";
            menu.Items.Add(item);
            if (windowSpan.TotalSeconds > 2 && windowSpan.TotalSeconds < 5)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "5s";
            menu.Items.Add(item);
            if (windowSpan.TotalSeconds > 5 && windowSpan.TotalSeconds < 10)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "10s";
            menu.Items.Add(item);
            if (windowSpan.TotalSeconds > 10 && windowSpan.TotalSeconds < 25)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "25s";
            menu.Items.Add(item);
            if (windowSpan.TotalSeconds > 25 && windowSpan.TotalSeconds < 30)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "30s";
            menu.Items.Add(item);
            if (windowSpan.TotalSeconds > 30 && windowSpan.TotalSeconds < 40)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "40s";
            menu.Items.Add(item);
            if (windowSpan.TotalSeconds > 40 && windowSpan.TotalSeconds < 60)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "1m";
            menu.Items.Add(item);
            // From here the checks use TotalMinutes and later TotalHours, but each threshold still
            // marks the gap up to the next fixed item.
            if (windowSpan.TotalMinutes > 1 && windowSpan.TotalMinutes < 2)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "2m";
            menu.Items.Add(item);
            if (windowSpan.TotalMinutes > 2 && windowSpan.TotalMinutes < 3)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "3m";
            menu.Items.Add(item);
            if (windowSpan.TotalMinutes > 3 && windowSpan.TotalMinutes < 5)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "5m";
            menu.Items.Add(item);
            if (windowSpan.TotalMinutes > 5 && windowSpan.TotalMinutes < 10)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "10m";
            menu.Items.Add(item);
            if (windowSpan.TotalMinutes > 10 && windowSpan.TotalMinutes < 30)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "30m";
            menu.Items.Add(item);
            if (windowSpan.TotalMinutes > 30 && windowSpan.TotalHours < 1)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "1h";
            menu.Items.Add(item);
            if (windowSpan.TotalHours > 1 && windowSpan.TotalHours < 2)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "2h";
            menu.Items.Add(item);
            if (windowSpan.TotalHours > 2 && windowSpan.TotalHours < 4)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "4h";
            menu.Items.Add(item);
            if (windowSpan.TotalHours > 4 && windowSpan.TotalHours < 8)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }

            item = new ToolStripMenuItem();
            item.Text = "8h";
            menu.Items.Add(item);
            // Any span longer than 8 hours is placed last, after every fixed item.
            if (windowSpan.TotalHours > 8)
            {
                AddTimeSpanToMenu(windowSpan, menu);
            }
        }

        /// <summary>
        /// Filters the full plugin set by PluginType. No handler is passed, so if the cache is
        /// still empty the scan runs without load notifications.
        /// </summary>
        public static IPlugin[] LoadPlugins(ILogger logger, PluginType type)
        {
            List<IPlugin> plugins = new List<IPlugin>();
            IPlugin[] pls = LoadPlugins(logger, (PluginLoadedEventHanddler)null);
            foreach (IPlugin p in pls)
            {
                if (p.Type == type)
                {
                    plugins.Add(p);
                }
            }

            return plugins.ToArray();
        }

        /// <summary>
        /// Scans every DLL in the plugins folder once, creates each exported IPlugin type through
        /// its parameterless constructor and caches the result. Later calls return the cached array
        /// and ignore the handler. A failure in one file or one type is logged under the
        /// application category, and the scan goes on with the rest.
        /// </summary>
        public static IPlugin[] LoadPlugins(ILogger logger, PluginLoadedEventHanddler loadedEventHandler)
        {
            if (_plugins == null)
            {
                List<string> pluginFiles = new List<string>();
                List<IPlugin> loadedPlugins = new List<IPlugin>();
                // This listing is outside the try blocks. If the folder cannot be read, the
                // exception leaves the method and the cache stays null, so the next call runs the
                // scan again.
                pluginFiles.AddRange(Directory.GetFiles(PathInfo.PluginsPath, "*.dll"));

                //We may load more than one plugin file at once
                foreach (string file in pluginFiles)
                {
                    try
                    {
                        PluginStatus status = PluginStatus.OK;

                        System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFile(file);

                        // The entry assembly can be null, for example when the code is hosted from
                        // unmanaged code. The version check is then skipped and the plugins keep
                        // status OK.
                        System.Reflection.Assembly ownAsm = System.Reflection.Assembly.GetEntryAssembly();
                        if (ownAsm != null)
                        {
                            Version ownAsmVersion = ownAsm.GetName().Version;
                            Version pluginAsVersion = asm.GetName().Version;

                            // Major and minor must both match the application's version, while
                            // build and revision may differ. Example: a 3.2 plugin under a 3.1
                            // application is marked VersionIncompatibility. Mismatched plugins are
                            // still loaded and only flagged.
                            if (pluginAsVersion.Major != ownAsmVersion.Major ||
                                pluginAsVersion.Minor != ownAsmVersion.Minor)
                            {
                                status = PluginStatus.VersionIncompatibility;
                            }
                        }

                        // Every type in the file gets the status computed above. Abstract classes
                        // and interfaces assignable to IPlugin also pass the filter;
                        // CreateInstance throws for them, and the inner catch logs them and moves
                        // on.
                        foreach (Type type in asm.GetExportedTypes())
                        {
                            //Only types which implements IPlugin will be accepted
                            if (typeof(IPlugin).IsAssignableFrom(type))
                            {
                                try
                                {
                                    IPlugin plugin = System.Activator.CreateInstance(type) as IPlugin;
                                    if (plugin != null)
                                    {
                                        plugin.Status = status;
                                        loadedPlugins.Add(plugin);
                                    }

                                    // The handler gets the plugin's name once for each plugin
                                    // created, after that plugin has been added to the list.
                                    if (loadedEventHandler != null)
                                    {
                                        loadedEventHandler(plugin.Name);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Utilities.LogException(ex, logger, "application");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Utilities.LogException(ex, logger, "application");
                    }
                }

                // Set once the loop finishes, even with an empty result, so a folder with no
                // usable plugins is not scanned again.
                _plugins = loadedPlugins.ToArray();
            }

            return _plugins;
        }
        /// <summary>
        /// This method tests if a major, minor and build number is
        /// installed in the registry
        /// </summary>
        /// <param name="major"></param>
        /// <param name="minor"></param>
        /// <param name="build"></param>
        /// <returns></returns>
        public static bool IsDotNetVersionInstalled(int major, int minor, int build)
        {
            // Builds the NDP subkey name from the three numbers with invariant digits; for example
            // (4, 0, 30319) yields a key ending in v4.0.30319.
            string netVersion = string.Format(
                "Software\\Microsoft\\NET Framework Setup\\NDP\\v{0}.{1}.{2}",
                    major.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    minor.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    build.ToString(System.Globalization.CultureInfo.InvariantCulture));

            using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(netVersion))
            {
                object install = null;
                if (ndpKey != null)
                {
                    install = ndpKey.GetValue("Install");
                }
                // True only when the key exists and its Install value is an int equal to 1. A
                // missing key, a missing value or any other value type gives false, and the using
                // block accepts a null key.
                return ((install != null) && (install is int) && ((int)install == 1));
            }
        }

        public static void ShowHelp(int topicId, Control owner)
        {
            // Takes the first two letters of the thread's UI culture name, so de-AT and de-DE both
            // pick German, and the name must have at least two characters or Substring throws.
            // Unlike TranslatableStrings, this follows the thread culture rather than the registry
            // setting.
            string language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().Substring(0, 2);
            string languageString = "english";
            if (language == "de")
            {
                languageString = "german";
            }
            if (language == "it")
            {
                languageString = "italian";
            }
            if (language == "es")
            {
                languageString = "spanish";
            }
            if (language == "fr")
            {
                languageString = "french";
            }
            if (language == "zh")
            {
                languageString = "chinese";
            }
            // Example: UI culture fr-CA gives Software Manual.french.pdf in the application
            // folder, and a culture with no mapping uses the english file.
            string pdfFile = Path.Combine(PathInfo.ApplicationPath, "Software Manual." + languageString + ".pdf");
            if (File.Exists(pdfFile))
            {
                try
                {
                    // The path is quoted before it is passed to the shell, and any failure to open
                    // it is ignored. A missing file likewise does nothing.
                    Process.Start("\"" + pdfFile + "\"");
                }
                catch
                {

                }
            }
        }

        public static void ShowDeviceHelp()
        {
        }

        public static void ErrorBox(IWin32Window parent, string message)
        {
            // The caption is the application's product name, with an OK button and a stop icon,
            // and the call blocks until the box is dismissed.
            MessageBox.Show(parent, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Moves the form back inside the working area of the screen that holds most of it, then
        /// enforces a minimum size of 100 by 100. Example: with a working-area right edge of 1920,
        /// a form at Left 1800 with Width 300 (Right 2100) moves left by 180 to 1620.
        /// </summary>
        public static void CorrectWindowLocation(Form form)
        {
            Screen screen = Screen.FromControl(form);

            //check the width
            if (screen.WorkingArea.Right < form.Right)
            {
                form.Left -= form.Right - screen.WorkingArea.Right;
            }

            // The left check runs after the right one, so a form wider than the working area ends
            // up aligned to the left with its right side off-screen. Top wins over bottom in the
            // same way.
            if (screen.WorkingArea.Left > form.Left)
            {
                form.Left = screen.WorkingArea.Left;
            }
            //check the height
            if (screen.WorkingArea.Bottom < form.Bottom)
            {
                form.Top -= form.Bottom - screen.WorkingArea.Bottom;
            }
            if (screen.WorkingArea.Top > form.Top)
            {
                form.Top = screen.WorkingArea.Top;
            }

            //check size
            if (form.Width < 100)
            {
                // The minimum size is applied after positioning and is not checked against the
                // working area again.
                form.Width = 100;
            }
            if (form.Height < 100)
            {
                form.Height = 100;
            }
        }

        public static string GetHelpPath()
        {
            // Example: a language ID of it-IT reduces to it and selects UserManual.it.chm. The
            // plain file is used only if the main ID comes back empty.
            string languageId = GetMainLanguageID(GetLanguageID());

            if (!string.IsNullOrEmpty(languageId))
            {
                return Path.Combine(PathInfo.ApplicationPath,"UserManual." + languageId + ".chm");
            }
            return Path.Combine(PathInfo.ApplicationPath,"UserManual.chm");
        }

        /// <summary>
        /// Reads the Language value from the current user's key, or from the machine key only when
        /// the user key is missing altogether. A user key without the value yields the English
        /// default rather than falling through. Values that are not strings, or that map to
        /// Unknown, also leave English. It returns the ID form, while the registry holds the name
        /// form.
        /// </summary>
        public static string GetLanguageID()
        {
            Constants.Language.LanguageType defaultUILanguage = Constants.Language.LanguageType.English;
            string subKey = RegistrySubKey;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(subKey);
            }
            if (key != null)
            {                
                object uiLanguage = key.GetValue("Language", Constants.Language.GetNameOf(defaultUILanguage));
                if ((uiLanguage != null) && (uiLanguage is string))
                {
                    Constants.Language.LanguageType languageType = Constants.Language.FromName((string)uiLanguage);
                    if (languageType != Constants.Language.LanguageType.Unknown)
                    {
                        defaultUILanguage = languageType;
                    }
                }
            }
            return Constants.Language.GetIdOf(defaultUILanguage);
        }
        /// <summary>
        /// Ignores IDs that map to Unknown. Otherwise it stores the language's name under the
        /// current user's key, creating the key if needed, which is the form GetLanguageID reads
        /// back through FromName.
        /// </summary>
        public static void SetLanguageID(string id)
        {
            Constants.Language.LanguageType type = Constants.Language.FromId(id);
            if (type == Constants.Language.LanguageType.Unknown)
            {
                return;
            }
            string subKey = RegistrySubKey;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey,true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(subKey);
            }
            if (key != null)
            {
                key.SetValue("Language",Constants.Language.GetNameOf(type), RegistryValueKind.String);
            }
        }
        /// <summary>
        /// The settings key under SOFTWARE, made from a fixed supplier folder and
        /// ApplicationNameWithVersion, so each distinct value of that constant gets its own
        /// settings. The same path is used in both hives.
        /// </summary>
        private static string RegistrySubKey
        {
            get
            {
                return string.Format("SOFTWARE\\{0}\\{1}",
                    "Brightfield Diagnostics", Constants.SupplierInfo.ApplicationNameWithVersion);
            }
        }

        /// <summary>
        /// Defaults to true when neither key exists or the value is absent. The value is read
        /// through an int cast, matching the DWORD that SetUseDefaultLocale writes, and any nonzero
        /// number counts as true.
        /// </summary>
        public static bool GetUseDefaultLocale()
        {
            bool ret = true;
            string subKey = RegistrySubKey;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(subKey);
            }
            if (key != null)
            {
                object localeValue = key.GetValue("UseDefaultLocale", 1);
                if (localeValue != null)
                {
                    ret = ((int)localeValue != 0 ? true : false);
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes 1 or 0 as a DWORD to the current user's key only. Once this method or
        /// SetLanguageID has created that key, reads no longer consult the machine key for either
        /// setting.
        /// </summary>
        public static void SetUseDefaultLocale(bool useLocale)
        {
            string subKey = RegistrySubKey;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey,true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(subKey);
            }
            if (key != null)
            {
                key.SetValue("UseDefaultLocale", useLocale ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Returns the part before the first hyphen, so zh-CN gives zh and en gives en. Null, empty
        /// or hyphen-only input falls back to the main ID of English.
        /// </summary>
        public static string GetMainLanguageID(string cultureName)
        {
            if (!string.IsNullOrEmpty(cultureName))
            {
                string[] cultureNameParts = cultureName.Split(new char[]{'-'}, System.StringSplitOptions.RemoveEmptyEntries);
                if (cultureNameParts.Length > 0)
                {
                    return cultureNameParts[0];
                }
            }
            return Constants.Language.GetMainIdOf(Constants.Language.LanguageType.English);

        }

        /// <summary>
        /// Opens the hookup PDF in the application folder with its associated program, and does
        /// nothing if the folder path is empty or the file is missing. Unlike ShowHelp, errors from
        /// Process.Start reach the caller.
        /// </summary>
        public static void LaunchHookupDocument()
        {
            if (string.IsNullOrEmpty(PathInfo.ApplicationPath))
            {
                return;
            }
            string filePath = Path.Combine(PathInfo.ApplicationPath, "T3-Hookup.pdf");
            if (!File.Exists(filePath))
            {
                return;
            }
            Process.Start(filePath);
        }

        /// <summary>
        /// Joins the type expressions of every event type that is a sub-marker or not visible into
        /// one expression, using the | operator and starting from the first match. Returns null
        /// when no event type matches, so callers must handle null.
        /// </summary>
        public static Expression GetSubMarkerExpression(IWorkspace workspace)
        {
            Expression eventExpr = null;

            //Collect a list of expressions to remove
            foreach (IEventType eventType in workspace.Application.Events.Types)
            {
                if (eventType.Properties.SubMarker || !eventType.Properties.Visible)
                {
                    if (eventExpr == null)
                    {
                        eventExpr = eventType.Type;
                    }
                    else
                    {
                        eventExpr |= eventType.Type;
                    }
                }
            }
            return eventExpr;
        }

        /// <summary>
        /// Sets both the UI culture and the formatting culture of the calling thread only, from the
        /// first two letters of the stored language ID. Chinese gets the culture zh-cn, and every
        /// other language a two-letter culture. Other threads keep their own cultures.
        /// </summary>
        public static void SetCurrentThreadLocale()
        {
            string uiLanguage =  GetLanguageID().Substring(0,2);
            if (uiLanguage == "zh")
            {
                uiLanguage = "zh-cn";
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiLanguage);
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(uiLanguage);
        }
    }
}
