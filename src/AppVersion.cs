/*
 * Holds the application version string that the installer compares against the installed copy.
 */
namespace PressePapiersPlus {
    internal static class AppVersion {
        public const string Value = "1.5.3";
    }
}
