/*
 * One row of a note book's word list: the word, its review round and its example text (the Answer
 * of the word's resource item). Each action reaches the page as an AnyEventHandler event named by
 * its Type: clicking the word plays its sound (Del1, Str1 = the sound address); the menu removes
 * the word (Del2, Str1 = the word, Str2 = its id), opens its info (Edit1) or its editor (Edit2),
 * ends its reviews (Edit4) or starts them again; leaving the example box saves its text (Edit3,
 * Str2 = the text) when the word has a resource item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
    public sealed partial class WordListItem : UserControl
    {
        private UserWord entity;

        private MyResLibraryItem resItem;

        public event UserUIEvent AnyEventHandler;

        public WordListItem()
        {
            InitializeComponent();
        }

        public void SetData(UserWord word)
        {
            entity = word;
            WordText.Text = word.Word;
            RoundText.Text = word.ReviewCount.ToString();
        }

        public void SetDataOther(string answer)
        {
            ExampleBox.Text = answer;
        }

        public void SetDataOther(MyResLibraryItem item)
        {
            resItem = item;
        }

        public UserWord GetEntity()
        {
            return entity;
        }

        public MyResLibraryItem GetResItem()
        {
            return resItem;
        }

        private void Raise(string type, string str1, string str2)
        {
            if (AnyEventHandler != null)
            {
                AnyEventHandler(this, new EventParams(type, str1) { Str2 = str2 });
            }
        }

        private void WordText_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DictInfoLoader.LoadDictInfo(Window.GetWindow(this), entity.Word, info =>
            {
                if (info != null && !string.IsNullOrEmpty(info.SoundUK))
                {
                    Raise("Del1", info.SoundUK, null);
                }
            });
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            Raise("Del2", entity.Word, entity.UserWordId);
        }

        private void Info_Click(object sender, RoutedEventArgs e)
        {
            Raise("Edit1", entity.Word, null);
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            Raise("Edit2", entity.Word, null);
        }

        private void ExampleBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (resItem != null)
            {
                Raise("Edit3", entity.Word, ExampleBox.Text);
            }
        }

        private void DeleteExample_Click(object sender, RoutedEventArgs e)
        {
            Raise("Edit4", entity.Word, null);
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            Raise(Localizer.GetString(-712811094), entity.Word, null);
        }
    }
}
