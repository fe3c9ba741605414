/*
 * Backs one service's detail page. It starts with only the sub id, and LoadService replaces that
 * with the portal's copy. StateText follows VpnConnection.StateChanged for this sub id from
 * SubscribeEvents until UnSubscribeEvents or Dispose. Connect and Disconnect act through the
 * shared VpnConnection.Instance, and each shows a progress box that it closes when the pipe call
 * returns.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Eonevpn.Core.Services;
using Eonevpn.Core.Utils;
using Selrabex.App.Services.Interface;
using static Selrabex.App.Constants.AppConstants;

namespace Selrabex.App.ViewModels
{
    /// <summary>
    /// One service, its VPN state, and connecting or disconnecting it.
    /// </summary>
    public class ServiceDetailViewModel : ObservableObject, IDisposable
    {
        private readonly string _subId;
        private readonly IDialogService _dialogService;

        public ICommand ConnectCommand { get; }
        public ICommand DisconnectCommand { get; }

        private ServiceItemModel _service;
        public ServiceItemModel Service
        {
            get => _service;
            set => SetProperty(ref _service, value);
        }

        private string _stateText;
        public string StateText
        {
            get => _stateText;
            set => SetProperty(ref _stateText, value);
        }

        public ServiceDetailViewModel(string subId, IDialogService dialogService)
        {
            _subId = subId;
            _dialogService = dialogService;
            Service = new ServiceItemModel { SubId = subId };
            // The first text comes from the live connection, since StateChanged only reports later
            // changes.
            StateText = VpnConnection.Instance?.SubId == subId ? DisplayTexts.Connected : DisplayTexts.DisConnected;
            ConnectCommand = new RelayCommand(async _ => await Connect());
            DisconnectCommand = new RelayCommand(async _ => await Disconnect());
        }

        public async Task LoadService()
        {
            try
            {
                Service = await ApiClient.GetServiceAsync(_subId);
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"LoadService Failed {ex.Message}");
            }
        }

        public void SubscribeEvents() => VpnConnection.StateChanged += OnStateChanged;

        public void UnSubscribeEvents() => VpnConnection.StateChanged -= OnStateChanged;

        private void OnStateChanged(string subId, VpnState state)
        {
            // StateChanged is static and fires for every service, so other sub ids are ignored.
            if (subId != _subId) return;
            StateText = state == VpnState.Connecting ? DisplayTexts.Connecting
                : state == VpnState.Connected ? DisplayTexts.Connected
                : DisplayTexts.DisConnected;
        }

        private async Task Connect()
        {
            var current = VpnConnection.Instance;
            // Already connected to this service: there is nothing to do, and no box is shown.
            if (current?.SubId == _subId) return;
            // Another service is up: it is dropped only when the user agrees.
            if (current != null && !_dialogService.ShowConfirm(current.SubId, PopupMessages.DulicateConnect)) return;

            var box = _dialogService.ConnectingBox();
            // The old connection is dropped before the new one is requested, inside the same
            // progress box.
            if (current != null) await current.DisconnectAsync();
            var connected = await VpnConnection.ConnectAsync(_subId);
            box.Close();
            if (!connected) _dialogService.ShowAlert(PopupMessages.ConnectFailed);
        }

        private async Task Disconnect()
        {
            var current = VpnConnection.Instance;
            // Only this service's own connection is dropped; with none up, or another one up, the
            // command does nothing.
            if (current?.SubId != _subId) return;
            var box = _dialogService.DisConnectingBox();
            await current.DisconnectAsync();
            box.Close();
        }

        public void Dispose() => UnSubscribeEvents();
    }
}
