/*
 * Checks the typed id and password, asks the portal to log in, and on success saves the tokens and
 * chosen options and marks App.State signed in. Each outcome goes to the view as one Ui signal,
 * and the main window stays dimmed for the whole request.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Eonevpn.Core.Security;
using Eonevpn.Core.Services;
using Eonevpn.Core.UiActions;
using Eonevpn.Core.Utils;
using Selrabex.App.Views;

namespace Selrabex.App.ViewModels
{
    public enum LoginEvents { LoginSucced, IdEmpty, PasswordEmpty, Unauthorized, Exception }

    public class LoginViewModel : IDisposable
    {
        public event EventHandler<UiSignal<LoginEvents, object>> Ui;

        public async Task Login(string id, string passwd, bool isRememberId, bool isAutoLogin)
        {
            // id and passwd must not be null; an empty id is reported before an empty password.
            if (id.Length == 0) { Raise(LoginEvents.IdEmpty); return; }
            if (passwd.Length == 0) { Raise(LoginEvents.PasswordEmpty); return; }

            var main = Application.Current.MainWindow as MainWindow;
            main?.ShowDim(true, true);
            try
            {
                var result = await ApiClient.LoginAsync(id, passwd);
                SecureSettings.Update(s =>
                {
                    // The id is kept only when the matching box is ticked; otherwise an earlier
                    // saved id is cleared.
                    s.UserId = isRememberId ? id : string.Empty;
                    s.IsRememberId = isRememberId;
                    s.IsAutoLogin = isAutoLogin;
                    s.AutoLoginId = isAutoLogin ? id : string.Empty;
                    s.MemberType = result.MemberType;
                    s.AccessToken = result.AccessToken;
                    s.RefreshToken = result.RefreshToken;
                });
                // State changes only after the tokens are saved, so API calls made in response to
                // LoginSucced carry the new token.
                App.State.IsLogin = true;
                App.State.CurrentUserId = id;
                Raise(LoginEvents.LoginSucced);
            }
            catch (UnauthorizedException)
            {
                Raise(LoginEvents.Unauthorized);
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"Login Failed {ex.Message}");
                Raise(LoginEvents.Exception);
            }
            finally
            {
                main?.ShowDim(false);
            }
        }

        private void Raise(LoginEvents e) => Ui?.Invoke(this, new UiSignal<LoginEvents, object>(e));

        public void Dispose() => Ui = null;
    }
}
