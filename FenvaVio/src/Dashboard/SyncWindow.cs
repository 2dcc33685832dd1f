/*
 * Runs a sync dialog in three steps. On load it passes the user id to cvd with OnDataLoaded as the
 * JSON callback, which fills the notes and words fields and shows a count for each note. Confirm
 * reads those two fields. For each note it finds or creates a local notebook by name and hands the
 * note's words to ImportWords, which stores the words not yet held locally and schedules a review
 * for each. Only after every note is handled does a second cvd call run, whose callback closes the
 * window with a true result. Cancel makes that same call but closes with false.
 */
namespace Dashboard
{
    public sealed partial class SyncWindow : BaseWindow
    {
        /// <summary>
        /// Replaced, not merged, by each OnDataLoaded call, and empty until the first one runs.
        /// </summary>
        private System.Collections.Generic.List<FenvaVio.Plug.Model.Net.NoteInfo> notes = new System.Collections.Generic.List<FenvaVio.Plug.Model.Net.NoteInfo>();
        /// <summary>
        /// Downloaded words shared by all notes; OnConfirmClicked treats an empty list as nothing
        /// to import. ImportWords may lower RememberCount on these same objects.
        /// </summary>
        private System.Collections.Generic.List<FenvaVio.Plug.Model.Net.UserDict> words = new System.Collections.Generic.List<FenvaVio.Plug.Model.Net.UserDict>();

        public SyncWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a status first, then makes the load call. The data arrives only in OnDataLoaded,
        /// so confirming before that callback has run finds no words.
        /// </summary>
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            ShowStatus(Localizer.ut(-712819702));
            RequestPayload<string> payload = new RequestPayload<string>(AppHost.hhv().hid().userId);
            // The string callback delegate is built on first use and kept in a static field, so
            // every SyncWindow reuses the same delegate bound to the shared Callbacks instance.
            cvd(Localizer.ut(-712819619), payload, new FenvaVio.Plug.CallBackJson(OnDataLoaded), Callbacks.SaveCallback ?? (Callbacks.SaveCallback = new FenvaVio.Plug.CallBackStr(Callbacks.Instance.dhw)));
        }

