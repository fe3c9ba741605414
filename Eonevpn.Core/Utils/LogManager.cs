/*
 * Writes the app's log lines, one append per call, to log.txt in the settings folder, so it needs
 * SecureSettings.Options to be set.
 */
using System;
using System.IO;
using Eonevpn.Core.Security;

namespace Eonevpn.Core.Utils
{
    /// <summary>
    /// Appends time-stamped lines to log.txt beside the settings file.
    /// </summary>
    public class LogManager
    {
        public static LogManager Instance { get; } = new LogManager();
        private readonly object _lock = new object();

        public void Log(string message)
        {
            // The lock serializes appends from different threads; an IOException drops the line
            // instead of reaching the caller.
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(SecureSettings.Folder);
                    File.AppendAllText(Path.Combine(SecureSettings.Folder, "log.txt"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
                }
                catch (IOException) { }
            }
        }
    }
}
