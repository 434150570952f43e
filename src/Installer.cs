using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace PressePapiersPlus {

    /// <summary>Constantes et opérations d'installation (autonome : ne dépend pas du programme principal).</summary>
    internal static class Setup {
        public const string AppName = "Presse-papiers+";
        public const string ExeName = "PressePapiersPlus.exe";
        public const string Version = AppVersion.Value;
        public const string Publisher = "Jean Martin";

        public const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\PressePapiersPlus";
        public const string MutexName = @"Local\PressePapiersPlus.Instance";
        public const string QuitEventName = @"Local\PressePapiersPlus.Quit";

        public static string DefaultDir {
            // The installation folder sits under the per-user local application data folder, which
            // matches the current-user registry keys used below.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Programs\PressePapiersPlus"); }
        }
        public static string StartMenuShortcut {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "Presse-papiers+.lnk"); }
        }
        public static string DesktopShortcut {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Presse-papiers+.lnk"); }
        }

        /// <summary>Dossier d'une installation existante d'après le registre, ou null.</summary>
        public static string ExistingInstallDir() {
            try {
                // A missing key, a missing value and any registry error all end in null.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(UninstallKey)) {
                    string dir = key == null ? null : key.GetValue("InstallLocation") as string;
                    // The folder counts only if the executable is still there, so a stale entry
                    // whose folder was emptied or removed gives null.
                    if (!string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, ExeName))) return dir;
                }
            } catch { }
            return null;
        }

        /// <summary>Version de l'installation existante d'après le registre, ou null.</summary>
        public static string InstalledVersion() {
            try {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(UninstallKey))
                    return key == null ? null : key.GetValue("DisplayVersion") as string;
            } catch { return null; }
        }

        /// <summary>Compare deux versions A.B.C : -1 si a &lt; b, 0 si égales, 1 si a &gt; b.</summary>
        public static int CompareVersions(string a, string b) {
            Version va, vb;
            // A null or unparsable version counts as 0.0, so CompareVersions("abc", "1.2.0") is
            // negative. Because Version treats a missing component as lower than zero, "1.2" also
            // sorts below "1.2.0".
            try { va = new Version(a); } catch { va = new Version(0, 0); }
            try { vb = new Version(b); } catch { vb = new Version(0, 0); }
            return va.CompareTo(vb);
        }

        /// <summary>Vrai si le dossier est accessible en écriture.</summary>
        public static bool CanWrite(string dir) {
            try {
                // The folder is created first, so a missing folder counts as writable when it can
                // be created. It stays in place after the check.
                Directory.CreateDirectory(dir);
                // A random file name avoids touching any file already in the folder. Writing and
                // then deleting it tests real write access, not just the attributes.
                string probe = Path.Combine(dir, ".ecriture_" + Guid.NewGuid().ToString("N"));
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            } catch { return false; }
        }

        /// <summary>Ferme poliment le programme installé (évènement partagé) puis force la fin s'il résiste.</summary>
        public static void StopRunningInstance() {
            try {
                // This only works if a running copy created the quit event. If none exists,
                // OpenExisting throws and the error is ignored.
                using (EventWaitHandle quit = EventWaitHandle.OpenExisting(QuitEventName)) quit.Set();
            } catch { }
            // The loop checks the instance mutex up to 50 times, 100 ms apart, so it waits at most
            // about 5 seconds. Once the mutex can no longer be opened, OpenExisting throws and the
            // loop stops early.
            for (int i = 0; i < 50; i++) {
                try {
                    using (Mutex.OpenExisting(MutexName)) { }
                    Thread.Sleep(100);
                } catch { break; }
            }
            // Leftover processes with the program's name are killed, but never the current
            // process, in case the installer runs under that same name. Each kill waits up to 3
            // seconds.
            int self = Process.GetCurrentProcess().Id;
            foreach (Process p in Process.GetProcessesByName("PressePapiersPlus")) {
                try { if (p.Id != self) { p.Kill(); p.WaitForExit(3000); } } catch { }
            }
        }

        /// <summary>Inscription dans « Programmes et fonctionnalités ».</summary>
        public static void WriteUninstallEntry(string dir, long sizeBytes) {
            string exe = Path.Combine(dir, ExeName);
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(UninstallKey)) {
                key.SetValue("DisplayName", AppName);
                key.SetValue("DisplayVersion", Version);
                key.SetValue("Publisher", Publisher);
                key.SetValue("DisplayIcon", exe + ",0");
                key.SetValue("InstallLocation", dir);
                key.SetValue("InstallDate", DateTime.Now.ToString("yyyyMMdd"));
                // The path is quoted so that a folder with spaces still forms a single argument
                // before the /desinstaller switch.
                key.SetValue("UninstallString", "\"" + exe + "\" /desinstaller");
                key.SetValue("QuietUninstallString", "\"" + exe + "\" /desinstaller /confirme");
                // EstimatedSize is stored in kilobytes with a minimum of 1. For example, 250000
                // bytes gives 244, and 500 bytes gives 1 instead of 0.
                key.SetValue("EstimatedSize", (int)Math.Max(1L, sizeBytes / 1024L), Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("NoModify", 1, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("NoRepair", 1, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }
        public static void RemoveUninstallEntry() {
            // Passing false makes a missing key a no-op. Any other failure is ignored as well.
            try { Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(UninstallKey, false); } catch { }
        }

        public static void SetAutoStart(string exe, bool enabled) {
            using (Microsoft.Win32.RegistryKey key =
                       Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")) {
                // When the feature is turned off, the value is deleted only if it exists, so
                // switching autostart off twice has no effect.
                if (enabled) key.SetValue("PressePapiersPlus", "\"" + exe + "\" /demarrage");
                else if (key.GetValue("PressePapiersPlus") != null) key.DeleteValue("PressePapiersPlus", false);
            }
        }

        /// <summary>Crée un raccourci via WScript (sans dépendance COM explicite lourde).</summary>
        public static void CreateShortcut(string lnk, string target, string description) {
            // WScript.Shell is reached through late-bound COM. If the ProgID is not registered, t
            // is null and CreateInstance throws. The exception goes to the caller; Install turns
            // it into its error message.
            Type t = Type.GetTypeFromProgID("WScript.Shell");
            object shell = Activator.CreateInstance(t);
            try {
                object sc = t.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { lnk });
                Type st = sc.GetType();
                st.InvokeMember("TargetPath", BindingFlags.SetProperty, null, sc, new object[] { target });
                st.InvokeMember("WorkingDirectory", BindingFlags.SetProperty, null, sc, new object[] { Path.GetDirectoryName(target) });
                st.InvokeMember("Description", BindingFlags.SetProperty, null, sc, new object[] { description });
                st.InvokeMember("IconLocation", BindingFlags.SetProperty, null, sc, new object[] { target + ",0" });
                st.InvokeMember("Save", BindingFlags.InvokeMethod, null, sc, null);
                Marshal.FinalReleaseComObject(sc);
            } finally {
                // The shell object is released in a finally block, so it is freed even when
                // setting a shortcut property throws.
                Marshal.FinalReleaseComObject(shell);
            }
        }

        public static void DeleteFile(string path) {
            try { if (File.Exists(path)) File.Delete(path); } catch { }
        }

        /// <summary>Relance ce programme en élévation (UAC) avec les mêmes arguments.</summary>
        public static bool RelaunchElevated(string args) {
            // Returning true only means the elevated process was started, not that it succeeded.
            // If the user refuses the UAC prompt, Process.Start throws and the method returns
            // false.
            try {
                ProcessStartInfo psi = new ProcessStartInfo(Application.ExecutablePath, args);
                psi.UseShellExecute = true;
                psi.Verb = "runas";
                Process.Start(psi);
                return true;
            } catch { return false; }
        }
    }

    /// <summary>Point d'entrée de l'installeur.</summary>
    internal static class InstallerProgram {
        [STAThread]
        static int Main(string[] args) {
            string silentDir = null;
            int opts = -1;
            bool auto = false;
            for (int i = 0; i < args.Length; i++) {
                // Switches are matched case-insensitively. The folder value after /dossier keeps
                // its original case.
                string a = args[i].ToLowerInvariant();
                if (a == "/auto") auto = true;
                else if (a == "/dossier" && i + 1 < args.Length) silentDir = args[++i];
                else if (a == "/options" && i + 1 < args.Length) int.TryParse(args[++i], out opts);
            }

            // Installation silencieuse en ligne de commande (/auto /dossier .. /options ..)
            if (auto && silentDir != null && opts >= 0) {
                string err = InstallCore.Install(silentDir, (InstallOptions)opts);
                return err == null ? 0 : 1;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Theme.Load(0);
            string lang = "";
            // If the settings cannot be loaded, the empty language string is passed on unchanged.
            try { lang = AppSettings.Load().Language; } catch { }
            Localizer.Set(lang);
            Application.Run(new InstallerForm());
            return 0;
        }
    }

    /// <summary>Cœur d'installation partagé (assistant graphique et mode silencieux).</summary>
    internal static class InstallCore {
        /// <summary>Installe le programme : retourne un message d'erreur ou null si tout s'est bien passé.</summary>
        public static string Install(string dir, InstallOptions opts) {
            try {
                Directory.CreateDirectory(dir);
                string target = Path.Combine(dir, Setup.ExeName);

                // The previous folder must be read before WriteUninstallEntry overwrites
                // InstallLocation with the new folder.
                string previous = Setup.ExistingInstallDir();
                // Stopping the running copy first releases its lock on the executable that is
                // about to be overwritten.
                Setup.StopRunningInstance();

                // Extraction du programme embarqué (l'installeur n'a besoin d'aucun autre fichier).
                byte[] data;
                using (Stream res = Assembly.GetExecutingAssembly().GetManifestResourceStream("PressePapiersPlus.exe")) {
                    if (res == null) return Localizer.Translate("Le programme à installer est absent de l'installeur.");
                    // The buffer is sized from the resource length. The loop keeps reading because
                    // a single Read call may return fewer bytes than asked for.
                    data = new byte[res.Length];
                    int read = 0;
                    while (read < data.Length) {
                        int n = res.Read(data, read, data.Length - read);
                        if (n <= 0) break;
                        read += n;
                    }
                }

                Exception writeError = null;
                // The write is tried up to 10 times, 300 ms apart (about 3 seconds in total), in
                // case the stopped process still holds the file. Only the last error is reported.
                for (int i = 0; i < 10; i++) {
                    try { File.WriteAllBytes(target, data); writeError = null; break; }
                    catch (Exception x) { writeError = x; Thread.Sleep(300); }
                }
                if (writeError != null)
                    return Localizer.Format("Impossible d'écrire {0}", target) + "\n" + writeError.Message;

                // Options that are not selected actively remove the autostart value and shortcuts,
                // so a reinstall matches the current choices rather than the old ones.
                Setup.SetAutoStart(target, (opts & InstallOptions.AutoStart) != 0);
                if ((opts & InstallOptions.StartMenu) != 0)
                    Setup.CreateShortcut(Setup.StartMenuShortcut, target, Localizer.Translate("Historique du presse-papiers"));
                else
                    Setup.DeleteFile(Setup.StartMenuShortcut);
                if ((opts & InstallOptions.Desktop) != 0)
                    Setup.CreateShortcut(Setup.DesktopShortcut, target, Localizer.Translate("Historique du presse-papiers"));
                else
                    Setup.DeleteFile(Setup.DesktopShortcut);

                // The recorded size is the byte count of the embedded executable only.
                Setup.WriteUninstallEntry(dir, data.Length);

                // Ancienne version dans un autre dossier : on retire son exécutable et,
                // si le dossier est vide, le dossier.
                if (previous != null) {
                    // Both paths are normalized and trailing backslashes are dropped, and they are
                    // compared ignoring case. For example, C:\Apps\P\ and c:\apps\p match, so
                    // reinstalling into the same folder does not delete the executable that was
                    // just written.
                    string prev = Path.GetFullPath(previous).TrimEnd('\\');
                    if (!string.Equals(prev, Path.GetFullPath(dir).TrimEnd('\\'), StringComparison.OrdinalIgnoreCase)) {
                        Setup.DeleteFile(Path.Combine(previous, Setup.ExeName));
                        // A non-recursive delete fails while other files remain in the folder.
                        // That failure is ignored, so the folder is removed only when it is empty.
                        try { Directory.Delete(previous, false); } catch { }
                    }
                }
                return null;
            } catch (Exception ex) {
                // Any unexpected exception is reduced to its message. In silent mode, this
                // non-null result becomes exit code 1.
                return ex.Message;
            }
        }
    }
}
