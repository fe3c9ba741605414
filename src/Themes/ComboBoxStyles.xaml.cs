/*
 * Code-behind for a combo box style dictionary. Its item handler marks bring-into-view requests
 * handled, so enclosing scroll viewers don't jump to the item.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selrabex.App.Themes
{
    public partial class ComboBoxStyles : ResourceDictionary
    {
        public ComboBoxStyles()
        {
            InitializeComponent();
        }

        private void ComboBoxItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }
    }
}
