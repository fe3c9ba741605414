/*
 * Loads the first page of services into the grid when the view loads and on each refresh click. A
 * failure shows the server error text, and a success hides it. Selecting a row opens that
 * service's detail page in the main window.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Eonevpn.Core.Services;
using Eonevpn.Core.Utils;
using Selrabex.App.Constants;

namespace Selrabex.App.Views
{
    /// <summary>
    /// The member's services, first page; choosing one opens its detail.
    /// </summary>
    public partial class ServiceView : UserControl
    {
        public ServiceView()
        {
            InitializeComponent();
            Loaded += async (_, __) => await LoadServices();
            RefreshButton.Click += async (_, __) => await LoadServices();
            ServiceGrid.SelectionChanged += ServiceGrid_SelectionChanged;
        }

        private async Task LoadServices()
        {
            try
            {
                // The page and size are fixed constants, so only that first page is ever shown
                // here.
                ServiceGrid.ItemsSource = await ApiClient.GetServicesAsync(AppConstants.ViewPaging.ServicePage, AppConstants.ViewPaging.ServicePageSize);
                ServiceErrorBlock.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"LoadServices Failed {ex.Message}");
                ServiceErrorBlock.Text = AppConstants.ErrorMessages.ServerError;
                ServiceErrorBlock.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// async void because it is an event handler. A selection cleared by a reload gives no item
        /// and is ignored.
        /// </summary>
        private async void ServiceGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ServiceGrid.SelectedItem is ServiceItemModel service && Application.Current.MainWindow is MainWindow main)
                await main.NavigateToPage(new ServiceDetailView(service.SubId));
        }
    }
}
