/*
 * Holds the user's preferences as public fields that XmlSerializer reads from and writes to
 * reglages.xml in DataDir. Out-of-range numbers are clamped on both load and save, so callers only
 * see valid values. Load falls back to defaults when the file is missing or unreadable. Save
 * writes a temporary file and then swaps it in. FormatHotkey turns the stored modifier bits and
 * key code into display text, and AutoStart manages a value under the current user's Run registry
 * key.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace PressePapiersPlus
{
    public class AppSettings
    {
        public bool Paused;
        public int MaxItems = 100;
        public bool CaptureImages = true;
        public bool AutoPaste = true;
        public bool IgnorePasswordManagers = true;
        public bool KeepAfterRestart = true;
        /// <summary>
        /// Uses the same bit values that HotkeyBox builds: 0x0002 for control plus 0x0004 for shift
        /// gives 0x0006.
        /// </summary>
        public uint HotkeyModifiers = 0x0002 | 0x0004; // Ctrl+Maj
        public int HotkeyKey = (int)Keys.V;
        public int TrayRecentCount = 8;
        public int ThemeMode; // 0 = système, 1 = clair, 2 = sombre
        public string Language = ""; // "" = automatique (langue d'affichage du système)

        [XmlIgnore]
        public static string DataDir
        {
            // The directory is created on every read, so code that writes under it never has to
            // check that it exists.
            get
            {
                string dir = Packaging.IsPackaged ? Packaging.StoreDataDir : Packaging.ClassicDataDir;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        private static string FilePath { get { return Path.Combine(DataDir, "reglages.xml"); } }

        /// <summary>
        /// Any read or parse exception is swallowed, so a corrupt file yields the same defaults as
        /// a missing one.
        /// </summary>
        public static AppSettings Load()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(AppSettings));
                    using (FileStream fs = File.OpenRead(FilePath))
                    {
                        AppSettings s = (AppSettings)xs.Deserialize(fs);
                        // Values edited by hand in the XML are clamped here before any caller sees
                        // them.
                        s.Sanitize();
                        return s;
                    }
                }
            }
            catch { }
            return new AppSettings();
        }

        /// <summary>
        /// Errors are swallowed, so a failed save reports nothing and leaves the previous file in
        /// place.
        /// </summary>
        public void Save()
        {
            try
            {
                Sanitize(); // on éponge AVANT d'écrire : la version écrite est la version valide
                string tmp = FilePath + ".tmp";
                XmlSerializer xs = new XmlSerializer(typeof(AppSettings));
                using (FileStream fs = File.Create(tmp))
                    xs.Serialize(fs, this);
                // File.Replace swaps in the new file and leaves the old one if it fails.
                if (File.Exists(FilePath)) File.Replace(tmp, FilePath, null);
                else File.Move(tmp, FilePath);
            }
            catch { }
        }

        /// <summary>
        /// Clamps to fixed ranges: a MaxItems of 5 becomes 10 and one of 5000 becomes 1000,
        /// TrayRecentCount stays within 3 to 20, and a ThemeMode of 3 falls back to 0. The hotkey
        /// fields and Language pass through unchanged.
        /// </summary>
        private void Sanitize()
        {
            if (MaxItems < 10) MaxItems = 10;
            if (MaxItems > 1000) MaxItems = 1000;
            if (TrayRecentCount < 3) TrayRecentCount = 3;
            if (TrayRecentCount > 20) TrayRecentCount = 20;
            if (ThemeMode < 0 || ThemeMode > 2) ThemeMode = 0;
        }

        public string HotkeyText { get { return FormatHotkey(HotkeyModifiers, HotkeyKey); } }

        /// <summary>
        /// A key of 0 means no shortcut, whatever the modifiers. Prefixes are appended in the fixed
        /// order Win, Ctrl, Alt, Shift, so the defaults 0x0006 with Keys.V give the translated
        /// "Ctrl + Maj + V".
        /// </summary>
        public static string FormatHotkey(uint mods, int key)
        {
            if (key == 0) return Localizer.Translate("Aucun");
            string s = "";
            if ((mods & 0x8) != 0) s += "Win + ";
            if ((mods & 0x2) != 0) s += Localizer.Translate("Ctrl") + " + ";
            if ((mods & 0x1) != 0) s += "Alt + ";
            if ((mods & 0x4) != 0) s += Localizer.Translate("Maj") + " + ";
            return s + KeyName((Keys)key);
        }

        private static string KeyName(Keys k)
        {
            // Digit keys map by offset: Keys.D7 minus Keys.D0 is 7, so '0' + 7 yields "7" rather
            // than the enum name "D7".
            if (k >= Keys.D0 && k <= Keys.D9) return ((char)('0' + (k - Keys.D0))).ToString();
            if (k >= Keys.NumPad0 && k <= Keys.NumPad9) return Localizer.Format("Pavé {0}", (int)(k - Keys.NumPad0));
            switch (k)
            {
                case Keys.Space: return Localizer.Translate("Espace");
                case Keys.Insert: return Localizer.Translate("Inser");
                case Keys.Oemtilde: return "²";
                // Any other key uses its Keys enum name, such as "F5".
                default: return k.ToString();
            }
        }
    }

    internal static class AutoStart
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string ValueName = "PressePapiersPlus";

        /// <summary>
        /// True only when the Run value exists and is a non-empty string. A missing key, another
        /// value type or any registry error gives false.
        /// </summary>
        public static bool IsEnabled
        {
            get
            {
                try
                {
                    using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RunKey))
                    {
                        string v = k == null ? null : k.GetValue(ValueName) as string;
                        return !string.IsNullOrEmpty(v);
                    }
                }
                catch { return false; }
            }
        }

        /// <summary>
        /// Enabling stores the executable path in quotes, so a path with spaces stays one argument,
        /// followed by the /demarrage switch. Disabling removes the value only if it is present.
        /// Registry errors are ignored.
        /// </summary>
        public static void Set(bool enabled)
        {
            // version empaquetée : pas d'écriture dans la clé Run
            if (Packaging.IsPackaged) return;
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    if (enabled)
                        k.SetValue(ValueName, "\"" + Application.ExecutablePath + "\" /demarrage");
                    else if (k.GetValue(ValueName) != null)
                        k.DeleteValue(ValueName, false);
                }
            }
            catch { }
        }
    }
}
