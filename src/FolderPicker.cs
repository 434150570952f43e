using System;
using System.Windows.Forms;

namespace PressePapiersPlus
{
    /// <summary>Choix d'un dossier.</summary>
    internal static class FolderPicker
    {
        /// <summary>Dossier choisi, ou null si l'utilisateur annule.</summary>
        public static string Pick(IntPtr owner, string title, string initialDir)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = title;
                dlg.SelectedPath = initialDir ?? "";
                return dlg.ShowDialog(Control.FromHandle(owner)) == DialogResult.OK ? dlg.SelectedPath : null;
            }
        }
    }
}
