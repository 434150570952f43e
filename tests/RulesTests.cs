using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PressePapiersPlus.Tests {
    public class RulesTests : Sandbox {
        [Fact]
        public void CompareVersionsOrdersNumerically() {
            Assert.Equal(-1, Setup.CompareVersions("1.4.9", "1.5.3"));
            Assert.Equal(0, Setup.CompareVersions("1.5.3", "1.5.3"));
            Assert.Equal(1, Setup.CompareVersions("1.10.0", "1.9.0"));
            // Unparsable or missing counts as 0.0, below any real version.
            Assert.Equal(-1, Setup.CompareVersions("pas une version", "0.1"));
            Assert.Equal(1, Setup.CompareVersions("1.5.3", null));
        }

        [Fact]
        public void LocalizerFallsBackToSystemThenFrench() {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            try {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Localizer.Set("FR");
                Assert.Equal("de", Localizer.Lang);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                Localizer.Set("it");
                Assert.Equal("en", Localizer.Lang);
            } finally {
                Thread.CurrentThread.CurrentUICulture = ui;
            }
            Assert.Equal("Install", Localizer.Translate("Installer"));
            Assert.Equal("Texte sans traduction", Localizer.Translate("Texte sans traduction"));
            Assert.Equal("Dossier 3", Localizer.Format("Dossier {0}", 3));
        }

        [Fact]
        public void SettingsSaveSanitizedAndMalformedGivesDefaults() {
            string file = Path.Combine(Packaging.ClassicDataDir, "reglages.xml");
            bool dirExisted = Directory.Exists(Packaging.ClassicDataDir);
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try {
                AppSettings s = new AppSettings { MaxItems = 5000, TrayRecentCount = 1, ThemeMode = 7, Language = "de", HotkeyKey = (int)Keys.K };
                s.Save();
                AppSettings loaded = AppSettings.Load();
                Assert.Equal(1000, loaded.MaxItems);
                Assert.Equal(3, loaded.TrayRecentCount);
                Assert.Equal(0, loaded.ThemeMode);
                Assert.Equal("de", loaded.Language);
                Assert.Equal((int)Keys.K, loaded.HotkeyKey);

                new AppSettings { MaxItems = 2, TrayRecentCount = 50 }.Save();
                loaded = AppSettings.Load();
                Assert.Equal(10, loaded.MaxItems);
                Assert.Equal(20, loaded.TrayRecentCount);

                File.WriteAllText(file, "<AppSettings><MaxItems>beaucoup");
                loaded = AppSettings.Load();
                Assert.Equal(100, loaded.MaxItems);
                Assert.Equal("", loaded.Language);
            } finally {
                if (before != null) File.WriteAllBytes(file, before);
                else if (dirExisted) File.Delete(file);
                else Directory.Delete(Packaging.ClassicDataDir, true);
            }
        }

        [Fact]
        public void FormatHotkeyOrdersModifiersAndNamesKeys() {
            Assert.Equal("Win + Ctrl + Alt + Maj + 7", AppSettings.FormatHotkey(0xF, (int)Keys.D7));
            Assert.Equal("Ctrl + Pavé 4", AppSettings.FormatHotkey(0x2, (int)Keys.NumPad4));
            Assert.Equal("Aucun", AppSettings.FormatHotkey(0x6, 0));
        }
    }
}
