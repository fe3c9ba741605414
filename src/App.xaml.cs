/*
 * Starts the app by filling the core library's BrandOptions from this brand's constants, then
 * building the tray icon with its menu window and the main window. Clicking the icon shows the
 * menu with its bottom-right corner at the cursor. Closing the main window hides it unless _isExit
 * is set, so the app keeps running in the tray.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Eonevpn.Core.Navigation;
using Eonevpn.Core.Security;
using Selrabex.App.ViewModels;
using Selrabex.App.Views;
using static Selrabex.App.Constants.AppConstants;

namespace Selrabex.App
{
    public partial class App : System.Windows.Application
    {
        public static AppState State { get; } = new AppState();

        public TrayMenu TrayMenu { get; private set; }
        public NotifyIcon TrayIcon { get; private set; }

        /// <summary>
        /// Set by the tray's exit; until then, closing the main window only hides it to the tray.
        /// </summary>
        public bool _isExit;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // This must come before any window or view model is made, since the settings, log and
            // API paths are all built from these options.
            SecureSettings.Options = new BrandOptions
            {
                AppName = BrandInfo.AppName,
                Entropy = BrandInfo.Entropy,
                HomeURL = BrandInfo.HomeURL,
                // SELRABEX_API_URL points the app at another portal, such as the stand-in in stubs/.
                ApiURL = Environment.GetEnvironmentVariable("SELRABEX_API_URL") ?? BrandInfo.AdmURL,
                PipeName = BrandInfo.PipeName,
                ConnectCommand = BrandInfo.ConnectCommand,
                DisConnectCommand = BrandInfo.DisConnectCommand,
            };

            TrayMenu = new TrayMenu { DataContext = new TrayMenuModel() };
            TrayIcon = new NotifyIcon { Icon = SystemIcons.Application, Text = BrandInfo.BrandName, Visible = true };
            TrayIcon.MouseClick += (_, __) =>
            {
                // The menu is shown before it is placed because its position subtracts its
                // ActualWidth and ActualHeight, which are known only once it has been shown.
                var cursor = Control.MousePosition;
                TrayMenu.Show();
                TrayMenu.Activate();
                TrayMenu.Left = cursor.X - TrayMenu.ActualWidth;
                TrayMenu.Top = cursor.Y - TrayMenu.ActualHeight;
            };

            MainWindow = new MainWindow();
            MainWindow.Closing += (_, args) =>
            {
                if (_isExit) return;
                args.Cancel = true;
                MainWindow.Hide();
            };
            MainWindow.Show();
        }
    }
}
