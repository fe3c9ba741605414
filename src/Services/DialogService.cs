/*
 * Every dialog dims the main window first. Alerts and confirms are modal and undim when ShowDialog
 * returns, even if it throws. The progress boxes are modeless and undim on their Closed event, so
 * the caller must close them.
 */
using System.Windows;
using Selrabex.App.Services.Interface;
using Selrabex.App.Views;
using Selrabex.App.Views.MessageBox;

namespace Selrabex.App.Services
{
    /// <summary>
    /// Shows the dialogs over the main window, which stays dimmed while one is open.
    /// </summary>
    public class DialogService : IDialogService
    {
        public void ShowAlert(string[] contents) => Show(contents, false);

        public bool ShowConfirm(string[] contents) => Show(contents, true);

        /// <summary>
        /// Puts the id in front of the body text, e.g. id "S1" and body " is in use" give "S1 is in
        /// use"; contents needs at least two entries.
        /// </summary>
        public bool ShowConfirm(string id, string[] contents) => Show(new[] { contents[0], id + contents[1] }, true);

        public ConnectingBox ConnectingBox() => Open(new ConnectingBox());

        public DisConnectingBox DisConnectingBox() => Open(new DisConnectingBox());

        private static bool Show(string[] contents, bool isConfirm)
        {
            var main = Application.Current.MainWindow as MainWindow;
            main?.ShowDim(true);
            try
            {
                // ShowDialog gives false or null when the box closes without OK, so only OK counts
                // as yes.
                return new AlertBox(contents, isConfirm) { Owner = main }.ShowDialog() == true;
            }
            finally
            {
                main?.ShowDim(false);
            }
        }

        private static T Open<T>(T box) where T : Window
        {
            var main = Application.Current.MainWindow as MainWindow;
            main?.ShowDim(true);
            box.Owner = main;
            box.Closed += (_, __) => main?.ShowDim(false);
            box.Show();
            return box;
        }
    }
}
