/*
 * Saves the word typed in the search box as a new word, together with the image shown by
 * ShowImage, into the notebook chosen in the combo box. A caller gets the single shared window
 * through GetInstance and opens it with ShowImage, which records the image path, fills the
 * notebook list and shows the window. SaveButton_Clicked then checks the inputs, copies the image
 * into the app's image folder, adds the user word, updates the shared library row and inserts or
 * refreshes that word's card. Every way out hides the window instead of closing it, so the same
 * instance can be shown again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Chloe.SQLite;
using System.IO;
using FenvaVio.Plug.Model.Res;

using FenvaVio.Plug.Model.Spirit4;
using System.Linq.Expressions;
using FenvaVio.Plug;


namespace Dashboard
{
    /// <summary>
    /// 加入生词本窗口
    /// </summary>
    public sealed partial class AddWordBookWindow : BaseWindow
    {
        /// <summary>
        /// Shared window created lazily: it stays null until the first GetInstance call and is then
        /// reused for the life of the app.
        /// </summary>
        private static AddWordBookWindow instance;
        public static AddWordBookWindow GetInstance()
        {
            if (instance == null)
            {
                instance = new AddWordBookWindow();
            }
            return instance;
        }
        #region UI

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Hide, not Close: a closed WPF window cannot be shown again, and GetInstance would
            // keep handing out that closed instance.
            base.Hide();
        }
        #endregion

        #region UI事件

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveButton_Clicked(object sender, EventArgs e)
        {
            // Trimmed so input that is only spaces counts as empty, and a word with stray spaces
            // is matched and stored the same as one without them.
            string tem_word = wordBox.GetText().Trim();
            if (string.IsNullOrEmpty(tem_word))
            {
                MessageBoxHelper.ShowMessage("请选择一个单词");
                return;
            }
            //-------------------//
            DbSession data = AppHost.GetInstance().GetUserDb();
            //当前单词是否存在
            UserWord myword = data.Query<UserWord>().Where(m => m.Word == tem_word).FirstOrDefault();
            // An existing UserWord with the same text stops the save before any file is copied or
            // any row is written, so each word is added at most once.
            if (myword != null)
            {
                MessageBoxHelper.ShowMessage("单词已经存在");
                return;
            }
            //-------------------//
            MyNoteBook tem_book = this.noteBookCombo.SelectedItem as MyNoteBook;
            if (tem_book == null)
            {
                MessageBoxHelper.ShowMessage("请选择一个笔记本");
                return;
            }
            //复制文件
            string tem_file = FileHelper.EnsureDirectory("/spirit4/image") + "/" + Guid.NewGuid().ToString() + ".png";
            // The copy gets a fresh GUID name, so repeated saves never overwrite each other. It
            // needs currentImagePath from ShowImage, and File.Copy throws if that path is still
            // empty.
            System.IO.File.Copy(this.currentImagePath, tem_file);
            //保存为云胶囊当中
            UserWordService tem_bll = new UserWordService();
            tem_bll.FindOrAddUserWord(data, tem_word, tem_book.NoteId, null);

            //保存到云词库
            WordLibrary tem_library = data.Query<WordLibrary>().Where(m => m.LibraryName == "一键系统生词").FirstOrDefault();
            // The library row is found by its fixed name and created on first use with WordNum 1.
            // Each later save adds one to WordNum and takes a new sync version, so 4 becomes 5.
            if (tem_library == null)
            {
                tem_library = new WordLibrary();
                tem_library.Author = AppHost.GetInstance().GetUser().nickName;
                tem_library.CreateTime = DateTime.Now;
                tem_library.Descript = "一键保存的单词";
                tem_library.Language = "中文";
                tem_library.LibraryId = Guid.NewGuid().ToString();
                tem_library.LibraryName = "一键系统生词";
                tem_library.SynchVersion = SyncVersion.Next(true);
                tem_library.WordNum = 1;
                data.Insert(tem_library);
            }
            else
            {
                // The row is tracked before its fields change, so the following Update writes the
                // new count and version back.
                data.TrackEntity(tem_library);
                tem_library.WordNum = tem_library.WordNum + 1;
                tem_library.SynchVersion = SyncVersion.Next(true);
                data.Update(tem_library);
            }
            // A card for this word in this library is looked up first, so a leftover card is
            // refreshed rather than duplicated. The serialized card holds two layers; the second
            // is sized from the shown image's width and height and points at the copied file.
            WordLibraryItem word_card = data.Query<WordLibraryItem>().Where(m => m.LibraryId == tem_library.LibraryId && m.Word == tem_word).FirstOrDefault();
            //开始保存单词卡片
            var CardInfo = Newtonsoft.Json.JsonConvert.SerializeObject(new ComponentRecord<object[]>(new object[]
            {
                new ImageLayer<string,double,double,string>("/spirit4/image/user.png",348,398,@"/spirit4/sign.jpg"),
                new PictureLayer<string,double,double,int,int,string>("/spirit4/image/card.png",(wordImage.Source as System.Windows.Media.Imaging.BitmapImage).Width,(wordImage.Source as System.Windows.Media.Imaging.BitmapImage).Height,2,2,tem_file)
            }));
            //-------------------//
            //开始保存生词卡片
            if (word_card == null)
            {
                word_card = new WordLibraryItem();
                word_card.LibraryId = tem_library.LibraryId;
                word_card.SynchVersion = SyncVersion.Next(true);
                word_card.Word = tem_word;
                word_card.CardInfo = CardInfo;
                word_card.UserDesc = "";
                word_card.WordMind = "";
                word_card.WordId = Guid.NewGuid().ToString();
                data.Insert(word_card);
            }
            else
            {
                data.TrackEntity(word_card);
                word_card.CardInfo = CardInfo;
                word_card.SynchVersion = SyncVersion.Next(true);
                data.Update(word_card);
            }
            //---------------------------------//
            MessageBoxHelper.ShowMessage("已加入生词本");
            base.Hide();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            base.Hide();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region private的变量
        //--------------------//
        private string currentImagePath = string.Empty;//当前图片的地址

        #endregion
        #region 显示界面
        /// <summary>
        /// Must run before Save. It stores the image path used for the copy, fills the combo with
        /// every notebook and preselects the one named 我的笔记本 when present. If that notebook is
        /// absent, nothing is selected and Save asks the user to pick one.
        /// </summary>
        public void ShowImage(string tem)
        {
            currentImagePath = tem;
            wordImage.Source = FileHelper.LoadBitmapImage(tem);
            DbSession data = AppHost.GetInstance().GetUserDb();
            // 获取所有的笔记本
            var book = data.Query<MyNoteBook>().ToList();
            this.noteBookCombo.ItemsSource = book;
            int tem_my = book.FindIndex(m => m.NoteName == "我的笔记本");
            if (tem_my != -1)
            {
                this.noteBookCombo.SelectedIndex = tem_my;
            }
            base.Show();
        }
        #endregion

        public AddWordBookWindow()
        {
            this.InitializeComponent();
        }
    }
}
