/*
 * Keeps the user's settings in one encrypted file whose folder and entropy come from the static
 * Options, so Options must be set before any Load or Update. Load decrypts and deserializes the
 * whole file. Update reads it fresh, lets the caller change it, and writes the whole file back, so
 * fields the callback leaves alone keep their saved values.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Eonevpn.Core.Security
{
    /// <summary>
    /// The user's saved settings: one JSON file in the application-data folder, encrypted with
    /// DPAPI for the current user and the brand's entropy.
    /// </summary>
    public class SecureSettings
    {
        public static BrandOptions Options { get; set; } = new BrandOptions();

        public string UserId { get; set; } = string.Empty;
        public bool IsRememberId { get; set; }
        public bool IsAutoLogin { get; set; }
        public string AutoLoginId { get; set; } = string.Empty;
        public bool IsAutoStart { get; set; }
        public string ConnectKey { get; set; } = string.Empty;
        public string DisconnectKey { get; set; } = string.Empty;
        public string MemberType { get; set; } = string.Empty;
        public string AccessToken { get; set; } = string.Empty;
        public string RefreshToken { get; set; } = string.Empty;

        public static string Folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Options.AppName);
        public static string FilePath => Path.Combine(Folder, "settings.dat");
        private static byte[] Entropy => Encoding.UTF8.GetBytes(Options.Entropy);

        /// <summary>
        /// A missing or unreadable file gives new default settings.
        /// </summary>
        public static SecureSettings Load()
        {
            try
            {
                // Any failure here falls to the catch below: a missing file, a file written for
                // another Windows user or with other entropy, or bad JSON.
                var json = ProtectedData.Unprotect(File.ReadAllBytes(FilePath), Entropy, DataProtectionScope.CurrentUser);
                // A file holding the JSON null deserializes to null, hence the fallback.
                return JsonConvert.DeserializeObject<SecureSettings>(Encoding.UTF8.GetString(json)) ?? new SecureSettings();
            }
            catch (Exception)
            {
                return new SecureSettings();
            }
        }

        public static void Update(Action<SecureSettings> change)
        {
            var settings = Load();
            change(settings);
            // CreateDirectory does nothing when the folder exists; it is needed before the first
            // save.
            Directory.CreateDirectory(Folder);
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(settings));
            File.WriteAllBytes(FilePath, ProtectedData.Protect(json, Entropy, DataProtectionScope.CurrentUser));
        }
    }
}
