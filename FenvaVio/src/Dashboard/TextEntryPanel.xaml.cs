/*
 * When the page loads, it reads one navigation parameter as a word and has the CommentPanel load
 * that word's comments; the parameter is read only at Loaded.
 */
namespace Dashboard
{
    using System.Windows;
    using System.Windows.Controls;

    public sealed partial class TextEntryPanel : PageBase
    {
        public TextEntryPanel()
        {
            this.InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            string word = this.ReadNavigationParam("î‚¤?ª îº¨î½·îŸîž•îœ“îºŽîžŒîŸž​îºï¿¡î˜–î“î˜“î˜î˜“î˜î˜‰î˜”î„î‚¥");
            this.TextReceiver.LoadWordComments(word);
        }
    }
}
