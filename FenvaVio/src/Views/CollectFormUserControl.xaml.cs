/*
 * Once loaded, the page looks up a path through a string-table entry and passes it to
 * SearchInput.ShowWordExplanation.
 */
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Views
{
    /// <summary>
    /// CollectFormUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class SearchPage : AppPageBase
    {

        public SearchPage()
        {
            InitializeComponent();
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once, and each time the path is resolved again and
            // handed over again.
            string path = dxp(StringTable.ut(-712791283));
            SearchInput.ShowWordExplanation(path);
        }
    }
}
