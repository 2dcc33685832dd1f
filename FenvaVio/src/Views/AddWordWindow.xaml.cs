/*
 * Dialog that adds a typed word or phrase, with an optional remark, to the notebook passed in and
 * to a default word library found by a fixed name, all through one session from AppHost.
 * Button_Click does the whole job. It rejects blank input and words already in UserWord, registers
 * the word under the notebook's NoteId, then creates or updates the library row and its
 * WordLibraryItem. Each row it writes gets a new SyncClock.NextVersion(true) stamp.
 */
using FenvaVio.Plug.Model.Community;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Views
{
    public sealed partial class AddWordWindow : DialogWindowBase
    {


        /// <summary>
        /// Supplies NoteId in Button_Click; only the one-argument constructor sets it.
        /// </summary>
        private MyNoteBook note = null;
        public AddWordWindow()
        {
            this.InitializeComponent();
            
        }
        public AddWordWindow(MyNoteBook myNoteBook)
        {
            this.InitializeComponent();
            note = myNoteBook;
        }
        private void Label_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Setting DialogResult closes the dialog with a false result.
            DialogResult = false;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            string word = this.WordInput.GetText().Trim();
            if (string.IsNullOrEmpty(word))
            {
                Notifier.Show("请输入单词或短语");
                WordInput.Focus();
                return;
            }
            string desc = WordTextBox.Text;
            // Strips the placeholder prompt, so an untouched remark box stores an empty remark
            // rather than the prompt text.
            desc = desc.Replace("请输入备注内容(可以是你造的句子,也可以是读到的例句)", string.Empty);
            var con = AppHost.GetInstance().OpenSession();
            var dbword = con.Query<UserWord>().Where(p => p.Word == word).FirstOrDefault();
            // A word already in UserWord ends the click here, so neither the library nor its items
            // are touched.
            if (dbword != null)
            {
                Notifier.Show("单词本已存在当前词汇!");
                
                return;
            }
            else
            {
                // 先插入单词和备注 再导入单词库即可
                var review = new UserWordService();
                review.FindOrAddUserWord(con, word, note.NoteId, null);

                #region 导入单词到个人词库
                // The library is looked up by its fixed name; the first add creates it with
                // WordNum 1, counting this word.
                var library = con.Query<WordLibrary>().Where(p => p.LibraryName == "默认词库(单词本)").FirstOrDefault();
                if (library == null)
                {
                    library = new WordLibrary();
                    library.Author = AppHost.GetInstance().GetCurrentUser().nickName;
                    library.CreateTime = DateTime.Now;
                    library.Descript = "默认词库";
                    library.Language = "英语";
                    library.LibraryId = Guid.NewGuid().ToString();
                    library.LibraryName = "默认词库(单词本)";
                    library.SynchVersion = SyncClock.NextVersion(true);
                    library.WordNum = 1;
                    con.Insert(library);
                }
                else
                {
                    // The count check below must run before the item insert further down. After
                    // that insert the item would always exist, and WordNum would never grow.
                    con.TrackEntity(library);
                    // Only a word that is not yet in the library adds to its count.
                    if (con.Query<WordLibraryItem>().Where(p => p.LibraryId == library.LibraryId && p.Word == word).FirstOrDefault() == null)
                        library.WordNum += 1;
                    library.SynchVersion = SyncClock.NextVersion(true);
                    con.Update(library);
                }

                // 导入单词记录
                var item = con.Query<WordLibraryItem>().Where(p => p.LibraryId == library.LibraryId && p.Word == word).FirstOrDefault();
                // A new item gets a fresh GUID WordId and empty CardInfo and WordMind. An existing
                // one only has its remark replaced and its version bumped.
                if (item == null)
                {
                    item = new WordLibraryItem();
                    item.LibraryId = library.LibraryId;
                    item.SynchVersion = SyncClock.NextVersion(true);
                    item.Word = word;
                    item.CardInfo = string.Empty;
                    item.UserDesc = desc;
                    item.WordMind = string.Empty;
                    item.WordId = Guid.NewGuid().ToString();
                    con.Insert(item);
                }
                else
                {
                    con.TrackEntity(item);
                    item.UserDesc = desc;
                    item.SynchVersion = SyncClock.NextVersion(true);
                    con.Update(item);
                }
                // Inputs are cleared but the dialog stays open, so several words can be added in a
                // row.
                Notifier.Show("单词添加成功");
                WordTextBox.Text = string.Empty;
                this.WordInput.SetText(string.Empty);


                #endregion




            }
        }

        /// <summary>
        /// Same close behaviour as Label_MouseUp, bound with EventArgs instead of
        /// MouseButtonEventArgs.
        /// </summary>
        private void Label_MouseUp_1(object sender, EventArgs e)
        {
            DialogResult = false;
        }
    }
}
