/*
 * Hosts the app shell: it starts with LoginView in ContentArea, swaps pages through NavigateToPage
 * with a slide transition, and keeps a counted dim overlay. Alt-key hotkeys are caught
 * application-wide through InputManager's PreProcessInput hook and handed to MainViewModel. The
 * hook is added in OnSourceInitialized and removed in Unloaded. The view model is created only in
 * Loaded, so hotkeys are ignored before then.
 */
using Selrabex.App.ViewModels;
using Selrabex.App.Views;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eonevpn.Core.Animations;
using MaterialDesignThemes.Wpf;

namespace Selrabex.App.Views
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Null until Loaded and again after Unloaded; OnPreProcessInput reaches it through
        /// DataContext.
        /// </summary>
        private MainViewModel _viewModel;

        /// <summary>
        /// 딤 레이어 표시 요청 횟수
        /// </summary>
        private int _dimCount;

        public MainWindow()
        {
            InitializeComponent();
            // The first page is set directly, with no transition and without updating
            // App.State.CurrentPage.
            ContentArea.Content = new LoginView();
            this.Loaded += MainWindow_Loaded;
            this.Unloaded += MainWindow_Unloaded;
            this.PreviewKeyDown += MainWindow_PreviewKeyDown;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = new MainViewModel(new Services.DialogService());
            this.DataContext = _viewModel;
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // InputManager.Current is process-wide and keeps a reference to this handler until it
            // is removed.
            InputManager.Current.PreProcessInput -= OnPreProcessInput;

            // ContentArea에 있는 ViewModel 해제
            if (ContentArea.Content is FrameworkElement fe)
            {
                // Only the current page's DataContext is disposed, and only when it implements
                // IDisposable.
                if (fe.DataContext is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }

            ContentArea.Content = null;

            // 메인 ViewModel 해제
            _viewModel?.Dispose();
            _viewModel = null;

            // 이벤트 구독 해제
            this.Loaded -= MainWindow_Loaded;
            this.Unloaded -= MainWindow_Unloaded;

            // 윈도우 DataContext 해제
            this.DataContext = null;
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            InputManager.Current.PreProcessInput += OnPreProcessInput;
        }
        private void OnPreProcessInput(object? sender, PreProcessInputEventArgs e)
        {
            // Only key-down preview staging items pass these two checks; mouse input and key-up
            // events return early.
            if (e.StagingItem.Input is not KeyEventArgs keyArgs) return;
            if (!ReferenceEquals(keyArgs.RoutedEvent, Keyboard.PreviewKeyDownEvent)) return;

            // Alt 키가 눌려진 상태에서만 처리
            if ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt) return;

            // 이 창이 활성일 때만 글로벌 처리
            if (!IsActive) return;

            // 메인 VM 찾기
            if (this.DataContext is not MainViewModel vm) return;

            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey. For
            // example, Alt+S arrives as Key.System with SystemKey S.
            var keyToHandle = (keyArgs.Key == Key.System) ? keyArgs.SystemKey : keyArgs.Key;

            // VM에 처리 위임
            if (vm.TryHandleHotKey(keyToHandle))
            {
                // Handled stops the key combination from reaching the focused element.
                keyArgs.Handled = true;
            }
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// Alt 키 단독 입력 차단 이벤트
        /// </summary>
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                e.Handled = true; // Alt 키 입력으로 인한 포커스 이동 방지
            }
        }

        public async Task NavigateToPage(UserControl page, bool isBackward = false)
        {
            // Closing the drawer and waiting 150 ms lets it finish closing before the slide
            // starts.
            DrawerHost.CloseDrawerCommand.Execute(null, DrawerHost);
            await Task.Delay(150);

            // Set before the transition starts, so during the animation App.State already names
            // the new page.
            App.State.CurrentPage = page;
            await PageTransitionHelper.SlideTransitionAsync(ContentArea, page, isBackward);
        }
        public void ShowDim(bool show, bool isLogin = false)
        {
            // Nested requests are counted: show, show, hide leaves a count of 1 and the dim stays
            // visible. The floor of 0 keeps extra hide calls from driving the count negative.
            if (show) _dimCount++;
            else _dimCount = Math.Max(0, _dimCount - 1);

            DimLayer.Visibility = _dimCount > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Only the latest call's isLogin is used; a hide call with the default false collapses
            // the loading indicator even while the count stays above zero.
            LoginLoading.Visibility = (isLogin && _dimCount > 0) ? Visibility.Visible : Visibility.Collapsed;
        }
        private void FocusOut(object sender, MouseButtonEventArgs e)
        {
            // Clears logical focus in this window's focus scope and keyboard focus as well. The
            // handler is wired from the XAML.
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), null);
            Keyboard.ClearFocus();
        }
    }
}
