/*
 * Shows the notice list from NoticeViewModel. The first page loads on Loaded, and more pages load
 * when the scroll viewer reaches the bottom. Clicking a notice opens its page under HomeURL in the
 * shell, and the back button slides back to the service entry page. Unloaded detaches both
 * lifetime handlers and disposes the view model, so an instance is not set up to be shown again.
 */
using Eonevpn.Core.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using Selrabex.App.ViewModels;
using Selrabex.App.Services;
using System.Windows.Input;
using Eonevpn.Core.Security;
using Selrabex.App.Constants;
using Selrabex.App.Navigation;
using Eonevpn.Core.Services;
using System.Diagnostics;

namespace Selrabex.App.Views
{
    public partial class NoticeView : UserControl
    {
        private readonly NoticeViewModel _noticeViewModel;
        public NoticeView()
        {
            InitializeComponent();

            _noticeViewModel = new NoticeViewModel();
            // Set in the constructor so the XAML bindings resolve before Loaded starts the first
            // request.
            this.DataContext = _noticeViewModel;

            this.Loaded += NoticeView_Loaded;
            this.Unloaded += NoticeView_Unloaded;
        }

        private async void NoticeView_Loaded(object sender, RoutedEventArgs e)
        {
            // The first load asks for the first notice page. Later pages come from LoadNoticesMore
            // when the list is scrolled to the bottom.
            await _noticeViewModel.LoadNotices(AppConstants.ViewPaging.NoticePage, AppConstants.ViewPaging.NoticePageSize);
        }

        private void NoticeView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= NoticeView_Loaded;
            this.Unloaded -= NoticeView_Unloaded;
            
            _noticeViewModel?.Dispose();
            this.DataContext = null;
        }

        /// <summary>
        /// 공지 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNoticeClick(object sender, MouseButtonEventArgs e)
        {
            // The link opens only when the main window is a MainWindow, but the click is marked
            // Handled either way.
            if (Application.Current.MainWindow is MainWindow)
            {
                if (sender is FrameworkElement fe && fe.DataContext is NoticeItemModel notice)
                {
                    // The URL ends in the notice's No, for example No 15 gives HomeURL +
                    // "/support/notice/15".
                    Process.Start($"{SecureSettings.Options.HomeURL}/support/notice/{notice.No}");
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// 상단 뒤로가기 버튼 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BackButton_Click(object sender, RoutedEventArgs e)
        {
            if (Application.Current.MainWindow is MainWindow mainWindow)
            {
                // true makes the slide run in the backward direction.
                await mainWindow.NavigateToPage(PageFactory.CreateServiceEntry(), true);
            }
        }
        /// <summary>
        /// 무한 스크롤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ScrollService_Change(object sender, ScrollChangedEventArgs e)
        {
            // Skips scroll events caused by resizing, such as items appended by a previous load,
            // so only a change in scroll position can request more.
            if (e.ExtentHeightChange != 0 || e.ViewportHeightChange != 0) return;
            var scv = sender as ScrollViewer;
            if (scv == null) return;
            // ScrollableHeight is 0 when all content fits; returning here also avoids dividing by
            // zero.
            if (scv.ScrollableHeight == 0) return;

            // The ratio runs from 0 at the top to 1 at the bottom. For example, a VerticalOffset
            // of 600 with a ScrollableHeight of 600 gives 1.0 and triggers a load.
            double scrollAmount = scv.VerticalOffset / scv.ScrollableHeight;
            // IsMoreLoading keeps repeated bottom-of-list events from starting overlapping page
            // loads.
            if (scrollAmount >= 1.0 && !_noticeViewModel.IsMoreLoading)
            {
                await _noticeViewModel.LoadNoticesMore();
            }
        }
    }
}
