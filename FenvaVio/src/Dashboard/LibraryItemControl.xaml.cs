/*
 * Shows one saved library entry and keeps it in step with the dictionary. On load it uses the item
 * given to the constructor, or reads navigation parameters and queries the user database for it,
 * then renders its JSON Content in Editor. Clicking Hint edits the entry in WordEditDialog.
 * Clicking WordLabel looks the word up locally and, through ApplyDictInfo, writes the result into
 * the item and two companion items. The item, scriptName and noteId fields carry state between
 * these handlers.
 */
#pragma warning disable 1591

namespace Dashboard {
    
    
    public sealed partial class LibraryItemControl : PageBase {
        
        /// <summary>
        /// Each click handler returns at once while this is still null.
        /// </summary>
        private FenvaVio.Plug.Model.Spirit4.MyResLibraryItem item = null;
        private string scriptName = string.Empty;
        /// <summary>
        /// Stays empty unless OnLoaded reads it; it picks the notebook for the edit dialog and the
        /// notebook used to find or create companion items.
        /// </summary>
        private string noteId = string.Empty;

        public LibraryItemControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Passing the item here makes OnLoaded skip the navigation lookup, so noteId stays empty.
        /// </summary>
        public LibraryItemControl(FenvaVio.Plug.Model.Spirit4.MyResLibraryItem item, string scriptName) {
            this.item = item;
            this.scriptName = scriptName;
            InitializeComponent();
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) {
            if (item == null) {
                var typeName = ReadNavigationParam("ClearScreen_Youdao");
                var word = ReadNavigationParam("天才小子");
            
                scriptName = ReadNavigationParam("regexTrigger_J2Ec");
                noteId = ReadNavigationParam("");
            
                Editor.SetContent(scriptName);
                DbSession db = AppHost.GetInstance().GetUserDb();
                ResLibraryRepository repository = new ResLibraryRepository();
                item = repository.GetItemByIdAndFilter(db, word, typeName);
            }

            // Null or empty Content is handled like a missing item: results are cleared and
            // ContentPanel is shown so WordLabel can fill the entry.
            bool hasContent = (item != null) && ! string.IsNullOrEmpty(item.Content);

            if (hasContent) {            
                var data = Newtonsoft.Json.Linq.JObject.Parse(item.Content);

                // A false result means nothing was rendered, so WordLabel is offered instead.
                if (!Editor.RenderEntries(data)) {
                    ContentPanel.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else {
                Editor.ClearResults();
                ContentPanel.Visibility = System.Windows.Visibility.Visible;
            }

            // Hint is hidden only for this script name; any other name leaves it as the markup
            // sets it.
            var isRegexScript = scriptName == "regexTrigger_J2Ec";

            if (isRegexScript) {
                Hint.Visibility = System.Windows.Visibility.Collapsed;
            }

        }

        private void OnEditClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (item == null) {
                return ;
            }

            // The host window stops being topmost so the modal dialog can show above it; Topmost
            // is set back at the end whatever the dialog returns.
            AppHost.GetInstance().hii().PauseRollerSpawning();

            System.Windows.Window w = System.Windows.Window.GetWindow(this);
            w.Topmost = false;
            DbSession db = AppHost.GetInstance().GetUserDb();
            var noteBook = db.Query<FenvaVio.Plug.Model.Spirit4.MyNoteBook>().Where(x => x.NoteId == noteId).FirstOrDefault();
            FenvaVio.Plug.Model.Spirit4.MyResLibraryItem noItem = null;
            WordEditDialog _editer = new WordEditDialog(item.ItemName, noteBook, item, noItem, noItem, noItem);
            bool? result = _editer.ShowDialog();

            // Only true, not false or null, re-renders the entry.
            if (result == true) {
                var data = Newtonsoft.Json.Linq.JObject.Parse(item.Content);
                Editor.RenderEntries(data);

                //refresh filter
                System.Collections.Generic.List<FenvaVio.Plug.IRoller> rollers = AppHost.GetInstance().hii().GetRollers();

                // Only the first popup whose plan word equals the item name reloads, and then the
                // loop stops.
                foreach (ReviewPopup2 r in System.Linq.Enumerable.OfType<ReviewPopup2>(rollers)) {
                    if (r.Plan.Word == item.ItemName) {
                        r.LoadReviewData();
                        break;
                    }
                }

            }

            w.Topmost = true;
        }
        
        private void OnUpdateClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (item == null) {
                return ;
            }

            LookupState state = new LookupState();
            state.Owner = this;
            state.Session = AppHost.GetInstance().GetResDb();
            state.Describe = state.Session.Query<FenvaVio.Plug.Model.Res.WordDescribe>().Where(x => x.Word == item.ItemName).FirstOrDefault();

            // The online path is taken only for an English word with no local description. It
            // returns right after starting QueryOnline, which applies the entry when it arrives.
            bool lookupOnline = (state.Describe == null) && TextClassifier.IsEnglishWord(item.ItemName);

            if (lookupOnline) {
                AppHost.GetInstance().hii().ShowToast(string.Concat("正在查询词典,请稍候", item.ItemName, "..."), null);
                UiDispatcher.Async(new System.Threading.ThreadStart(state.QueryOnline));
                return ;
            }

            // Without a description or its DictInfo, a message names the word and nothing is
            // written.
            if ((state.Describe == null) || (state.Describe.DictInfo == null)) {
                MessageBoxHelper.ShowMessage(string.Concat("没有词条:", item.ItemName));
            }
            else {
                ApplyDictInfo(state.Describe.DictInfo);
            }
        }

