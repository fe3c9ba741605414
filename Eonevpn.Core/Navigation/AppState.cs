using System;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Eonevpn.Core.Navigation
{
    /// <summary>
    /// Who is signed in and which page is shown. Dispose returns it to signed-out; it is used
    /// again after.
    /// </summary>
    public class AppState : ObservableObject, IDisposable
    {
        private bool _isLogin;
        public bool IsLogin
        {
            get => _isLogin;
            set => SetProperty(ref _isLogin, value);
        }

        private string _currentUserId;
        public string CurrentUserId
        {
            get => _currentUserId;
            set => SetProperty(ref _currentUserId, value);
        }

        private UserControl _currentPage;
        public UserControl CurrentPage
        {
            get => _currentPage;
            set => SetProperty(ref _currentPage, value);
        }

        public void Dispose()
        {
            IsLogin = false;
            CurrentUserId = null;
        }
    }
}
