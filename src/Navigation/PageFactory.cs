/*
 * Chooses the first service page from freshly loaded settings. Member type "sub" gets
 * ServiceDetailView for the current user; any other value, empty included, gets ServiceView.
 */
using Eonevpn.Core.Security;
using Selrabex.App.Constants;
using Selrabex.App.Views;
using System.Windows.Controls;


namespace Selrabex.App.Navigation
{
    public static class PageFactory
    {
        public static UserControl CreateServiceEntry()
        {
            var s = SecureSettings.Load();
            return s.MemberType == "sub" ?
                new ServiceDetailView(App.State.CurrentUserId)
                : new ServiceView();
        }
    }
}
