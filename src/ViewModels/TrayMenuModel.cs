/*
 * Backs the tray menu by mirroring App.State.IsLogin into a login/logout label and running the
 * menu's four actions. Each action first hides the tray menu on the UI dispatcher, then shows the
 * main window, opens settings, logs in or out, or exits. Logging out clears stored tokens and
 * auto-login, disposes the shared state, drops any VPN connection and returns to the login page.
 * Exiting disconnects, hides the tray icon and shuts the app down, guarded so it runs once.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Eonevpn.Core.Navigation;
using Eonevpn.Core.Security;
using Eonevpn.Core.Services;
using Eonevpn.Core.Utils;
using Selrabex.App.Navigation;
using Selrabex.App.Views;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Selrabex.App.ViewModels
{
    public class TrayMenuModel : ObservableObject
    {
        /// <summary>
        /// Holds 0 while running and 1 once an exit has started. OnExit swaps it atomically, so
        /// overlapping exit commands perform only one shutdown.
        /// </summary>
        private int _isExiting = 0;

        public ICommand ShowMainWindowCommand { get; }
        public ICommand MoveSettingWindowCommand { get; }
        public ICommand MoveLoginOrLogoutCommand { get; }
        public ICommand OnExitCommand { get; }

        private string _loginStateText;
        public string LoginStateText
        {
            get => _loginStateText;
            set => SetProperty(ref _loginStateText, value);
        }

        private bool _isLogin;
        public bool IsLogin
        {
            get => _isLogin;
            set => SetProperty(ref _isLogin, value);
        }


        public TrayMenuModel()
        {
            ShowMainWindowCommand = new RelayCommand(_ => ShowMainWindow());
            MoveSettingWindowCommand = new RelayCommand(async _ => await MoveSettingWindow());
            MoveLoginOrLogoutCommand = new RelayCommand(async _ => await MoveLoginOrLogout());
            OnExitCommand = new RelayCommand(async _ => await OnExit());

            UpdateLoginText();

            // Only IsLogin changes refresh the label and flag; other state changes are ignored.
            App.State.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(AppState.IsLogin))
                    UpdateLoginText();
            };
        }

        private void UpdateLoginText()
        {
            IsLogin = App.State.IsLogin;
            LoginStateText = App.State.IsLogin ? "로그아웃" : "로그인";
        }

        private void ShowMainWindow()
        {
            Application.Current.Dispatcher.Invoke(() => ((App)Application.Current).TrayMenu.Hide());
            var window = Application.Current.MainWindow;
            if (window == null)
                return;

            // Show alone does not restore a minimized window, so the window state is reset first.
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;

            window.Show();
            window.Activate();

            // Toggling Topmost on and then off lifts the window above the others without leaving
            // it pinned on top.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }

        private async Task MoveSettingWindow()
        {
            Application.Current.Dispatcher.Invoke(() => ((App)Application.Current).TrayMenu.Hide());

            if (Application.Current.MainWindow is MainWindow mainWindow)
            {
                await mainWindow.NavigateToPage(new SettingView(), false);
            }
        }


        private async Task MoveLoginOrLogout()
        {
            Application.Current.Dispatcher.Invoke(() => ((App)Application.Current).TrayMenu.Hide());

            if (App.State.IsLogin)
            {
                try
                {
                    if (Application.Current.MainWindow is MainWindow mainWindow)
                    {
                        // Tokens and auto-login are cleared before the state is disposed and the
                        // VPN dropped. If a later step throws, no stored tokens or auto-login
                        // remain.
                        SecureSettings.Update(s =>
                        {
                            s.MemberType = string.Empty;
                            s.AccessToken = string.Empty;
                            s.RefreshToken = string.Empty;
                            s.IsAutoLogin = false;
                            s.AutoLoginId = string.Empty;
                        });

                        App.State.Dispose();
                        if (VpnConnection.Instance != null)
                            await VpnConnection.Instance.DisconnectAsync();

                        // Navigation is posted to the dispatcher because the disconnect await may
                        // resume off the UI thread. The navigation task itself is awaited too, so its
                        // errors reach the catch below.
                        await await Application.Current.Dispatcher.InvokeAsync(async () =>
                        {
                            await mainWindow.NavigateToPage(new LoginView());
                        });
                    }
                }
                catch (Exception error) { LogManager.Instance.Log("Logout Error " + error.Message); }
            }
            else
            {
                if (Application.Current.MainWindow is MainWindow mainWindow)
                {
                    // When logged out, the login page is loaded before the window is shown, so the
                    // window appears already on that page.
                    await mainWindow.NavigateToPage(new LoginView());
                    ShowMainWindow();
                }
            }
        }

        private async Task OnExit()
        {
            Application.Current.Dispatcher.Invoke(() => ((App)Application.Current).TrayMenu.Hide());

            // The tray menu is hidden before this check, so a repeated exit command still closes
            // the menu but then returns without a second disconnect or shutdown.
            if (Interlocked.Exchange(ref _isExiting, 1) == 1)
                return;
            if (VpnConnection.Instance != null)
                await VpnConnection.Instance.DisconnectAsync();

            ((App)Application.Current)._isExit = true;
            ((App)Application.Current).TrayIcon.Visible = false;
            // The exit flag and the hidden tray icon are set just before this call, so both are in
            // place when shutdown begins.
            Application.Current.Shutdown();
        }
    }
}
