using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PressePapiersPlus.Tests {
    public class SilentInstallTests : Sandbox {
        private static int RunSetup(string dir, int options) {
            ProcessStartInfo psi = new ProcessStartInfo(typeof(Setup).Assembly.Location, "/auto /dossier \"" + dir + "\" /options " + options);
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi)) {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        private static object RunValue() {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                return key == null ? null : key.GetValue("PressePapiersPlus");
        }

        [Fact]
        public void InstallsRegistersAndFollowsOptions() {
            string dir = NewDir();
            string exe = Path.Combine(dir, Setup.ExeName);
            Assert.Equal(0, RunSetup(dir, 1));
            byte[] embedded;
            using (Stream res = typeof(Setup).Assembly.GetManifestResourceStream(Setup.ExeName))
            using (MemoryStream copy = new MemoryStream()) {
                res.CopyTo(copy);
                embedded = copy.ToArray();
            }
            Assert.Equal(embedded, File.ReadAllBytes(exe));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Setup.UninstallKey)) {
                Assert.Equal("Presse-papiers+", key.GetValue("DisplayName"));
                Assert.Equal("1.5.3", key.GetValue("DisplayVersion"));
                Assert.Equal(dir, key.GetValue("InstallLocation"));
                Assert.Equal("\"" + exe + "\" /desinstaller", key.GetValue("UninstallString"));
                Assert.Equal(Math.Max(1, embedded.Length / 1024), key.GetValue("EstimatedSize"));
            }
            Assert.Equal("\"" + exe + "\" /demarrage", RunValue());

            Assert.Equal(0, RunSetup(dir, 0));
            Assert.Null(RunValue());

            // A file where a folder of the path should be: the folder cannot be created.
            string blocked = NewDir();
            Directory.CreateDirectory(Path.GetDirectoryName(blocked));
            File.WriteAllText(blocked, "");
            Assert.Equal(1, RunSetup(Path.Combine(blocked, "PressePapiersPlus"), 1));
        }
    }
}
