using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eonevpn.Core.Security;
using Eonevpn.Core.Utils;
using Selrabex.App.Constants;
using Selrabex.App.Services.Interface;
using Selrabex.App.Views;

namespace Selrabex.App.ViewModels
{
    /// <summary>
    /// The main window's drawer menu and its Alt hotkeys.
    /// </summary>
    public class MainViewModel : IDisposable
    {
        private readonly IDialogService _dialogService;

        public ICommand NoticeCommand { get; }
        public ICommand SettingCommand { get; }
        public ICommand LogoutCommand { get; }

        public MainViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            NoticeCommand = new RelayCommand(async _ => await Navigate(new NoticeView()));
            SettingCommand = new RelayCommand(async _ => await Navigate(new SettingView()));
            LogoutCommand = new RelayCommand(_ => Logout());
        }

        private static async Task Navigate(UserControl page)
        {
            if (Application.Current.MainWindow is MainWindow main)
                await main.NavigateToPage(page);
        }

        private void Logout()
        {
            if (!_dialogService.ShowConfirm(AppConstants.PopupMessages.LogoutConfirm)) return;
            // The tray menu's log-out does the work, so both menus sign out the same way.
            var tray = (TrayMenuModel)((App)Application.Current).TrayMenu.DataContext;
            tray.MoveLoginOrLogoutCommand.Execute(null);
        }

        /// <summary>
        /// Alt + the saved connect or disconnect key acts on the service of the shown detail page.
        /// </summary>
        public bool TryHandleHotKey(Key key)
        {
            if (!(App.State.CurrentPage is ServiceDetailView { DataContext: ServiceDetailViewModel vm })) return false;

            var settings = SecureSettings.Load();
            if (key.ToString() == settings.ConnectKey) vm.ConnectCommand.Execute(null);
            else if (key.ToString() == settings.DisconnectKey) vm.DisconnectCommand.Execute(null);
            else return false;
            return true;
        }

        public void Dispose()
        {
            // Holds no subscription; the window calls this with its other clean-up.
        }
    }
}
