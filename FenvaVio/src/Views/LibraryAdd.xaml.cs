/*
 * Dialog that either creates a new word library or adds words to an existing one, depending on
 * whether a library id was passed in. On save it validates the name and the word list, splits the
 * list into CRLF-separated lines, and writes rows through the application's DbSession. New
 * libraries and items get GUID ids and SyncClock versions. In edit mode OnLoaded fills the fields
 * from the stored library, and save inserts only the words not already present, then recounts and
 * updates the library row. DialogResult is true only after a completed save; close and cancel set
 * it to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using Chloe;
using System.Linq.Expressions;

namespace Views
{
    /// <summary>
    /// LibraryAdd.xaml 的交互逻辑
    /// </summary>
    public sealed partial class LibraryEditWindow : BaseWindow
    {
        /// <summary>
        /// Empty selects create mode; any other value is the id of the library being edited.
        /// </summary>
        private string libraryId = string.Empty;

        public LibraryEditWindow()
        {
            this.InitializeComponent();
        }        

        public LibraryEditWindow(string libraryId)
        {
            this.libraryId = libraryId;
            this.InitializeComponent();
        }         

        private void OnClose(object sender, EventArgs e)
        {
            base.DialogResult = new bool?(false);
        }

        /// <summary>
        /// Checks the name first, then the words; each failure shows an error, focuses that box and
        /// writes nothing.
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            string text = this.NameBox.Text.Trim();
            if (text == string.Empty)
            {
                MessageHelper.ShowError(Localization.GetLang("MyLibsAddNewDiaErrorName"));
                this.NameBox.Focus();
            }
            else
            {
                string text2 = this.WordsBox.Text.Trim();
                if (text2 == string.Empty)
                {
                    MessageHelper.ShowError(Localization.GetLang("MyLibsAddNewDiaErrorWords"));
                    this.WordsBox.Focus();
                }
                else
                {
                    // Splits only on CRLF; for example "apple\r\n\r\nbook" gives ["apple", "book"]
                    // because empty entries are dropped.
                    string[] source = text2.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    DbSession session = AppHost.Singleton().GetDbSession();
                    if (string.IsNullOrEmpty(this.libraryId))
                    {
                        // A new library must have a name that no existing row matches exactly;
                        // otherwise an error is shown and nothing is inserted.
                        WordLibrary wordLibrary = session.Query<WordLibrary>().Where(p => p.LibraryName == text).FirstOrDefault();
                        if (wordLibrary != null)
                        {
                            MessageHelper.ShowError(Localization.GetLang("MyLibsAddNewDiaErrorExits"));
                        }
                        else
                        {
                            try
                            {
                                wordLibrary = new WordLibrary();
                                wordLibrary.Author = "未知";
                                wordLibrary.CreateTime = new DateTime?(DateTime.Now);
                                wordLibrary.Descript = this.DescriptionBox.Text;
                                // Reads the language from the selected item's Tag, so an item must
                                // be selected here.
                                wordLibrary.Language = (this.LanguageCombo.SelectedItem as System.Windows.Controls.ComboBoxItem).Tag.ToString();
                                wordLibrary.SynchVersion = SyncClock.NextVersion(true);
                                // In create mode the count is the number of lines, and each line
                                // is inserted without removing duplicates.
                                wordLibrary.WordNum = new int?(source.Length);
                                wordLibrary.LibraryId = Guid.NewGuid().ToString();
                                wordLibrary.LibraryName = this.NameBox.Text.Trim();
                                // The library row is inserted first; the items below take their
                                // LibraryId from it.
                                session.Insert(wordLibrary);
                                List<WordLibraryItem> list = new List<WordLibraryItem>();
                                foreach (string value in source)
                                {
                                    WordLibraryItem wordLibraryItem = new WordLibraryItem();
                                    wordLibraryItem.LibraryId = wordLibrary.LibraryId;
                                    wordLibraryItem.Word = value.Trim();
                                    wordLibraryItem.WordId = Guid.NewGuid().ToString();
                                    wordLibraryItem.SynchVersion = SyncClock.NextVersion(true);
                                    list.Add(wordLibraryItem);
                                }
                                session.InsertRange(list);                 
                                base.DialogResult = new bool?(true);
                            }
                            catch (Exception ex)
                            {
                                // Any failure in building or inserting shows the message and
                                // leaves the dialog open.
                                MessageHelper.ShowError("Save failed: " + ex.Message);
                            }
                        }
                    }
                    else
                    {
                        List<WordLibraryItem> list = session.Query<WordLibraryItem>().Where(p => p.LibraryId == this.libraryId).ToList();
                        // The dictionary serves as a set of the words already in the library; its
                        // values are unused.
                        Dictionary<string, string> dictionary = new Dictionary<string, string>();
                        foreach (WordLibraryItem existingItem in list)
                        {
                            if (!dictionary.ContainsKey(existingItem.Word))
                            {
                                dictionary.Add(existingItem.Word, string.Empty);
                            }
                        }
                        List<WordLibraryItem> list2 = new List<WordLibraryItem>();
                        // Each trimmed line is skipped if it already exists or was added earlier
                        // in this save, because added words go into the same set. For example,
                        // with {apple} stored, the input apple, book, book inserts one book.
                        foreach (string key in source.Select(line => line.Trim()))
                        {
                            if (dictionary.ContainsKey(key))
                            {
                                continue;
                            }
                            WordLibraryItem wordLibraryItem2 = new WordLibraryItem();
                            wordLibraryItem2.LibraryId = this.libraryId;
                            wordLibraryItem2.Word = key.Trim();
                            wordLibraryItem2.WordId = Guid.NewGuid().ToString();
                            wordLibraryItem2.SynchVersion = SyncClock.NextVersion(true);
                            list2.Add(wordLibraryItem2);
                            dictionary.Add(key, string.Empty);
                        }
                        session.InsertRange(list2);                 
                        // The stored row is tracked before its fields change, then updated;
                        // Language is not changed in edit mode.
                        WordLibrary wordLibrary2 = session.Query<WordLibrary>().Where(p => p.LibraryId == this.libraryId).FirstOrDefault();
                        session.TrackEntity(wordLibrary2);
                        // WordNum is recounted from the stored items after the insert, not taken
                        // from the input lines.
                        wordLibrary2.WordNum = new int?(session.Query<WordLibraryItem>().Where(p => p.LibraryId == this.libraryId).Count());
                        wordLibrary2.LibraryName = this.NameBox.Text.Trim();
                        wordLibrary2.Descript = this.DescriptionBox.Text;
                        wordLibrary2.SynchVersion = SyncClock.NextVersion(true);
                        session.Update(wordLibrary2);
                        base.DialogResult = new bool?(true);
                    }
               }
            }
        }

        private void OnCancel(object sender, MouseButtonEventArgs e)
        {
            base.DialogResult = new bool?(false);
        }

        /// <summary>
        /// Replaces the box text with every captured \w+ run, one per line, via TextChecker.aqx.
        /// AppendLine uses the platform newline, which on Windows is the CRLF that OnSave splits
        /// on. For example, "hello, world!" becomes "hello" and "world" on separate lines.
        /// </summary>
        private void OnExtractWords(object sender, MouseButtonEventArgs e)
        {
            MatchCollection matchCollection = TextChecker.aqx(@"(\w+)", this.WordsBox.Text);
            StringBuilder stringBuilder = new StringBuilder();
            foreach (Match match in matchCollection)
            {
                // A match without the capture group stops the loop with an error and leaves the
                // box unchanged.
                if (match.Groups.Count < 2)
                {
                    MessageHelper.ShowError(Localization.GetLang("MyLibsAddNewDiaCannotDel"));
                    return;
                }
                stringBuilder.AppendLine(match.Groups[1].Value);
            }
            this.WordsBox.Text = stringBuilder.ToString();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs only in edit mode; it loads the name and description and switches the title,
            // while the language combo is set to its first item rather than read from the row.
            if (!string.IsNullOrEmpty(this.libraryId))
            {
                DbSession session = AppHost.Singleton().GetDbSession();
                IQuery<WordLibrary> query = session.Query<WordLibrary>();
                WordLibrary libary = query.Where(p => p.LibraryId == this.libraryId).FirstOrDefault();
                this.NameBox.Text = libary.LibraryName;
                this.LanguageCombo.SelectedIndex = 0;
                this.DescriptionBox.Text = libary.Descript;
                this.Title = Localization.GetLang("MyLibsEditDiaTitle");
                this.TitleText.Text = this.Title;
            }
        }
    }
}
