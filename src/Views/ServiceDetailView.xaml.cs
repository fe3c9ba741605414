/*
 * Shows one service chosen by subId. The view model is built in the constructor; on Loaded it
 * subscribes to events and loads the service, then the frame size is set by whether that service
 * is in use. Unloaded unsubscribes, disposes and drops the view model.
 */
using Eonevpn.Core.Utils;
using Selrabex.App.Services;
using Selrabex.App.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Selrabex.App.Views
{
    public partial class ServiceDetailView : UserControl
    {
        ServiceDetailViewModel _vm;
        public ServiceDetailView(string subId)
        {
            // If construction throws, the error is only logged and the Loaded and Unloaded
            // handlers are never attached, so the view stays inert.
            try
            {
                InitializeComponent();
                _vm = new ServiceDetailViewModel(subId, new DialogService());
                this.DataContext = _vm;

                this.Loaded += ServiceDetailView_Loaded;
                this.Unloaded += ServiceDetailView_Unloaded;
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"Exception:::: {ex.Message}");
            }
        }

        private async void ServiceDetailView_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes again on each load; the matching UnSubscribeEvents call is in Unloaded.
            _vm.SubscribeEvents();
            await _vm.LoadService();
            // Unloaded may have run during the await and released the view model.
            if (_vm == null) return;
            LoadFrame();
        }

        private void ServiceDetailView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= ServiceDetailView_Unloaded;
            _vm?.UnSubscribeEvents();
            _vm?.Dispose();
            this.DataContext = null;
            _vm = null;
        }

        /// <summary>
        /// Needs a loaded Service on _vm; it runs only after LoadService has completed.
        /// </summary>
        private void LoadFrame()
        {
            // 서버 사용 중일 때
            if (_vm.Service.IsUsed)
            {
                ServiceFrame.Height = 458;
            }
            // 서버 미사용 중일 때
            else
            {
                ServiceFrame.Height = 500;
                FrameContents.Padding = new Thickness(122, 148, 122, 148);
            }
        }
    }
}
