/*
 * A WinForms dialog that installs, updates, reinstalls or downgrades the application into a folder
 * the user picks. At construction it looks for an existing install and compares its version with
 * AppVersion.Value, and that comparison drives the hint text, the main button label and the final
 * message. The install runs in-process when Setup.CanWrite allows it, and otherwise in an elevated
 * copy of this executable that receives the folder and the InstallOptions as arguments. All
 * visible strings are French keys passed through Localizer, so ApplyTexts can redraw them whenever
 * the language selector changes. On success the form controls are hidden and a done panel with a
 * close button takes their place.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PressePapiersPlus {
    internal class InstallerForm : Form {
        private readonly Panel pathFrame;
        private readonly TextBox pathBox;
        private readonly FluentButton browse;
        private readonly FluentButton install;
        private readonly FluentButton cancel;
        private readonly FluentCheck cStart, cMenu, cDesktop, cLaunch;
        private readonly Label status, hint, lblDir, lblOpts;
        private readonly Panel footer;
        private readonly DonePanel donePanel;
        private readonly Label doneText;
        /// <summary>
        /// True when Setup.ExistingInstallDir found a folder; it is fixed for the life of the form
        /// and picks between install and update wording.
        /// </summary>
        private readonly bool update;
        private readonly string installedVersion;
        /// <summary>
        /// Positive means this installer is newer (update), zero means the same version
        /// (reinstall), and negative means the installed copy is newer (downgrade).
        /// </summary>
        private readonly int cmp;
        /// <summary>
        /// Assigned only after a successful install and read by ShowDone to show where the files
        /// went.
        /// </summary>
        private string installedDir;
        private readonly Label sub;
        private readonly Label lblLang;
        private readonly Segmented langSel;

        /// <summary>
        /// Creates every control first and calls ApplyTexts only at the end, because ApplyTexts
        /// writes into each of these controls. Positions and sizes go through Theme.S, so the whole
        /// layout scales as one unit.
        /// </summary>
        public InstallerForm() {
            Text = Setup.AppName;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(Theme.S(600), Theme.S(572));
            BackColor = Theme.Background;
            Font = Theme.UiFont(9.5f);
            // If the icon cannot be extracted, the form keeps its default icon.
            try {
                Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            } catch {
            }

            string existing = Setup.ExistingInstallDir();
            update = existing != null;
            installedVersion = update ? Setup.InstalledVersion() : null;
            // Without an install, or when the installed version cannot be read, cmp is forced to
            // 1, so the form behaves as a newer-version install or update.
            cmp = installedVersion == null ? 1 : Setup.CompareVersions(AppVersion.Value, installedVersion);

            int w = ClientSize.Width;
            int pad = Theme.S(28);
            PictureBox icon = new PictureBox();
            icon.SizeMode = PictureBoxSizeMode.Zoom;
            icon.SetBounds(pad, Theme.S(26), Theme.S(52), Theme.S(52));
            // A missing "app.ico" resource or an unreadable icon leaves the picture box empty
            // rather than failing the dialog.
            try {
                using (Stream res = Assembly.GetExecutingAssembly().GetManifestResourceStream("app.ico"))
                using (Icon ico = new Icon(res, 256, 256))
                    icon.Image = ico.ToBitmap();
            } catch {
            }
            Controls.Add(icon);
            Label title = MakeLabel(Setup.AppName, Theme.UiFontBold(17f), Theme.Text);
            title.Location = new Point(pad + Theme.S(68), Theme.S(22));
            Controls.Add(title);
            sub = MakeLabel("", Theme.UiFont(9f), Theme.TextSecondary);
            sub.Location = new Point(pad + Theme.S(70), Theme.S(60));
            Controls.Add(sub);

            lblLang = MakeLabel("", Theme.UiFontBold(10f), Theme.Text);
            lblLang.Location = new Point(pad, Theme.S(114));
            Controls.Add(lblLang);
            langSel = new Segmented();
            langSel.Options = Localizer.Names;
            langSel.BackColor = Theme.Background;
            langSel.SetBounds(w - pad - Theme.S(360), Theme.S(106), Theme.S(360), Theme.S(34));
            langSel.Selected = Localizer.IndexOf(Localizer.Lang);
            // Switches the language globally and then rewrites every label. This also clears the
            // status line, so any error shown before the switch disappears.
            langSel.SelectedChanged += delegate {
                Localizer.Set(Localizer.Codes[langSel.Selected]);
                ApplyTexts();
            };
            Controls.Add(langSel);

            lblDir = MakeLabel("", Theme.UiFontBold(10f), Theme.Text);
            lblDir.Location = new Point(pad, Theme.S(162));
            Controls.Add(lblDir);
            browse = new FluentButton();
            browse.BackColor = Theme.Background;
            browse.SetBounds(w - pad - Theme.S(130), Theme.S(192), Theme.S(130), Theme.S(34));
            browse.Click += delegate { PickFolder(); };
            Controls.Add(browse);
            pathFrame = new Panel();
            pathFrame.BackColor = Theme.Background;
            pathFrame.SetBounds(pad, Theme.S(192), w - pad * 2 - Theme.S(140), Theme.S(34));
            pathFrame.Paint += PaintPathFrame;
            pathBox = new TextBox();
            pathBox.BorderStyle = BorderStyle.None;
            pathBox.BackColor = Theme.InputBackground;
            pathBox.ForeColor = Theme.Text;
            pathBox.Font = Theme.UiFont(10f);
            // An existing install folder is proposed first so that an update lands in the same
            // place; otherwise the default folder is proposed.
            pathBox.Text = existing ?? Setup.DefaultDir;
            // Centres the borderless text box vertically inside the 34-unit frame, which draws the
            // visible border itself.
            pathBox.SetBounds(Theme.S(10), (pathFrame.Height - pathBox.PreferredHeight) / 2, pathFrame.Width - Theme.S(20), pathBox.PreferredHeight);
            // Repainting the frame on focus changes is what shows or hides the accent underline
            // drawn in PaintPathFrame.
            pathBox.GotFocus += delegate { pathFrame.Invalidate(); };
            pathBox.LostFocus += delegate { pathFrame.Invalidate(); };
            pathFrame.Controls.Add(pathBox);
            Controls.Add(pathFrame);

            hint = MakeLabel("", Theme.UiFont(8.5f), Theme.TextSecondary);
            hint.AutoSize = false;
            hint.SetBounds(pad, Theme.S(234), w - pad * 2, Theme.S(36));
            Controls.Add(hint);

            lblOpts = MakeLabel("", Theme.UiFontBold(10f), Theme.Text);
            lblOpts.Location = new Point(pad, Theme.S(284));
            Controls.Add(lblOpts);
            int y = Theme.S(316);
            cStart = AddCheck("", true, ref y);
            cMenu = AddCheck("", true, ref y);
            // The desktop shortcut is pre-ticked only if one already exists, while the other
            // options start ticked.
            cDesktop = AddCheck("", File.Exists(Setup.DesktopShortcut), ref y);
            cLaunch = AddCheck("", true, ref y);

            donePanel = new DonePanel();
            // The panel covers the area from 100 to 490 scaled units, just above the footer. It is
            // added after the options, so it sits behind them in z-order, which is why ShowDone
            // hides those controls.
            donePanel.SetBounds(0, Theme.S(100), w, Theme.S(390));
            donePanel.Visible = false;
            doneText = MakeLabel("", Theme.UiFont(9.5f), Theme.TextSecondary);
            doneText.AutoSize = false;
            doneText.TextAlign = ContentAlignment.TopCenter;
            doneText.SetBounds(pad, Theme.S(190), w - pad * 2, Theme.S(120));
            donePanel.Controls.Add(doneText);
            Controls.Add(donePanel);

            footer = new FooterPanel();
            footer.Dock = DockStyle.Bottom;
            footer.Height = Theme.S(76);
            Controls.Add(footer);

            status = MakeLabel("", Theme.UiFont(9f), Theme.TextSecondary);
            status.AutoSize = false;
            status.TextAlign = ContentAlignment.MiddleLeft;
            status.BackColor = Color.Transparent;
            // The label ends at w - pad - 260, which leaves a 10-unit gap before the install
            // button at w - pad - 250.
            status.SetBounds(pad, 0, w - pad * 2 - Theme.S(260), footer.Height);
            footer.Controls.Add(status);
            cancel = new FluentButton();
            cancel.SetBounds(w - pad - Theme.S(120), (footer.Height - Theme.S(34)) / 2, Theme.S(120), Theme.S(34));
            cancel.Click += delegate { Close(); };
            footer.Controls.Add(cancel);
            install = new FluentButton();
            install.Primary = true;
            install.SetBounds(w - pad - Theme.S(250), (footer.Height - Theme.S(34)) / 2, Theme.S(120), Theme.S(34));
            install.Click += delegate { DoInstall(); };
            footer.Controls.Add(install);
            // Set after both buttons exist so that their rounded corners blend with the footer
            // colour rather than with the form background.
            cancel.BackColor = install.BackColor = footer.BackColor;

            AcceptButtonLike();
            ApplyTexts();
        }

        /// <summary>
        /// Every string is a French key run through Localizer. Lines that depend on update and cmp
        /// choose among four wordings, and this keeps the hint and the button label consistent with
        /// each other.
        /// </summary>
        private void ApplyTexts() {
            Text = Localizer.Format("Installation de {0}", Setup.AppName);
            sub.Text = Localizer.Format("Version {0}  ·  Historique du presse-papiers pour Windows 11", AppVersion.Value);
            // In English only "Language" is shown, and in any other language the translated word
            // is followed by "/ Language" so that a user can find the selector.
            lblLang.Text = Localizer.Lang == "en" ? "Language" : Localizer.Translate("Langue") + " / Language";
            lblDir.Text = Localizer.Translate("Dossier d'installation");
            browse.Text = Localizer.Translate("Parcourir…");
            if (!update) {
                hint.Text = Localizer.Format("Installé pour {0} uniquement. Un dossier protégé (Program Files) demandera les droits administrateur.", Environment.UserName);
            } else if (cmp > 0) {
                hint.Text = Localizer.Format("Version {0} installée : elle sera mise à jour vers la {1} (historique et épinglés conservés).", installedVersion, AppVersion.Value);
            } else if (cmp == 0) {
                hint.Text = Localizer.Format("La version {0} est déjà installée : elle sera réinstallée (historique et épinglés conservés).", AppVersion.Value);
            } else {
                hint.Text = Localizer.Format("Attention : la version installée ({0}) est plus récente que celle-ci ({1}). Continuer revient à revenir en arrière.", installedVersion, AppVersion.Value);
            }
            lblOpts.Text = Localizer.Translate("Options");
            cStart.Text = Localizer.Translate("Lancer au démarrage de Windows");
            cMenu.Text = Localizer.Translate("Ajouter un raccourci dans le menu Démarrer");
            cDesktop.Text = Localizer.Translate("Ajouter un raccourci sur le Bureau");
            cLaunch.Text = Localizer.Format("Lancer {0} à la fin de l'installation", Setup.AppName);
            // Same four-way choice as the hint: install, update when cmp > 0, reinstall when cmp
            // == 0, and downgrade otherwise.
            install.Text = !update ? Localizer.Translate("Installer")
                : cmp > 0 ? Localizer.Translate("Mettre à jour")
                : cmp == 0 ? Localizer.Translate("Réinstaller")
                : Localizer.Translate("Rétrograder");
            cancel.Text = Localizer.Translate("Annuler");
            status.Text = "";
        }

        /// <summary>
        /// Uses KeyPreview so that Escape and Enter reach the form even when a child control such
        /// as the path box has focus.
        /// </summary>
        private void AcceptButtonLike() {
            KeyPreview = true;
            KeyDown += delegate(object s, KeyEventArgs e) {
                // During an install this Close is refused by the FormClosing handler, because
                // SetBusy has disabled cancel.
                if (e.KeyCode == Keys.Escape) { Close(); e.SuppressKeyPress = true; }
                // The Visible and Enabled checks stop Enter from starting a second install,
                // whether one is running or the done screen is showing.
                if (e.KeyCode == Keys.Return && install.Visible && install.Enabled) {
                    DoInstall();
                    e.SuppressKeyPress = true;
                }
            };
            // The window stays open while an install runs, since its end updates the controls.
            FormClosing += delegate(object s, FormClosingEventArgs e) { if (!cancel.Enabled) e.Cancel = true; };
        }

        /// <summary>
        /// The DWM attributes are applied here because they need the native window handle, which
        /// exists only once the handle has been created.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            Native.SetDwm(Handle, 20, Theme.Dark ? 1 : 0);
            Native.SetDwm(Handle, 38, 2);
        }

        private static Label MakeLabel(string text, Font f, Color c) {
            return new Label { Text = text, Font = f, ForeColor = c, BackColor = Theme.Background, AutoSize = true };
        }

        /// <summary>
        /// Each row is 34 units high and y advances by 36, so the four options start at 316 and
        /// stack down to 460 with 2-unit gaps.
        /// </summary>
        private FluentCheck AddCheck(string text, bool on, ref int y) {
            FluentCheck c = new FluentCheck();
            c.Text = text;
            c.Checked = on;
            c.BackColor = Theme.Background;
            c.SetBounds(Theme.S(26), y, ClientSize.Width - Theme.S(52), Theme.S(34));
            Controls.Add(c);
            y += Theme.S(36);
            return c;
        }

        /// <summary>
        /// Draws a rounded input field behind the borderless text box, with the fill in the input
        /// colour and a 1-pixel border.
        /// </summary>
        private void PaintPathFrame(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.Clear(Theme.Background);
            Gfx.Hq(g);
            // Insetting by half a pixel and shrinking by 1.5 keeps the 1-pixel border on whole
            // pixels and inside the panel.
            RectangleF box = new RectangleF(.5f, .5f, pathFrame.Width - 1.5f, pathFrame.Height - 1.5f);
            float r = Theme.S(4f);
            Gfx.FillRound(g, Theme.InputBackground, box, r);
            Gfx.DrawRound(g, Theme.Border, box, r, 1f);
            // Control signature : trait bleu au bas quand le champ a le focus.
            if (pathBox.Focused) {
                using (Pen glow = new Pen(Theme.Accent, Theme.S(2f))) {
                    // The underline runs from r to Width - r - 1, so it stays clear of the rounded
                    // corners.
                    g.DrawLine(glow, r, pathFrame.Height - Theme.S(1.2f), pathFrame.Width - r - 1, pathFrame.Height - Theme.S(1.2f));
                }
            }
        }

        private void PickFolder() {
            // The loop walks up to the nearest existing ancestor to seed the picker. For example,
            // a non-existent C:\Tools\New\App becomes C:\Tools, and the loop stops at null or
            // empty when no ancestor exists.
            string root = pathBox.Text.Trim();
            while (!string.IsNullOrEmpty(root) && !Directory.Exists(root)) root = Path.GetDirectoryName(root);
            // A null result means the user cancelled, and the path box is then left unchanged.
            string chosen = FolderPicker.Pick(Handle, Localizer.Translate("Choisir le dossier d'installation"), root);
            if (chosen == null) return;
            // Le dossier produit reçoit toujours le nom PressePapiersPlus.
            if (!Path.GetFileName(chosen.TrimEnd('\\')).Equals("PressePapiersPlus", StringComparison.OrdinalIgnoreCase))
                chosen = Path.Combine(chosen, "PressePapiersPlus");
            // For example, picking D:\Apps produces D:\Apps followed by the fixed folder name.
            // Picking D:\ trims to "D:", whose file name is empty, so the folder name is appended
            // as well.
            pathBox.Text = chosen;
        }

        /// <summary>
        /// Validates the path, gathers the options and installs either in-process or elevated. Both
        /// routes return null on success or an error message, and only success leads to ShowDone.
        /// </summary>
        private void DoInstall() {
            // Surrounding quotes are stripped so that a path pasted in quoted form is still
            // accepted.
            string dir = pathBox.Text.Trim().Trim('"');
            // A relative path such as "Tools\App" is rejected here rather than being resolved
            // against the current directory.
            if (dir.Length == 0 || !Path.IsPathRooted(dir)) {
                SetStatus(Localizer.Translate("Indiquez un chemin complet, par exemple C:\\Outils\\PressePapiersPlus."), true);
                return;
            }
            try {
                // GetFullPath normalises the path and throws on malformed input, such as invalid
                // characters, which becomes the status message.
                dir = Path.GetFullPath(dir);
            } catch {
                SetStatus(Localizer.Translate("Ce chemin n'est pas valide."), true);
                return;
            }
            // Example: with the autostart and desktop options ticked and the start menu option
            // unticked, opts is AutoStart | Desktop, which is 5.
            InstallOptions opts = InstallOptions.None;
            if (cStart.Checked) opts |= InstallOptions.AutoStart;
            if (cMenu.Checked) opts |= InstallOptions.StartMenu;
            if (cDesktop.Checked) opts |= InstallOptions.Desktop;

            SetBusy(true);
            SetStatus(Localizer.Translate(update ? "Mise à jour en cours…" : "Installation en cours…"), false);
            // Pumps messages once so that the busy cursor and status text paint before the
            // synchronous install blocks the UI thread.
            Application.DoEvents();
            string err;
            // Folders the current user cannot write to, such as protected ones, go through an
            // elevated child process instead.
            if (Setup.CanWrite(dir)) {
                err = InstallCore.Install(dir, opts);
            } else {
                SetStatus(Localizer.Translate("Autorisation administrateur demandée…"), false);
                err = RunElevated(dir, opts);
            }
            // On failure the controls are re-enabled so the user can correct the path or options
            // and try again.
            if (err != null) {
                SetBusy(false);
                SetStatus(err, true);
                return;
            }
            // Must be set before ShowDone, which builds its message from this value.
            installedDir = dir;
            Localizer.SaveInstallerLanguage(Localizer.Lang);
            if (cLaunch.Checked) {
                try {
                    // Failure to launch is ignored because the install itself has already
                    // succeeded.
                    Process.Start(Path.Combine(dir, Setup.ExeName), "/demarrage /installeur");
                } catch {
                }
            }
            ShowDone();
        }

        /// <summary>
        /// Relaunches this executable with the "runas" verb, passing the folder and the options as
        /// an integer, and treats exit code 0 as success.
        /// </summary>
        private string RunElevated(string dir, InstallOptions opts) {
            try {
                // A trailing backslash is doubled so it does not escape the closing quote.
                ProcessStartInfo psi = new ProcessStartInfo(Application.ExecutablePath,
                    "/auto /dossier \"" + dir + (dir.EndsWith("\\") ? "\\" : "") + "\" /options " + (int)opts);
                // The "runas" verb only takes effect through the shell, so UseShellExecute must be
                // true.
                psi.UseShellExecute = true;
                psi.Verb = "runas";
                // Polls every 100 ms and pumps messages so the window keeps painting. Re-entry is
                // prevented because SetBusy has disabled the buttons and the FormClosing handler
                // refuses to close.
                using (Process p = Process.Start(psi)) {
                    while (!p.WaitForExit(100)) Application.DoEvents();
                    return p.ExitCode == 0 ? null : Localizer.Format("L'installation dans « {0} » a échoué.", dir);
                }
            } catch (Win32Exception) {
                // Process.Start raises Win32Exception when the elevation prompt is declined, and
                // the message suggests a folder that needs no elevation.
                return Localizer.Translate("Droits administrateur refusés. Choisissez un dossier de votre profil, par exemple le dossier proposé par défaut.");
            } catch (Exception ex) {
                return ex.Message;
            }
        }

        /// <summary>
        /// cancel.Enabled also serves as the busy flag that the FormClosing handler reads.
        /// </summary>
        private void SetBusy(bool busy) {
            install.Enabled = browse.Enabled = cancel.Enabled = !busy;
            pathBox.Enabled = !busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
        }

        private void SetStatus(string text, bool error) {
            status.ForeColor = error ? Theme.Danger : Theme.TextSecondary;
            status.Text = text;
        }

        /// <summary>
        /// Switches the form to its finished state. The only remaining action is the former cancel
        /// button, now a primary close button that Escape and Enter-free navigation still reach.
        /// </summary>
        private void ShowDone() {
            SetBusy(false);
            // These controls must be hidden because they sit above donePanel in z-order.
            foreach (Control c in new Control[] { lblLang, langSel, lblDir, pathFrame, browse, hint, lblOpts, cStart, cMenu, cDesktop, cLaunch })
                c.Visible = false;
            string msg = Localizer.Format(update ? "{0} {1} est à jour dans :" : "{0} {1} est installé dans :",
                              Setup.AppName, AppVersion.Value) + "\n" + installedDir + "\n\n";
            msg += cLaunch.Checked ? Localizer.Translate("Il est déjà lancé : son icône se trouve près de l'horloge (flèche ^ si besoin).")
                                   : Localizer.Translate("Lancez-le depuis le menu Démarrer ou depuis le dossier d'installation.");
            msg += "\n" + Localizer.Format("Ouverture de l'historique : {0}.", AppSettings.FormatHotkey(6u, (int)Keys.V));
            doneText.Text = msg;
            donePanel.Title = update ? Localizer.Translate("Mise à jour terminée") : Localizer.Translate("Installation terminée");
            donePanel.Visible = true;
            donePanel.Invalidate();
            status.Text = "";
            // Hiding install also disables the Enter shortcut in the KeyDown handler.
            install.Visible = false;
            cancel.Text = Localizer.Translate("Fermer");
            cancel.Primary = true;
            cancel.Invalidate();
            cancel.Focus();
        }

        /// <summary>
        /// Footer whose background depends on Theme.Dark, with a one-pixel border line drawn across
        /// its top edge to separate it from the content.
        /// </summary>
        private class FooterPanel : Panel {
            public FooterPanel() {
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                         ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                BackColor = Theme.Dark ? Color.FromArgb(39, 39, 39) : Color.FromArgb(238, 238, 238);
            }
            protected override void OnPaint(PaintEventArgs e) {
                e.Graphics.Clear(BackColor);
                using (Pen line = new Pen(Theme.Border)) e.Graphics.DrawLine(line, 0, 0, Width, 0);
            }
        }

        /// <summary>
        /// Draws a centred accent disc with a glyph and a bold title. Title keeps its default until
        /// ShowDone overwrites it with install or update wording.
        /// </summary>
        private class DonePanel : Panel {
            public string Title = "Installation terminée";
            public DonePanel() {
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                         ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                BackColor = Theme.Background;
            }
            protected override void OnPaint(PaintEventArgs e) {
                Graphics g = e.Graphics;
                g.Clear(BackColor);
                Gfx.Hq(g);
                float d = Theme.S(64f);
                // The 64-unit disc is centred horizontally at y = 30, ending at 94, which is above
                // the title band at 112 and the text label at 190.
                RectangleF c = new RectangleF((Width - d) / 2f, Theme.S(30f), d, d);
                using (SolidBrush coin = new SolidBrush(Theme.Accent)) g.FillEllipse(coin, c);
                Gfx.DrawGlyph(g, "\uE73E", Theme.OnAccent, c, 22f);
                using (Font f = Theme.UiFontBold(14f))
                using (SolidBrush b = new SolidBrush(Theme.Text))
                using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center }) {
                    g.DrawString(Title, f, b, new RectangleF(0, Theme.S(112f), Width, Theme.S(40f)), sf);
                }
            }
        }
    }
}
