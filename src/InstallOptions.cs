/*
 * Bit flags for the optional shortcuts and autostart that an install sets up.
 */
using System;
namespace PressePapiersPlus {
    [Flags]
    internal enum InstallOptions {
        None = 0,
        AutoStart = 1,
        StartMenu = 2,
        Desktop = 4
    }
}
