/*
 * Shows the sign-in form, passes the typed ID, password and both checkbox states to
 * LoginViewModel, and turns the view model's Ui signals into page navigation or on-screen error
 * text. After loading, once the dispatcher is idle, it fills the form from SecureSettings. If
 * auto-login is on and an ID is stored, it marks App.State as signed in and moves to the service
 * entry page without sending any credentials. Typing in either box clears the error marks, and
 * Enter in either box raises the button's Click, so both paths reach the same login call.
 */
using Eonevpn.Core.Security;
using Eonevpn.Core.Services;
using Eonevpn.Core.UiActions;
using Eonevpn.Core.Utils;
using Selrabex.App.Navigation;
using Selrabex.App.ViewModels;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selrabex.App.Views
{
    /// <summary>
    /// LoginView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LoginView : UserControl
    {
        /// <summary>
        /// Created per view instance and disposed in Unloaded; its Ui event is the only way the
        /// result of a login attempt comes back to this view.
        /// </summary>
        private readonly LoginViewModel _loginViewModel;
        public LoginView()
        {
            InitializeComponent();
            _loginViewModel = new LoginViewModel();
            // Every handler attached here is detached in LoginView_Unloaded, so adding a
            // subscription here needs a matching removal there.
            _loginViewModel.Ui += UiHandler;

            // One handler serves both TextChanged and PasswordChanged, which is why its argument
            // is typed as the shared base RoutedEventArgs.
            UserIdBox.TextChanged += Input_TextChanged;
            PasswordBox.PasswordChanged += Input_TextChanged;
            LoginButton.Click += LoginButton_Click;
            // Enter in either box goes through the same Click route as a mouse press on
            // LoginButton.
            UserIdBox.KeyDown += LoginView_KeyDown;
            PasswordBox.KeyDown += LoginView_KeyDown;

            this.Loaded += LoginView_Loaded;
            this.Unloaded += LoginView_Unloaded;
        }

        private void LoginView_Loaded(object sender, RoutedEventArgs e)
        {
            // ApplicationIdle priority runs the load only after pending layout and render work.
            // Because the async lambda is wrapped in an Action, BeginInvoke does not wait for
            // LoadSettings to finish.
            Dispatcher.BeginInvoke(new Action(async () =>
            {
                await LoadSettings();
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void LoginView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Loaded and Unloaded are detached here as well, so an instance that is unloaded and
            // loaded again does not reload its settings and has a disposed view model.
            _loginViewModel.Ui -= UiHandler;
            UserIdBox.TextChanged -= Input_TextChanged;
            PasswordBox.PasswordChanged -= Input_TextChanged;
            LoginButton.Click -= LoginButton_Click;
            UserIdBox.KeyDown -= LoginView_KeyDown;
            PasswordBox.KeyDown -= LoginView_KeyDown;

            this.Loaded -= LoginView_Loaded;
            this.Unloaded -= LoginView_Unloaded;

            _loginViewModel?.Dispose();
            this.DataContext = null;
        }

        /// <summary>
        /// 화면 로드 시 값 바인딩
        /// </summary>
        /// <returns></returns>
        private async Task LoadSettings()
        {
            // The ID and the remember flag go into the form before the auto-login attempt, so the
            // form is already filled if that attempt fails or is skipped.
            var options = SecureSettings.Load();

            UserIdBox.Text = options.UserId;
            RememberIdCheck.IsChecked = options.IsRememberId;
            ApplicationVersion.Content = "ver. " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            try
            {
                // Both the flag and a non-blank stored ID are required; a saved flag with an empty
                // ID leaves the user on the form.
                if (options.IsAutoLogin && !string.IsNullOrWhiteSpace(options.AutoLoginId))
                {
                    // If the main window is not a MainWindow, nothing is set and the form stays as
                    // loaded.
                    if (Application.Current.MainWindow is MainWindow main)
                    {
                        AutoLoginCheck.IsChecked = options.IsAutoLogin;
                        App.State.IsLogin = true;
                        App.State.CurrentUserId = options.AutoLoginId;
                        await main.NavigateToPage(PageFactory.CreateServiceEntry());
                    }
                }
                // Runs both when auto-login is skipped and after navigation has completed.
                this.Focus();
            }
            catch (Exception ex)
            {
                // Failures are logged, and App.State goes back to signed out, as the user stays on
                // the login form.
                LogManager.Instance.Log($"AutoLogin Failed {ex.Message}");
                App.State.Dispose();
            }
        }

        /// <summary>
        /// 로그인 이벤트 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="s"></param>
        private void UiHandler(object sender, UiSignal<LoginEvents, object> s)
        {
            // Handling runs on this view's dispatcher thread, so the signal may be raised from any
            // thread. Invoke returns at the lambda's first await, not when navigation has
            // finished.
            Dispatcher.Invoke(async () =>
            {
                switch (s.Event)
                {
                    case LoginEvents.LoginSucced:
                        if (Application.Current.MainWindow is MainWindow mainWindow)
                        {
                            await mainWindow.NavigateToPage(PageFactory.CreateServiceEntry());
                        }
                        break;
                    // Both empty-field signals share one branch that checks both boxes again. The
                    // ID check runs second, so when both boxes are empty, both borders are tagged
                    // Error and focus ends on the ID box.
                    case LoginEvents.IdEmpty:
                    case LoginEvents.PasswordEmpty:
                        if (PasswordBox.Password.Length == 0)
                        {
                            PasswordBorder.Tag = "Error";
                            PasswordBox.Focus();
                        }
                        if (UserIdBox.Text.Length == 0)
                        {
                            UserIdBorder.Tag = "Error";
                            UserIdBox.Focus();
                        }

                        // Empty fields show the same text as a rejected login.
                        ErrorMessageBlock.Text = "아이디 혹은 비밀번호가 일치하지 않습니다.";
                        ErrorPanel.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case LoginEvents.Unauthorized:
                        // If the box held text, clearing it fires PasswordChanged and
                        // Input_TextChanged. For that reason the message is set after this line;
                        // in the reverse order the handler would wipe the message just shown.
                        PasswordBox.Password = string.Empty;
                        PasswordBox.Focus();
                        ErrorMessageBlock.Text = "아이디 혹은 비밀번호가 일치하지 않습니다.";
                        ErrorPanel.Visibility = System.Windows.Visibility.Visible;
                        break;
                    // A communication failure leaves both fields and their borders as they are.
                    case LoginEvents.Exception:
                        ErrorMessageBlock.Text = "서버와의 통신이 원활하지 않습니다.";
                        ErrorPanel.Visibility = System.Windows.Visibility.Visible;
                        break;

                }
            });
        }

        /// <summary>
        /// 입력 값 변경 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Input_TextChanged(object sender, RoutedEventArgs e)
        {
            // A Tag of "Error" marks a border for error styling. ClearValue removes the local
            // value so the default or styled Tag applies again.
            if (object.Equals(UserIdBorder.Tag, "Error")) UserIdBorder.ClearValue(Border.TagProperty);
            if (object.Equals(PasswordBorder.Tag, "Error")) PasswordBorder.ClearValue(Border.TagProperty);
            // The panel is hidden only while a message is showing, so ordinary typing does no
            // extra work.
            if (!string.IsNullOrWhiteSpace(ErrorMessageBlock.Text))
            {
                ErrorMessageBlock.Text = string.Empty;
                ErrorPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 로그인 버튼 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            // Trim never returns null, so the ID's ?? fallback never applies; a null Text would
            // throw before reaching it. The password is taken as typed, spaces included.
            string id = UserIdBox.Text.Trim() ?? string.Empty;
            string passwd = PasswordBox.Password ?? string.Empty;
            // An indeterminate (null) checkbox state counts as unchecked.
            bool isRememberId = RememberIdCheck.IsChecked ?? false;
            bool isAutoLogin = AutoLoginCheck.IsChecked ?? false;
            // Success or failure is reported through the Ui event, not through this task.
            await _loginViewModel?.Login(id, passwd, isRememberId, isAutoLogin);
        }

        /// <summary>
        /// 엔터 키 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key.Return is the Enter key. Marking the event Handled stops the KeyDown from
            // routing any further.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Raising ClickEvent on the button runs LoginButton_Click and any other Click
                // handlers, just as a mouse click would.
                LoginButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                e.Handled = true;
            }
        }

        /// <summary>
        /// 계정 생성 링크 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignupLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Not attached in the constructor, so it is wired from the XAML. The path is appended
            // to the configured HomeURL and opened through the shell.
            Process.Start($"{SecureSettings.Options.HomeURL}/signup");
        }

        /// <summary>
        /// 아이디/비밀번호 찾기 링크 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindAccountLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start($"{SecureSettings.Options.HomeURL}/find-user");
        }
    }
}
