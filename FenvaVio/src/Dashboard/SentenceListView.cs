/*
 * Rebuilds a vertical list of sentence players for one dictionary entry: the JSON array in UseCase
 * becomes WSentence items, and each item gets its own SentencePlayer shown with Dict1.
 */
using Newtonsoft.Json;
using FenvaVio.Plug.Model.Other;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class SentenceListView : UserControl
    {

        public SentenceListView()
        {
            InitializeComponent();
        }

        public void ShowSentences(DictInfo _info)
        {
            // Clearing before the UseCase check means an entry without sentences shows an empty
            // list, not the previous entry's sentences.
            this.itemsPanel.Children.Clear();
            if (string.IsNullOrEmpty(_info.UseCase)) return;
            List<WSentence> sentence = JsonConvert.DeserializeObject<List<WSentence>>(_info.UseCase);
            foreach (WSentence item in sentence)
            {
                SentencePlayer userSentence = new SentencePlayer();
                userSentence.Margin = new Thickness(0, 5, 0, 5);
                userSentence.ShowSentence(_info.Dict1, item);
                this.itemsPanel.Children.Add(userSentence);
            }
        }

    }
}
