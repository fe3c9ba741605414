/*
 * Adds or removes a value named by the caller under the current user's Run key, so that Windows
 * starts the running exe at sign-in.
 */
using System.Diagnostics;
using Microsoft.Win32;

namespace Eonevpn.Core.Utils
{
    /// <summary>
    /// Starts the running exe at sign-in through the current user's Run key.
    /// </summary>
    public static class AutoStartManager
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public static void RegisterAutoStart(string name)
        {
            // The exe path is quoted so that a path with spaces stays one command.
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
                key.SetValue(name, $"\"{Process.GetCurrentProcess().MainModule.FileName}\"");
        }

        public static void UnregisterAutoStart(string name)
        {
            // Passing false means a missing value is not an error.
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
                key.DeleteValue(name, false);
        }
    }
}
