using System.Windows;

namespace Selrabex.App.Views.MessageBox
{
    /// <summary>
    /// The alert and confirm dialog: title is index 0 of the contents, body index 1.
    /// </summary>
    public partial class AlertBox : Window
    {
        public AlertBox(string[] contents, bool isConfirm)
        {
            InitializeComponent();
            Title = contents[0];
            BodyBlock.Text = contents[1];
            if (!isConfirm) CancelButton.Visibility = Visibility.Collapsed;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e) => DialogResult = true;
    }
}
