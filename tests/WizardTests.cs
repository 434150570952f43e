using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PressePapiersPlus.Tests {
    public class WizardTests : Sandbox {
        private static T Get<T>(InstallerForm form, string field) {
            return (T)typeof(InstallerForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Dossier saisi, options de raccourci décochées (pas de COM ici), puis Entrée.</summary>
        private static void InstallWithEnter(InstallerForm form, string dir, bool launch) {
            Get<TextBox>(form, "pathBox").Text = dir;
            Get<FluentCheck>(form, "cMenu").Checked = false;
            Get<FluentCheck>(form, "cDesktop").Checked = false;
            Get<FluentCheck>(form, "cLaunch").Checked = launch;
            form.Show();
            PressEnter(Get<TextBox>(form, "pathBox"));
        }

        /// <summary>Le message de touche que le système de fenêtres remet au contrôle qui a le focus.</summary>
        private static void PressEnter(Control focused) {
            focused.Focus();
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            wndProc.Invoke(focused, new object[] { Message.Create(focused.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero) });
        }

        private static void Register(string dir, string version) {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Setup.UninstallKey)) {
                key.SetValue("InstallLocation", dir);
                key.SetValue("DisplayVersion", version);
            }
        }

        [Fact]
        public void OpensAndSwitchesLanguage() {
            using (InstallerForm form = new InstallerForm()) {
                Assert.Equal("Installer", Get<FluentButton>(form, "install").Text);
                Get<Segmented>(form, "langSel").Selected = 1;
                Assert.Equal("Presse-papiers+ Setup", form.Text);
                Assert.Equal("Install", Get<FluentButton>(form, "install").Text);
            }
        }

        [Fact]
        public void FreshInstallShowsDonePageAndLaunches() {
            string dir = NewDir();
            using (InstallerForm form = new InstallerForm()) {
                InstallWithEnter(form, dir, true);
                Assert.True(File.Exists(Path.Combine(dir, Setup.ExeName)));
                Control done = Get<Panel>(form, "donePanel");
                Assert.True(done.Visible);
                Assert.Equal("Installation terminée", done.GetType().GetField("Title").GetValue(done));
                string text = Get<Label>(form, "doneText").Text;
                Assert.Contains(dir, text);
                Assert.Contains("Ctrl + Maj + V", text);
                // Close has the focus on the done page, and Enter dismisses the wizard.
                PressEnter(Get<FluentButton>(form, "cancel"));
                Assert.False(form.Visible);
            }
            Assert.Equal("fr", Localizer.TakeInstallerLanguage());
            Assert.Null(Localizer.TakeInstallerLanguage());
            for (int i = 0; i < 50 && RunningFrom(dir).Count == 0; i++) System.Threading.Thread.Sleep(100);
            Assert.NotEmpty(RunningFrom(dir));
        }

        [Fact]
        public void UpdateRemovesOldFolderAndNamesTheCase() {
            string old = NewDir(), dir = NewDir();
            Directory.CreateDirectory(old);
            File.WriteAllText(Path.Combine(old, Setup.ExeName), "ancienne");
            Register(old, "1.4.0");
            using (InstallerForm form = new InstallerForm()) {
                Assert.Equal("Mettre à jour", Get<FluentButton>(form, "install").Text);
                InstallWithEnter(form, dir, false);
            }
            Assert.True(File.Exists(Path.Combine(dir, Setup.ExeName)));
            Assert.False(Directory.Exists(old));

            using (InstallerForm form = new InstallerForm())
                Assert.Equal("Réinstaller", Get<FluentButton>(form, "install").Text);
            Register(dir, "2.0.0");
            using (InstallerForm form = new InstallerForm())
                Assert.Equal("Rétrograder", Get<FluentButton>(form, "install").Text);
        }

        [Fact]
        public void RejectsEmptyAndRelativePaths() {
            foreach (string path in new[] { "", "Outils" + Path.DirectorySeparatorChar + "PressePapiersPlus" }) {
                using (InstallerForm form = new InstallerForm()) {
                    InstallWithEnter(form, path, false);
                    Assert.Equal("Indiquez un chemin complet, par exemple C:\\Outils\\PressePapiersPlus.", Get<Label>(form, "status").Text);
                }
            }
            Assert.False(Directory.Exists("Outils"));
            Assert.Null(Setup.InstalledVersion());
        }
    }
}
