/*
 * Shows one dictionary entry. ShowDict fills the title, both phonetics and one row per meaning,
 * then looks the word up among stored UserWord records to choose which notebook buttons show. The
 * pronunciation buttons pass the entry's sound value to the player from hhv().hhw(). The notebook
 * button files the word straight away, or first opens a list of notebooks to pick from.
 * CurrentDict, set by ShowDict and cleared by ShowError, is what every handler reads. WordLoaded
 * is raised when a word is filed; ProgressChanged(0) is raised when the info window opens or the
 * toggle collapses.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// WordDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class WordDetailView : UserControl
    {
        public WordDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the stored record for the shown word, or null when it has not been filed; ShowDict
        /// replaces it each time.
        /// </summary>
        private UserWord _CollectionWord = null;

        /// <summary>
        /// 字典
        /// </summary>
        public DictInfo CurrentDict { get; set; }
        /// <summary>
        /// 收藏的单词
        /// </summary>
        public void SetUserWord(UserWord value)
        {
            _CollectionWord = value;
        }

        /// <summary>
        /// 获得当前单词
        /// </summary>
        /// <returns></returns>
        public UserWord GetUserWord()
        {
            return _CollectionWord;
        }

        public event CallBack WordLoaded;

        public event CallBackInt ProgressChanged;



        /// <summary>
        /// The setter only shows or hides the toggle. The getter reads the toggle's Tag, which
        /// starts as True in the markup and is flipped by ExpandToggle_Click.
        /// </summary>
        public bool IsExpanded
        {
            set
            {
                var v = value;
                if (v)
                {
                    ExpandToggle.Visibility = Visibility.Visible;
                }
                else
                {
                    ExpandToggle.Visibility = Visibility.Collapsed;
                }
            }
            get
            {
                return ExpandToggle.Tag.ToString() == "True";
            }
        }

        public void ShowDict(DictInfo value)
        {
            // A null entry is ignored, so the previous display and CurrentDict stay as they were.
            if (value == null) return;
            CurrentDict = value;
            wordTitle.Text = value.Dict1;
            // Example: a phonetic of abc is shown as "[ abc ]"; an empty one shows only the
            // brackets.
            phoneticUkText.Text = string.Format("[ {0} ]", value.PhoneticUK);
            phoneticUsText.Text = string.Format("[ {0} ]", value.PhoneticUS);
            MeanList.Children.Clear();
            foreach (var item in value.ListMeans)
            {
                MeanList.Children.Add(CreateMeanPanel(item));
            }
            // Queries the database from hio() for UserWord rows whose Word equals the title; the
            // first match or null becomes the current record.
            var dc = AppHost.hhv().hio();
            var one = dc.Query<UserWord>().Where(a => a.Word == value.Dict1);
            SetUserWord(one.FirstOrDefault());

            // For a filed word, the add label is hidden and the panel toggle and remove button are
            // shown. For an unfiled word the reverse holds, and NoteAddButton is hidden as well.
            if (GetUserWord() != null)
            {
                NoteBookLabel.Visibility = Visibility.Collapsed;
                NoteBookPanelToggle.Visibility = Visibility.Visible;
                NoteRemoveButton.Visibility = Visibility.Visible;
            }
            else
            {
                NoteBookLabel.Visibility = Visibility.Visible;
                NoteBookPanelToggle.Visibility = Visibility.Collapsed;
                NoteAddButton.Visibility = Visibility.Collapsed;
                NoteRemoveButton.Visibility = Visibility.Collapsed;
            }
        }

        private StackPanel CreateMeanPanel(Mean item)
        {
            StackPanel stackPanel = new StackPanel();
            stackPanel.Margin = new Thickness(10, 0, 0, 0);
            stackPanel.Orientation = Orientation.Horizontal;
            TextBlock txt = new TextBlock();
            txt.Text = item.Key;
            TextBlock txt1 = new TextBlock();
            txt1.Margin = new Thickness(5, 0, 0, 0);
            txt1.Text = item.Value;
            txt1.TextWrapping = TextWrapping.Wrap;
            // The meaning text wraps at the control's width minus 50, so 400 gives 350. Before
            // layout ActualWidth is 0, and the text is left unlimited.
            if (this.ActualWidth > 0)
            {
                txt1.MaxWidth = ActualWidth - 50;
            }
            stackPanel.Children.Add(txt);
            stackPanel.Children.Add(txt1);
            return stackPanel;
        }

        public void Clear()
        {
            MeanList.Children.Clear();
            // The title is reset to a localized text, and every notebook button is hidden.
            wordTitle.Text = Localizer.ut(-712828545);
            NoteBookLabel.Visibility = Visibility.Collapsed;
            NoteBookPanelToggle.Visibility = Visibility.Collapsed;
            NoteAddButton.Visibility = Visibility.Collapsed;
            NoteRemoveButton.Visibility = Visibility.Collapsed;
            NoteAddButton.Visibility = Visibility.Collapsed;
        }

        public void ShowError(string value)
        {
            // The message is inserted into a localized format string. With CurrentDict null, the
            // pronunciation, add, info and example handlers return early.
            wordTitle.Text = string.Format(Localizer.ut(-712828568), value);
            MeanList.Children.Clear();
            CurrentDict = null;
        }


        private void PlayUk_Click(object sender, EventArgs e)
        {

            // Does nothing when no entry is shown, when the UK sound is empty, or when hhw() gives
            // no player.
            if (CurrentDict == null || string.IsNullOrEmpty(CurrentDict.SoundUK))
            {
                return;
            }
            var obj = AppHost.hhv().hhw();
            if (obj != null)
            {
                obj.Play(CurrentDict.SoundUK, null);
            }
        }

        private void PlayUs_Click(object sender, EventArgs e)
        {
            if (CurrentDict == null || string.IsNullOrEmpty(CurrentDict.SoundUS))
            {
                return;
            }
            var obj = AppHost.hhv().hhw();
            if (obj != null)
            {
                obj.Play(CurrentDict.SoundUS, null);
            }
        }

        private void NoteAdd_Click(object sender, EventArgs e)
        {
            if (CurrentDict == null)
            {
                return;
            }

            var dc = AppHost.hhv().hio();
            // Notebooks are ordered by CreateTime, oldest first.
            var one = dc.Query<MyNoteBook>().OrderBy(a => a.CreateTime).ToList();
            // With more than one notebook, a chooser is built listing each notebook plus one
            // closing entry. With exactly one, the word goes straight into it; with none, nothing
            // is added.
            if (one.Count > 1)
            {
                NoteBookList.Children.Clear();
                var style = this.FindResource("right_panel_btn_01") as Style;
                foreach (var item in one)
                {
                    Label btn = new Label();
                    btn.Style = style;
                    btn.Padding = new Thickness(3);
                    btn.Content = item.NoteName;
                    btn.Tag = item;
                    btn.MouseDown += NoteBook_MouseDown;
                    NoteBookList.Children.Add(btn);
                }
                Label btn1 = new Label();
                btn1.Style = style;
                btn1.Padding = new Thickness(3);
                btn1.Content = Localizer.ut(-712807119);
                // A null Tag marks the closing entry; NoteBook_MouseDown only hides the chooser
                // for it.
                btn1.Tag = null;
                btn1.MouseDown += NoteBook_MouseDown;
                NoteBookList.Children.Add(btn1);
                NoteBookBorder.Visibility = Visibility.Visible;
            }
            else if (one.Count == 1)
            {
                AddToNoteBook(CurrentDict.Dict1, one[0].NoteId);
            }
        }

        private void NoteBook_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var a = sender as Label;
            if (a.Tag == null)
            {
                NoteBookBorder.Visibility = Visibility.Collapsed;
                return;
            }
            // Tag holds the MyNoteBook that was attached when the chooser was built.
            var name = a.Tag as MyNoteBook;
            AddToNoteBook(CurrentDict.Dict1, name.NoteId);
        }


        private void AddToNoteBook(string name, string id)
        {
            // The chooser and add label are hidden and the panel toggle shown before anything is
            // stored. WordLoaded is raised before FindOrAddUserWord writes to the database from
            // hio().
            NoteBookBorder.Visibility = Visibility.Collapsed;
            NoteBookLabel.Visibility = Visibility.Collapsed;
            NoteBookBorder.Visibility = Visibility.Collapsed;
            NoteBookPanelToggle.Visibility = Visibility.Visible;
            if (WordLoaded != null)
                WordLoaded();
            var dc = AppHost.hhv().hio();
            var data = new UserWordService();
            data.FindOrAddUserWord(dc, name, id, null);
        }


        private void WordInfo_Click(object sender, EventArgs e)
        {
            if (CurrentDict == null)
            {
                return;
            }
            WordInfoWindow window = new WordInfoWindow(CurrentDict.Dict1);
            window.Show();
            // ProgressChanged(0) is raised after the info window is shown; the null check allows
            // no subscribers.
            if (ProgressChanged != null)
                ProgressChanged(0);
        }


        private void ShowDetail_Click(object sender, EventArgs e)
        {
            DetailBorder.Visibility = Visibility.Visible;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }


        private void ExpandToggle_Click(object sender, EventArgs e)
        {
            // The Tag becomes "True" when it holds the Localizer.ut value, and takes that value
            // otherwise, so repeated clicks alternate between the two.
            ExpandToggle.Tag = ExpandToggle.Tag.ToString() == Localizer.ut(-712782064) ? "True" : Localizer.ut(-712782064);
            // IsExpanded reads the Tag just flipped; the collapsed state also raises
            // ProgressChanged(0).
            if (IsExpanded)
            {
                ExpandToggle.NormalImage = Localizer.ut(-712828716);
            }
            else
            {
                ExpandToggle.NormalImage = Localizer.ut(-712828682);
                if (ProgressChanged != null)
                    ProgressChanged(0);
            }
        }

        private void Example_Click(object sender, EventArgs e)
        {
            // Opens a separate window for the shown word; does nothing when no entry is shown.
            if (CurrentDict == null)
            {
                return;
            }
            WordExampleWindow window = new WordExampleWindow(CurrentDict.Dict1);
            window.Show();
        }

    }
}