        private void OnConfirmClicked(object sender, System.EventArgs args)
        {
            FenvaVio.Plug.Model.Spirit4.MyNoteBook noteBook;
            System.Collections.Generic.List<FenvaVio.Plug.Model.Other.ReviewTime> reviewTimes;
            NoteMatcher matcher;
            DbSession session;
            RequestPayload<string> payload;
            // Covers confirming before data has arrived or when no words came back: only a message
            // is shown, and no notebook, word or further call is made.
            if (words.Count == 0)
            {
                MessageBoxHelper.ShowMessage(Localizer.ut(-712819586));
            }
            else
            {
                session = AppHost.hhv().hio();
                // Default plan, given only to notebooks created here. Each offset is measured from
                // the moment of import, not from the previous step, so step 5 means one day after
                // import. The nine steps are 5 min, 30 min, 1 h, 2 h, then 1, 2, 4, 7 and 15 days.
                reviewTimes = new System.Collections.Generic.List<FenvaVio.Plug.Model.Other.ReviewTime>();
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 1, Day = 0, Hour = 0, Minute = 5, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 2, Day = 0, Hour = 0, Minute = 30, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 3, Day = 0, Hour = 1, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 4, Day = 0, Hour = 2, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 5, Day = 1, Hour = 0, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 6, Day = 2, Hour = 0, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 7, Day = 4, Hour = 0, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 8, Day = 7, Hour = 0, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                reviewTimes.Add(new FenvaVio.Plug.Model.Other.ReviewTime() { ReviewSeq = 9, Day = 15, Hour = 0, Minute = 0, IsTest = new System.Nullable<bool>(true) });
                foreach (FenvaVio.Plug.Model.Net.NoteInfo note in notes)
                {
                    matcher = new NoteMatcher();
                    matcher.Note = note;
                    // Each note gets its own matcher, so the dic filter sees that note. A word may
                    // be picked for several notes or for none, and a word picked for none is never
                    // imported.
                    System.Collections.Generic.List<FenvaVio.Plug.Model.Net.UserDict> noteWords = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(words, new System.Func<FenvaVio.Plug.Model.Net.UserDict, bool>(matcher.dic)));
                    Chloe.IQuery<FenvaVio.Plug.Model.Spirit4.MyNoteBook> query = session.Query<FenvaVio.Plug.Model.Spirit4.MyNoteBook>();
                    // Local notebooks are matched by name only. An existing notebook therefore
                    // keeps its own ReviewPlan, and ImportWords schedules against that plan rather
                    // than the default one.
                    noteBook = query.Where(book => book.NoteName == matcher.Note.NoteName).FirstOrDefault();
                    if (noteBook == null)
                    {
                        noteBook = new FenvaVio.Plug.Model.Spirit4.MyNoteBook();
                        noteBook.CreateTime = new System.Nullable<System.DateTime>(System.DateTime.Now);
                        noteBook.IsDefault = new System.Nullable<bool>(false);
                        noteBook.IsReview = matcher.Note.IsReview;
                        // New notebooks get a fresh local id and do not keep the downloaded note's
                        // identity, so later runs can find them again only by name.
                        noteBook.NoteId = System.Guid.NewGuid().ToString();
                        noteBook.NoteName = matcher.Note.NoteName;
                        noteBook.ReviewPlan = Newtonsoft.Json.JsonConvert.SerializeObject(reviewTimes);
                        noteBook.ReviewSeq = new System.Nullable<int>(0);
                        noteBook.SynchVersion = new System.Nullable<int>(TimeHelper.ady(true));
                        // Equals the plan length, 9 here, which is the same bound ImportWords uses
                        // to clamp review counts.
                        noteBook.MaxReviewCount = new System.Nullable<int>(reviewTimes.Count);
                        session.Insert<FenvaVio.Plug.Model.Spirit4.MyNoteBook>(noteBook);
                    }
                    // Runs for existing notebooks too; when none of the note's words are new, both
                    // lists built for insertion stay empty.
                    ImportWords(noteWords, noteBook);
                }
                ShowStatus(Localizer.ut(-712819605));
                payload = new RequestPayload<string>(AppHost.hhv().hid().userId);
                // Made only after every notebook and word has been written locally;
                // OnImportCompleted then shows a message and closes the dialog with a true result.
                cvd(Localizer.ut(-712818800), payload, new FenvaVio.Plug.CallBackJson(OnImportCompleted), Callbacks.ImportCallback ?? (Callbacks.ImportCallback = new FenvaVio.Plug.CallBackStr(Callbacks.Instance.dhx)));
            }
        }

        /// <summary>
        /// Can be called from any thread. Dispatcher.Invoke runs the invoker's dif on the window's
        /// thread and blocks the caller until it returns, with the message captured in the invoker
        /// beforehand.
        /// </summary>
        private void ShowStatus(string message)
        {
            MessageInvoker invoker = new MessageInvoker();
            invoker.Owner = this;
            invoker.Message = message;
            this.Dispatcher.Invoke(new System.Threading.ThreadStart(invoker.dif), new object[0]);
        }

        /// <summary>
        /// Adds to noteBook every word in noteWords that no local notebook already holds, and gives
        /// each one not yet past its plan a single review. Words and plans are collected first and
        /// inserted in two batch calls at the end.
        /// </summary>
        private void ImportWords(System.Collections.Generic.List<FenvaVio.Plug.Model.Net.UserDict> noteWords, FenvaVio.Plug.Model.Spirit4.MyNoteBook noteBook)
        {
            FenvaVio.Plug.Model.Spirit4.UserWord userWord;
            FenvaVio.Plug.Model.Spirit4.ReviewPlan plan;
            FenvaVio.Plug.Model.Other.ReviewTime reviewTime;
            System.DateTime reviewAt;
            DbSession session = AppHost.hhv().hio();
            // Reads every stored word, not just this notebook's, so a word already in any local
            // notebook is skipped here. If the table holds the same word twice, the first row read
            // wins.
            System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.UserWord> existingWords = session.Query<FenvaVio.Plug.Model.Spirit4.UserWord>().ToList();
            System.Collections.Generic.Dictionary<string, FenvaVio.Plug.Model.Spirit4.UserWord> knownWords = new System.Collections.Generic.Dictionary<string, FenvaVio.Plug.Model.Spirit4.UserWord>();
            foreach (FenvaVio.Plug.Model.Spirit4.UserWord existing in existingWords)
            {
                if (!knownWords.ContainsKey(existing.Word))
                {
                    knownWords.Add(existing.Word, existing);
                }
            }
            // The notebook's own plan sets both the clamp bound and the review offsets, so an
            // existing notebook with a different plan is scheduled by that plan.
            System.Collections.Generic.List<FenvaVio.Plug.Model.Other.ReviewTime> reviewTimes = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<FenvaVio.Plug.Model.Other.ReviewTime>>(noteBook.ReviewPlan);
            System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.UserWord> newWords = new System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.UserWord>();
            System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.ReviewPlan> newPlans = new System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.ReviewPlan>();
            foreach (FenvaVio.Plug.Model.Net.UserDict noteWord in noteWords)
            {
                if (knownWords.ContainsKey(noteWord.DictName))
                {
                    continue;
                }
                // Clamps counts above the plan length: 12 with a nine-step plan becomes 9. This
                // changes the downloaded object itself. A null count fails the comparison and
                // stays null.
                if (noteWord.RememberCount > reviewTimes.Count)
                {
                    noteWord.RememberCount = new System.Nullable<int>(reviewTimes.Count);
                }
                userWord = new FenvaVio.Plug.Model.Spirit4.UserWord();
                userWord.AddTime = noteWord.CreateTime;
                userWord.Descript = string.Empty;
                userWord.ForgetConut = new System.Nullable<int>(0);
                userWord.NoteId = noteBook.NoteId;
                // Takes the clamped count, so it is never above the plan length.
                userWord.ReviewCount = noteWord.RememberCount;
                userWord.RollerCount = new System.Nullable<int>(1);
                userWord.SynchVersion = new System.Nullable<int>(TimeHelper.ady(true));
                userWord.UserWordId = System.Guid.NewGuid().ToString();
                userWord.Word = noteWord.DictName;
                newWords.Add(userWord);
                // Marks the name as seen, so a second copy of the same word later in noteWords is
                // skipped rather than inserted twice.
                knownWords.Add(noteWord.DictName, null);
                // A word that has completed every step (9 of 9) is stored without a review plan. A
                // null count fails this test and goes on to be scheduled.
                if (userWord.ReviewCount >= reviewTimes.Count)
                {
                    continue;
                }
                // The count indexes the next step: a count of 3 picks the fourth entry, which is 2
                // hours in the default plan, so the review falls two hours from now. A null count
                // falls back to index 0, which is five minutes.
                reviewTime = reviewTimes[noteWord.RememberCount.GetValueOrDefault()];
                plan = new FenvaVio.Plug.Model.Spirit4.ReviewPlan();
                plan.CreateTime = new System.Nullable<System.DateTime>(System.DateTime.Now);
                plan.Result = new System.Nullable<int>(0);
                plan.ReviewId = System.Guid.NewGuid().ToString();
                reviewAt = System.DateTime.Now;
                reviewAt = reviewAt.AddDays(reviewTime.Day);
                reviewAt = reviewAt.AddHours(reviewTime.Hour);
                plan.ReviewTime = new System.Nullable<System.DateTime>(reviewAt.AddMinutes(reviewTime.Minute));
                plan.ReviewType = new System.Nullable<int>(0);
                plan.UserWordId = userWord.UserWordId;
                plan.Word = userWord.Word;
                plan.NoteId = userWord.NoteId;
                plan.SynchVersion = new System.Nullable<int>(TimeHelper.ady(true));
                newPlans.Add(plan);
            }
            // Both batches are inserted only after the loop, so an exception inside the loop
            // leaves nothing written for this notebook.
            session.InsertRange<FenvaVio.Plug.Model.Spirit4.UserWord>(newWords);
            session.InsertRange<FenvaVio.Plug.Model.Spirit4.ReviewPlan>(newPlans);
        }

        /// <summary>
        /// Makes the same cvd call as the end of a confirm, but its callback closes the dialog with
        /// a false result whatever the response holds.
        /// </summary>
        private void OnCancelClicked(object sender, System.EventArgs args)
        {
            RequestPayload<string> payload = new RequestPayload<string>(AppHost.hhv().hid().userId);
            cvd(Localizer.ut(-712818800), payload, new FenvaVio.Plug.CallBackJson(OnCancelCompleted), Callbacks.LoadCallback ?? (Callbacks.LoadCallback = new FenvaVio.Plug.CallBackStr(Callbacks.Instance.dhy)));
        }

        /// <summary>
        /// Clicking the status label closes the dialog with a false result and makes no call.
        /// </summary>
        private void OnCloseMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            DialogResult = new System.Nullable<bool>(false);
        }

        /// <summary>
        /// JSON callback of the load call; it replaces both shared lists. The notes value is
        /// converted directly, while the words value is read as a string, passed through
        /// PayloadCodec.Decode, and only then parsed as JSON.
        /// </summary>
        private void OnDataLoaded(Newtonsoft.Json.Linq.JObject data)
        {
            notes = data[Localizer.ut(-712804834)].ToObject<System.Collections.Generic.List<FenvaVio.Plug.Model.Net.NoteInfo>>();
            string encoded = data[Localizer.ut(-712818694)].ToString();
            encoded = PayloadCodec.Decode(encoded);
            words = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<FenvaVio.Plug.Model.Net.UserDict>>(encoded);
            foreach (FenvaVio.Plug.Model.Net.NoteInfo note in notes)
            {
                NoteCounter counter = new NoteCounter();
                counter.Note = note;
                // A separate counter object per note supplies the dia filter. One status line is
                // shown per note, with the note's name and its count.
                int count = System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(words, new System.Func<FenvaVio.Plug.Model.Net.UserDict, bool>(counter.dia)));
                ShowStatus(string.Format(Localizer.ut(-712818716), counter.Note.NoteName, count));
            }
        }

        /// <summary>
        /// The local data was written before this call was made, so the response only decides how
        /// the dialog closes.
        /// </summary>
        private void OnImportCompleted(Newtonsoft.Json.Linq.JObject data)
        {
            MessageBoxHelper.ShowMessage(Localizer.ut(-712818885));
            DialogResult = new System.Nullable<bool>(true);
        }

        private void OnCancelCompleted(Newtonsoft.Json.Linq.JObject data)
        {
            DialogResult = new System.Nullable<bool>(false);
        }

        [System.Serializable]
        private sealed partial class Callbacks
        {
            /// <summary>
            /// Static delegate caches filled on first use. Each wraps a method of the single
            /// Instance, so all SyncWindow objects share them.
            /// </summary>
            public static FenvaVio.Plug.CallBackStr SaveCallback;
            public static FenvaVio.Plug.CallBackStr ImportCallback;
            public static FenvaVio.Plug.CallBackStr LoadCallback;
            public static readonly Callbacks Instance = new Callbacks();

            /// <summary>Failure callbacks of the load, import-done and cancel calls: each shows the message.</summary>
            public void dhw(string message) { MessageBoxHelper.ShowMessage(message); }

            public void dhx(string message) { MessageBoxHelper.ShowMessage(message); }

            public void dhy(string message) { MessageBoxHelper.ShowMessage(message); }
        }

        private sealed partial class NoteCounter
        {
            /// <summary>
            /// The note seen by dia when that method filters words; OnDataLoaded creates one
            /// counter per note.
            /// </summary>
            public FenvaVio.Plug.Model.Net.NoteInfo Note;

            public bool dia(FenvaVio.Plug.Model.Net.UserDict word) { return word.NoteId == Note.NoteId; }
        }

        private sealed partial class NoteMatcher
        {
            /// <summary>
            /// The note seen by dic; OnConfirmClicked creates one matcher per note, so each filter
            /// keeps its own note.
            /// </summary>
            public FenvaVio.Plug.Model.Net.NoteInfo Note;

            public bool dic(FenvaVio.Plug.Model.Net.UserDict word) { return word.NoteId == Note.NoteId; }
        }

        private sealed partial class MessageInvoker
        {
            /// <summary>
            /// The window and the text captured for the dif call that ShowStatus runs on the
            /// window's thread.
            /// </summary>
            public SyncWindow Owner;
            public string Message;

            /// <summary>Adds the message as a line to the count text, so each note's count stays in view.</summary>
            public void dif() { Owner.CountText.Text += Message + System.Environment.NewLine; }
        }
    }
}