        /// <summary>
        /// Content becomes compact JSON built by RowBuilder, with a new sync version and the
        /// current user id. The two companion rows share the word and noteId and differ by their
        /// localized label.
        /// </summary>
        private void ApplyDictInfo(FenvaVio.Plug.Model.Other.DictInfo info) {
            DbSession db = AppHost.GetInstance().GetUserDb();
            db.TrackEntity(item);
            item.Content = RowBuilder.arn(info).ToString(Newtonsoft.Json.Formatting.None);
            item.SynchVersion = TimeHelper.NewVersion(true);
            item.UserId = AppHost.GetInstance().GetUser().userId;
            db.Update<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(item);

            ResLibraryRepository repository = new ResLibraryRepository();
            var answerItem = repository.GetOrCreateResLibraryItem(db, item.ItemName, noteId, Localizer.GetString(-712816009));
            var tipItem = repository.GetOrCreateResLibraryItem(db, item.ItemName, noteId, Localizer.GetString(-712816003));
            db.TrackEntity(answerItem);

            //词性分布 
            var _results5 = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<FenvaVio.Plug.Model.Other.DictPie>>(info.Distribution);

            // The first distribution sense becomes the answer. An empty list falls back to mean_cn
            // from EnglishLib, and the answer stays unchanged if that word is missing too.
            if (_results5.Count > 0) {
                answerItem.Answer = _results5[0].sense;
            }
            else {
                DbSession resDb = AppHost.GetInstance().GetResDb();
                var item1 = resDb.Query<FenvaVio.Plug.Model.Res.EnglishLib>().Where(x => x.word == item.ItemName).FirstOrDefault();

                if (item1 != null) {
                    answerItem.Answer = item1.mean_cn;
                }
            }
            
            // UK and US phonetics and sounds fill Ext1 to Ext4 in that order, and answerItem is
            // saved even when no answer was found.
            answerItem.Ext1 = info.PhoneticUK;
            answerItem.Ext2 = info.PhoneticUS;
            answerItem.Ext3 = info.SoundUK;
            answerItem.Ext4 = info.SoundUS;
            db.Update<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(answerItem);
            
            //词组
            if (!string.IsNullOrEmpty(info.UseCase)) {
                // Each use case becomes {"pron": sound, "sentence": [en, zh]}; two sentences give
                // a two-element array stored in tipItem.HoverTip. An empty UseCase leaves tipItem
                // untouched.
                var _phrase = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<FenvaVio.Plug.Model.Other.WSentence>>(info.UseCase);
                var _phraseJArray = new Newtonsoft.Json.Linq.JArray();

                foreach (var p in _phrase) {
                    var _jobj = new Newtonsoft.Json.Linq.JObject();
                    _jobj.Add("pron", p.sound);
                    var _sentence = new System.Collections.Generic.List<string>() {p.en, p.zh};
                    _jobj.Add("sentence", Newtonsoft.Json.Linq.JArray.FromObject(_sentence));
                    _phraseJArray.Add(_jobj);
                }

                db.TrackEntity(tipItem);
                tipItem.HoverTip = _phraseJArray.ToString(Newtonsoft.Json.Formatting.None);
                db.Update<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(tipItem);
            }

            var data = Newtonsoft.Json.Linq.JObject.Parse(item.Content);

            // ContentPanel is hidden only when the new Content renders; otherwise it keeps its
            // state.
            if (Editor.RenderEntries(data)) {
                ContentPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private sealed partial class LookupState {
            public LibraryItemControl Owner;
            public FenvaVio.Plug.Model.Res.WordDescribe Describe;
            public DbSession Session;

            /// <summary>Fetches the entry from the server on this worker thread, then applies it on the page's thread.</summary>
            public void QueryOnline() {
                DictInfoState state = new DictInfoState();
                state.Lookup = this;
                state.Info = DictInfoLoader.FetchOnline(Owner.item.ItemName);
                Owner.Dispatcher.BeginInvoke(new System.Action(state.Apply));
            }
        }

        private sealed class DictInfoState {
            public FenvaVio.Plug.Model.Other.DictInfo Info;
            public LookupState Lookup;

            /// <summary>As the local path does: a message naming the word when there is no entry.</summary>
            public void Apply() {
                if (Info == null) {
                    MessageBoxHelper.ShowMessage(string.Concat("没有词条:", Lookup.Owner.item.ItemName));
                }
                else {
                    Lookup.Owner.ApplyDictInfo(Info);
                }
            }
        }
    }
}
#pragma warning restore 1591
