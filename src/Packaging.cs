using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace PressePapiersPlus {
    // Détection du paquetage MSIX, copie des réglages, ouverture des paramètres d'autorisation…
    internal static class Packaging {
        /// <summary>
        /// Value returned by GetCurrentPackageFamilyName when the process has no package identity.
        /// </summary>
        private const int APPMODEL_ERROR_NO_PACKAGE = 15700;
        /// <summary>
        /// Detection runs once per process; the result cannot change while the process runs. Not
        /// synchronized between threads.
        /// </summary>
        private static bool checkedOnce;
        private static string family;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetCurrentPackageFamilyName(ref int length, StringBuilder name);

        /// <summary>
        /// Packaged exactly when a family name was obtained.
        /// </summary>
        public static bool IsPackaged { get { Check(); return family != null; } }
        public static string FamilyName { get { Check(); return family; } }

        private static void Check() {
            if (checkedOnce) return;
            checkedOnce = true;
            try {
                int n = 0;
                // First call with a null buffer only asks for the required length, terminating
                // null included.
                int rc = GetCurrentPackageFamilyName(ref n, null);
                // Any other failure, or a zero length, also counts as not packaged.
                if (rc == APPMODEL_ERROR_NO_PACKAGE || n <= 0) return;
                StringBuilder sb = new StringBuilder(n);
                // Second call fills the buffer; family is set only on success, so a failure here
                // leaves the tool treated as unpacked.
                if (GetCurrentPackageFamilyName(ref n, sb) == 0) family = sb.ToString();
            }
            catch { family = null; }
        }

        // Où le paquetage place les données de l'application.
        public static string StoreDataDir {
            get {
                // Only meaningful when IsPackaged is true; with a null FamilyName, Path.Combine
                // throws ArgumentNullException.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Packages", FamilyName, "LocalState", "PressePapiersPlus");
            }
        }
        // Où se trouvent les réglages quand c'est le setup.exe qui installe.
        public static string ClassicDataDir {
            get {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PressePapiersPlus");
            }
        }

        // Une installation MSIX écrit dans un espace virtualisé distinct : sans cette copie, changer
        // votre raccourci ou votre thème reviendrait à repartir de zéro. Ne recopie que si le paquetage
        // n'a encore rien écrit, pour ne jamais écraser un réglage plus récent que celui de l'ancien
        // installeur.
        public static void MigrateClassicData() {
            // Copying only makes sense inside a package; in a classic install both folders are
            // distinct and unused by each other.
            if (!IsPackaged) return;
            try {
                string store = StoreDataDir;
                // The presence of reglages.xml is the marker that the package already has its own
                // settings.
                if (File.Exists(Path.Combine(store, "reglages.xml"))) return;
                string classic = ClassicDataDir;
                // Nothing to copy without a previous settings file, even if other files exist.
                if (!File.Exists(Path.Combine(classic, "reglages.xml"))) return;
                // Errors are swallowed so startup continues; a copy stopped midway resumes on the
                // next start.
                CopyDir(classic, store);
            }
            catch { }
        }

        // Le journal d'erreurs et les fichiers temporaires ne sont pas recopiés.
        private static void CopyDir(string src, string dst) {
            Directory.CreateDirectory(dst);
            foreach (string f in Directory.GetFiles(src)) {
                string n = Path.GetFileName(f);
                // Names are compared exactly for the log, so "Erreurs.log" would be copied; the
                // .tmp test ignores case.
                if (n.EndsWith(".tmp", StringComparison.OrdinalIgnoreCase) || n == "erreurs.log") continue;
                // A file the package already has is kept, never overwritten.
                if (File.Exists(Path.Combine(dst, n))) continue;
                File.Copy(f, Path.Combine(dst, n), false);
            }
            // Recursive copy; the same exclusions apply in subfolders.
            foreach (string d in Directory.GetDirectories(src))
                CopyDir(d, Path.Combine(dst, Path.GetFileName(d)));
        }

        // Page des applications de démarrage dans les Paramètres de Windows.
        public static void OpenStartupSettings() {
            // Opened through the ms-settings URI scheme by the shell; errors are ignored since it
            // is only a convenience link.
            try { Process.Start("ms-settings:startupapps"); } catch { }
        }
    }
}
