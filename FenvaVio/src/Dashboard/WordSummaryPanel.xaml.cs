/*
 * The head of a dictionary entry: the word, its phonetic and one meaning row per meaning, with
 * the review rounds the user has done for it.
 */
using FenvaVio.Plug.Model.Other;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class WordSummaryPanel : UserControl
    {
        public WordSummaryPanel()
        {
            InitializeComponent();
        }

        public void ShowWord(DictInfo info)
        {
            WordText.Text = info.Dict1;
            PhoneticText.Text = info.Phonetic;
            MeanList.Children.Clear();
            foreach (var mean in info.ListMeans)
            {
                var row = new MeaningRowView();
                row.Bind(mean);
                MeanList.Children.Add(row);
            }
        }

        public void ShowMastery(int reviewCount)
        {
            MasteryText.Text = reviewCount.ToString();
        }
    }
}
