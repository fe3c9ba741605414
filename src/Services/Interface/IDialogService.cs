/*
 * Declares alert, confirm, connecting and disconnecting dialogs. Both ShowConfirm overloads answer
 * with a bool.
 */
using Selrabex.App.Views.MessageBox;

namespace Selrabex.App.Services.Interface
{
    public interface IDialogService
    {
        void ShowAlert(string[] contents);
        bool ShowConfirm(string[] contents);
        bool ShowConfirm(string id, string[] contents);
        ConnectingBox ConnectingBox();
        DisConnectingBox DisConnectingBox();
    }
}
