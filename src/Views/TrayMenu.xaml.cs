using System;
using System.Windows;

namespace Selrabex.App.Views
{
    /// <summary>
    /// The tray icon's menu; it hides when it loses focus.
    /// </summary>
    public partial class TrayMenu : Window
    {
        public TrayMenu()
        {
            InitializeComponent();
        }

        private void TrayMenu_Deactivated(object sender, EventArgs e) => Hide();
    }
}
