/*
 * A dialog that creates or edits a user's description for one word. It can open empty, with an
 * existing record, or with a word to look up on load; a found record fills both boxes and locks
 * the word so only the description changes. Saving checks both boxes, then inserts a new record
 * (refusing a word already stored) or updates the current one. It then copies the description onto
 * each matching word library item in a second context with a fresh sync version.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug.Model.Res;
using Chloe.SQLite;
using Chloe;
using FenvaVio.Plug.Model.Spirit4;

namespace Views
{
    /// <summary>
    /// 词库词汇说明.xaml 的交互逻辑
    /// </summary>
    public sealed partial class UserWordEditorWindow : BaseWindow
    {
        /// <summary>
        /// Record being edited; while null, saving inserts a new record instead of updating.
        /// </summary>
        private UserWordDescript ufd = null;
        private string _Word = string.Empty;
        public UserWordEditorWindow()
        {
            InitializeComponent();
        }
        public UserWordEditorWindow(UserWordDescript userDescript)
        {
            this.ufd = userDescript;
            InitializeComponent();
        }
        public UserWordEditorWindow(string word)
        {
            this._Word = word;
             
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A word lookup overrides any record passed in, leaving it null when nothing matches,
            // so the word stays editable and saving inserts.
            if (!string.IsNullOrEmpty(this._Word))
            {
                this.WordBox.SetText(this._Word);

                IDbContext context = AppHost.hhv().hiu();

                this.ufd = context.Query<UserWordDescript>().Where(l=>l.Word==this._Word).FirstOrDefault();
            }
            if (this.ufd != null)
            {
                this.WordBox.SetText(this.ufd.Word);
                this.DescriptBox.Text = this.ufd.Descript;

                // Locking the word keeps the saved record matched to the library items, which are
                // found by word on save.
                this.WordBox.IsEnabled = false;
            }


        }


        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Both checks trim, so whitespace-only input is refused and the dialog stays open.
            if (this.WordBox.GetText().Trim() == string.Empty)
            {
                MessageHelper.bqw(StringTable.ut(-712771449));
                return;
            }
            if (this.DescriptBox.Text.Trim() == string.Empty)
            {
                MessageHelper.bqw(StringTable.ut(-712771408));
                return;
            }

            string word = this.WordBox.GetText().Trim();

            // Unlike the word, the description is saved untrimmed.
            string descript = this.DescriptBox.Text;
            IDbContext context = AppHost.hhv().hiu();

            if (this.ufd==null)
            {
                // Only new records need this duplicate check, since editing never changes the
                // word.
                if (context.Query<UserWordDescript>().Where(l => l.Word == word).Count() > 0)
                {
                    MessageHelper.bqw(StringTable.ut(-712771363));
                    return;
                }
                this.ufd = new UserWordDescript();
                this.ufd.CreateTime = new DateTime?(DateTime.Now);
                this.ufd.DescId = Guid.NewGuid().ToString();
                this.ufd.Descript = descript;
                this.ufd.SynchVersion = new int?(SyncClock.ady(true));
                this.ufd.Word = word;

                context.Insert<UserWordDescript>(this.ufd);
                
            }
            else
            {
                context.TrackEntity(this.ufd);
                this.ufd.Descript = descript;
                this.ufd.SynchVersion = new int ?(SyncClock.ady( true ));
                context.Update<UserWordDescript>(this.ufd);
            }
            

            IDbContext context1 = AppHost.hhv().hio();

            // With no matching items nothing here changes, yet the dialog still closes as saved.
            var WordDataList = context1.Query<WordLibraryItem>().Where(l => l.Word == word).ToList();
            foreach (var item in WordDataList)
            {
                context1.TrackEntity(item);
                item.UserDesc = descript;
                item.SynchVersion = new int?(SyncClock.ady(true));
                context1.Update<WordLibraryItem>(item);
            }


            // Setting DialogResult closes a modally shown window with this result.
            base.DialogResult = new bool?(true);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = new bool?(false);
        }

        private void Label_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label closes the dialog the same way Cancel does.
            base.DialogResult = new bool?(false);
        }
    }
}
