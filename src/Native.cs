using System;
using System.Runtime.InteropServices;

namespace PressePapiersPlus
{
    /// <summary>Appels Windows utilisés par l'interface.</summary>
    internal static class Native
    {
        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attribute, ref int value, int size);

        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vk);

        /// <summary>Attribut DWM d'une fenêtre ; un échec (pas de DWM) est ignoré.</summary>
        public static void SetDwm(IntPtr hwnd, int attribute, int value)
        {
            try { DwmSetWindowAttribute(hwnd, attribute, ref value, sizeof(int)); }
            catch { }
        }
    }
}
