/*
 * Builds a borderless, auto-sized wait window in code: a line of text over an endless progress
 * bar, centered on its owner. The two subclasses only pass the text, so DialogService can create
 * them without arguments.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selrabex.App.Views.MessageBox
{
    /// <summary>
    /// A small window shown while the VPN connects or disconnects; the caller closes it.
    /// </summary>
    public class ProgressBox : Window
    {
        protected ProgressBox(string text)
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            // CenterOwner needs Owner to be set before Show, which DialogService.Open does.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = new StackPanel
            {
                Margin = new Thickness(24),
                Children =
                {
                    new TextBlock { Text = text, Margin = new Thickness(0, 0, 0, 8) },
                    new ProgressBar { IsIndeterminate = true, Height = 6 }
                }
            };
        }
    }

    public class ConnectingBox : ProgressBox
    {
        public ConnectingBox() : base("VPN 접속중입니다...") { }
    }

    public class DisConnectingBox : ProgressBox
    {
        public DisConnectingBox() : base("VPN 접속을 해제하고 있습니다...") { }
    }
}
