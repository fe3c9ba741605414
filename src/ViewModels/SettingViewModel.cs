/*
 * Backs the settings page by copying auto-login, auto-start and the two hotkeys from
 * SecureSettings into bindable properties and writing them back on save. Save first rejects a
 * matching pair of hotkeys, then updates the auto-start registration, then persists through
 * SecureSettings.Update and confirms with an alert. Refresh reloads from storage and drops unsaved
 * edits. Back navigates to the service entry page chosen by PageFactory.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using Eonevpn.Core.Security;
using Eonevpn.Core.Utils;
using Selrabex.App.Constants;
using Selrabex.App.Navigation;
using Selrabex.App.Services;
using Selrabex.App.Services.Interface;
using Selrabex.App.Views;
using Newtonsoft.Json;

namespace Selrabex.App.ViewModels
{
    public class SettingViewModel : ObservableObject, IDisposable
    {
        private bool _disposed = false;
        private readonly IDialogService _dialogService;

        public System.Windows.Input.ICommand SaveCommand { get; }
        public System.Windows.Input.ICommand BackCommand { get; }
        public System.Windows.Input.ICommand RefreshCommand { get; }

        public SettingViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            LoadSettings();

            SaveCommand = new RelayCommand(_ => SaveSettings());
            BackCommand = new RelayCommand(async _ => await Back());
            RefreshCommand = new RelayCommand(_ => LoadSettings());
        }

        private bool _isAutoLogin;
        public bool IsAutoLogin
        {
            get => _isAutoLogin;
            set => SetProperty(ref _isAutoLogin, value);
        }

        private bool _isAutoStart;
        public bool IsAutoStart
        {
            get => _isAutoStart;
            set => SetProperty(ref _isAutoStart, value);
        }

        private string _connectKey;
        public string ConnectKey
        {
            get => _connectKey;
            set => SetProperty(ref _connectKey, value);
        }

        private string _disconnectKey;
        public string DisconnectKey
        {
            get => _disconnectKey;
            set => SetProperty(ref _disconnectKey, value);
        }

        private void LoadSettings()
        {
            var settings = SecureSettings.Load();
            IsAutoLogin = settings.IsAutoLogin;
            IsAutoStart = settings.IsAutoStart;
            // An empty stored key is shown as the same placeholder as AppConstants.SettingValue.
            // An unset hotkey and an explicitly unused one therefore look identical, and both save
            // back as that placeholder text.
            ConnectKey = string.IsNullOrEmpty(settings.ConnectKey) ? "사용안함" : settings.ConnectKey;
            DisconnectKey = string.IsNullOrEmpty(settings.DisconnectKey) ? "사용안함" : settings.DisconnectKey;
        }

        private void SaveSettings()
        {
            // Two equal keys are allowed only when both are the unused placeholder. For example,
            // F9 and F9 raises the alert and returns before auto-start or storage change, while
            // two placeholders pass.
            if (ConnectKey == DisconnectKey && ConnectKey != AppConstants.SettingValue.defaultConnectSelected)
            {
                _dialogService.ShowAlert(AppConstants.PopupMessages.DuplicateKey);
                return;
            }

            if (IsAutoStart) AutoStartManager.RegisterAutoStart("Selrabex");
            else AutoStartManager.UnregisterAutoStart("Selrabex");

            SecureSettings.Update(s =>
            {
                s.IsAutoLogin = IsAutoLogin;
                // The saved auto-login id is the current user only while auto-login is on; turning
                // auto-login off clears the id.
                s.AutoLoginId = IsAutoLogin ? App.State.CurrentUserId : string.Empty;
                s.IsAutoStart = IsAutoStart;
                s.ConnectKey = ConnectKey;
                s.DisconnectKey = DisconnectKey;
            });

            _dialogService.ShowAlert(AppConstants.PopupMessages.SettingSaved);
        }

        private async Task Back()
        {
            if (Application.Current.MainWindow is MainWindow main)
            {
                await main.NavigateToPage(PageFactory.CreateServiceEntry(), true);
            }
        }

        /// <summary>
        /// Repeat calls do nothing. The dialog service is disposed only if it implements
        /// IDisposable.
        /// </summary>
        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            (_dialogService as IDisposable)?.Dispose();
        }
    }
}
