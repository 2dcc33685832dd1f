/*
 * Fills a word page when it loads. The navigation parameter names the word, its description is
 * looked up in the resource context, and the three child panels show the entry, the example
 * sentences and the pictures. Review progress from the user's word record in the spirit context is
 * shown only when that record exists.
 */
using Chloe;

namespace Dashboard
{
    public sealed partial class WordLookupView : PageBase, System.Windows.Markup.IComponentConnector
    {
        private string currentWord = string.Empty;

        public WordLookupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载词条
        /// </summary>
        /// <param name="wordData"></param>
        public void ShowDictInfo(FenvaVio.Plug.Model.Other.DictInfo wordData)
        {
            LibraryPanel.ShowWord(wordData);
            DictInfoPanel.ShowSentences(wordData);
            // Pictures come from Dict1 of the entry alone.
            DictionaryPanel.LoadImage(wordData.Dict1);
        }

        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            currentWord = ReadNavigationParam("word"); //获取传递过来的参数

            IQuery<FenvaVio.Plug.Model.Res.WordDescribe> query = AppHost.Instance().ResContext().Query<FenvaVio.Plug.Model.Res.WordDescribe>();

            FenvaVio.Plug.Model.Res.WordDescribe wordInfo = query.Where(p => p.Word == currentWord).FirstOrDefault();
            if (wordInfo == null)
            {
                // A word with no description leaves every panel empty and skips the user-record
                // lookup.
                return;
            }

            IQuery<FenvaVio.Plug.Model.Spirit4.UserWord> userWordQuery = AppHost.Instance().SpiritContext().Query<FenvaVio.Plug.Model.Spirit4.UserWord>();

            FenvaVio.Plug.Model.Spirit4.UserWord userWord = userWordQuery.Where(p => p.Word == currentWord).FirstOrDefault();

            ShowDictInfo(wordInfo.DictInfo);

            //计算单词掌握
            if (userWord != null)
            {
                LibraryPanel.ShowMastery((int)userWord.ReviewCount);
            }
        }
    }
}
