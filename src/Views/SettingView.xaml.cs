/*
 * Binds the settings screen to SettingViewModel and shows the executing assembly's version.
 * Unloaded disposes the view model and clears DataContext.
 */
using Eonevpn.Core.Security;
using Eonevpn.Core.Utils;
using Selrabex.App.ViewModels;
using Selrabex.App.Services;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Selrabex.App.Views
{
    public partial class SettingView : UserControl
    {
        private readonly SettingViewModel _vm;
        public SettingView()
        {
            InitializeComponent();
            _vm = new SettingViewModel(new DialogService());
            this.DataContext = _vm;

            ApplicationVersion.Text = "ver. " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.Unloaded += SettingView_Unloaded;
        }
        private void SettingView_Unloaded(object sender, RoutedEventArgs e)
        {
            // The handler runs only once, because the view model it disposes cannot be used again.
            this.Unloaded -= SettingView_Unloaded;

            _vm?.Dispose();
            this.DataContext = null;
        }
    }
}
