/*
 * Reads a word from the navigation parameter and takes the first WordDescribe whose Word matches
 * it exactly. It then passes that row's DictInfo to ResultPanel. If nothing matches, the panel is
 * left untouched.
 */
namespace Dashboard
{
    using System.Windows;
    using FenvaVio.Plug.Model.Res;

    /// <summary>
    /// WordLookupPage2.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WordLookupPage2 : PageBase
    {
        public WordLookupPage2()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            string answer = ReadNavigationParam(Localizer.ut(-712791283));
            var word = AppHost.hhv().hiu().Query<WordDescribe>().Where(n => n.Word == answer).FirstOrDefault();
            if (word != null)
            {
                ResultPanel.ShowWord(word.DictInfo);
            }
        }
    }
}
