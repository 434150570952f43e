using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PressePapiersPlus.Tests {
    /// <summary>Remet après chaque test le registre, les dossiers et les processus comme avant.</summary>
    public abstract class Sandbox : IDisposable {
        private static readonly string[] Keys = { Setup.UninstallKey, @"Software\Microsoft\Windows\CurrentVersion\Run", @"Software\PressePapiersPlus" };
        // Per key: the first missing ancestor (deleted afterwards), or else its values.
        private readonly List<Action> restore = new List<Action>();
        private readonly List<string> dirs = new List<string>();

        protected Sandbox() {
            foreach (string key in Keys) {
                string missing = null;
                string[] parts = key.Split('\\');
                for (int i = 1; i <= parts.Length && missing == null; i++) {
                    string path = string.Join("\\", parts, 0, i);
                    using (RegistryKey k = Registry.CurrentUser.OpenSubKey(path)) if (k == null) missing = path;
                }
                if (missing != null) {
                    restore.Add(() => Registry.CurrentUser.DeleteSubKeyTree(missing, false));
                    continue;
                }
                Dictionary<string, Tuple<object, RegistryValueKind>> values = new Dictionary<string, Tuple<object, RegistryValueKind>>();
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                    foreach (string name in k.GetValueNames()) values[name] = Tuple.Create(k.GetValue(name), k.GetValueKind(name));
                restore.Add(() => {
                    Registry.CurrentUser.DeleteSubKeyTree(key, false);
                    using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                        foreach (KeyValuePair<string, Tuple<object, RegistryValueKind>> v in values) k.SetValue(v.Key, v.Value.Item1, v.Value.Item2);
                });
            }
            // Each test starts with no install registered.
            Setup.RemoveUninstallEntry();
            Localizer.Set("fr");
        }

        protected string NewDir() {
            string dir = Path.Combine(Path.GetTempPath(), "ppp-test-" + Guid.NewGuid().ToString("N"));
            dirs.Add(dir);
            return Path.Combine(dir, "PressePapiersPlus");
        }

        /// <summary>
        /// Programmes qui tournent depuis ce dossier. Mono nomme ces processus d'après
        /// le runtime : la ligne de commande dit lequel c'est.
        /// </summary>
        protected static List<Process> RunningFrom(string dir) {
            List<Process> found = new List<Process>();
            foreach (string proc in Directory.GetDirectories("/proc")) {
                int id;
                if (!int.TryParse(Path.GetFileName(proc), out id)) continue;
                try {
                    if (File.ReadAllText(Path.Combine(proc, "cmdline")).Contains(dir))
                        found.Add(Process.GetProcessById(id));
                } catch { }
            }
            return found;
        }

        public void Dispose() {
            foreach (string dir in dirs) {
                foreach (Process p in RunningFrom(dir)) { p.Kill(); p.WaitForExit(3000); }
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            foreach (Action a in restore) a();
        }
    }
}
