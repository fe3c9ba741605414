/*
 * Fills Notices from the portal. LoadNotices sets the page size, empties the list and loads the
 * given page; LoadNoticesMore appends the next page while the last page came back full. A failed
 * load is logged and leaves the page number and list as they were.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Eonevpn.Core.Services;
using Eonevpn.Core.Utils;

namespace Selrabex.App.ViewModels
{
    /// <summary>
    /// Notices page by page; a short page means there are no more.
    /// </summary>
    public class NoticeViewModel : ObservableObject, IDisposable
    {
        private int _page;
        private int _pageSize;
        private bool _hasMore;

        public ObservableCollection<NoticeItemModel> Notices { get; } = new ObservableCollection<NoticeItemModel>();

        private bool _isMoreLoading;
        public bool IsMoreLoading
        {
            get => _isMoreLoading;
            set => SetProperty(ref _isMoreLoading, value);
        }

        public Task LoadNotices(int page, int pageSize)
        {
            _pageSize = pageSize;
            Notices.Clear();
            return Load(page);
        }

        public Task LoadNoticesMore() => _hasMore ? Load(_page + 1) : Task.CompletedTask;

        private async Task Load(int page)
        {
            IsMoreLoading = true;
            try
            {
                var notices = await ApiClient.GetNoticesAsync(page, _pageSize);
                _page = page;
                // A full page may still be the last one; the next call then gets an empty page and
                // sets _hasMore false. For example, 20 notices with size 10 take three requests.
                _hasMore = notices.Count == _pageSize;
                foreach (var notice in notices) Notices.Add(notice);
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"LoadNotices Failed {ex.Message}");
            }
            finally
            {
                IsMoreLoading = false;
            }
        }

        public void Dispose() => Notices.Clear();
    }
}
