/*
 * Asks for the name of a new resource: the window shows the title and the resource type it is
 * given, and after a confirmed ShowDialog the caller reads the entered name.
 */
using System.Windows;

namespace Views
{
    public sealed partial class InputDialog : Dashboard.BaseWindow
    {
        public InputDialog()
        {
            InitializeComponent();
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetResourceType(string type)
        {
            ResourceTypeText.Text = type;
        }

        public string GetResourceName()
        {
            return NameBox.Text;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
