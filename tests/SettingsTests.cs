/*
 * Checks how SecureSettings persists values and the entry AutoStartManager writes under the Run
 * key. The settings tests expect updates to accumulate, the file on disk not to show values in
 * plain text, and a file that is not in the stored form to load as defaults.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using Eonevpn.Core.Security;
using Eonevpn.Core.Utils;
using Microsoft.Win32;
using Xunit;

namespace Eonevpn.Core.Tests
{
    public class SettingsTests
    {
        public SettingsTests() => TestEnv.Init();

        [Fact]
        public void Update_IsReadBack_AndIsNotPlainTextOnDisk()
        {
            SecureSettings.Update(s => { s.UserId = "owner01"; s.IsRememberId = true; s.ConnectKey = "F5"; });
            // A second Update that changes only MemberType must keep the fields set by the first,
            // so each Update is expected to start from the saved settings.
            SecureSettings.Update(s => s.MemberType = "normal");

            var loaded = SecureSettings.Load();
            Assert.Equal("owner01", loaded.UserId);
            Assert.True(loaded.IsRememberId);
            Assert.Equal("F5", loaded.ConnectKey);
            Assert.Equal("normal", loaded.MemberType);

            var onDisk = Encoding.UTF8.GetString(File.ReadAllBytes(SecureSettings.FilePath));
            Assert.DoesNotContain("owner01", onDisk);
        }

        [Fact]
        public void BrokenFile_GivesDefaults()
        {
            SecureSettings.Update(s => s.UserId = "owner01");
            // Plain JSON that would be readable if settings were kept in plain text must instead
            // load as defaults, with an empty UserId.
            File.WriteAllText(SecureSettings.FilePath, "{\"UserId\":\"owner01\"}");
            Assert.Equal(string.Empty, SecureSettings.Load().UserId);
        }

        [Fact]
        public void AutoStart_IsSetAndRemoved()
        {
            const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
            AutoStartManager.RegisterAutoStart("EonevpnTestApp");
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
                Assert.Equal($"\"{Process.GetCurrentProcess().MainModule.FileName}\"", key.GetValue("EonevpnTestApp"));

            AutoStartManager.UnregisterAutoStart("EonevpnTestApp");
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
                Assert.Null(key.GetValue("EonevpnTestApp"));
        }
    }
}
