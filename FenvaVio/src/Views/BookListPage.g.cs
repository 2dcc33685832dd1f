namespace Views {
    
    
    public sealed partial class BookListPage : ContentPageBase {
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public BookListPage() {
            this.InitializeComponent();
        }
        
        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            BingDict_Load();
        }
        
        private void BingDict_Load() {
            BookListPanel.Children.Clear();
        System.Collections.Generic.List<FenvaVio.Plug.Model.Net.UserBook> books = AppHost.hhv().hif();
            BookStatistics db = new BookStatistics();
            foreach (FenvaVio.Plug.Model.Net.UserBook item in books) {
                int dictNum;
                int learnNum;
                db.aew(item.BookId, out dictNum, out learnNum);
                item.DictNum = dictNum;
                item.LearnNum = learnNum;
                BookItemControl bookItem = new BookItemControl();
                bookItem.dcy(item);
                bookItem.dcz(new FenvaVio.Plug.OnButtonClick(this.BingDict_Load));
                this.BookListPanel.Children.Add(bookItem);
            }
        }
        
        private void BingDict_Load(object sender, string p) {
            BookItemControl bookItem = sender as BookItemControl;
        BookStatistics db;
        JsonPayload<string> data1;
            string action = p;
            if ((action != null)) {
                if ((action == "导出")) {
                    hmj("{\"BookId\":\"" + bookItem.dcx().BookId + "\"}");
                }
                else if ((action == "删除")) {
                    bool flagFile = Notifier.hkl("boflfslofnafofhmlfmi");
                    if (!flagFile) {
                        return;
                    }
                    db = new BookStatistics();
                    db.aex(bookItem.dcx().BookId);
                    BookListPanel.Children.Remove(bookItem);
                    AppHost.hhv().hif().Remove(bookItem.dcx());
                    data1 = new JsonPayload<string>(bookItem.dcx().BookId);
                    this.dxp("DB.RemoveBingDictUserBook", data1, CallbackHolder.JsonCallback ?? (CallbackHolder.JsonCallback = new FenvaVio.Plug.CallBackJson(CallbackHolder.Instance.efw)), CallbackHolder.StringCallback ?? (CallbackHolder.StringCallback = new FenvaVio.Plug.CallBackStr(CallbackHolder.Instance.efw)));
                }
            }
        }
        
        private void QT_Click(object sender, System.EventArgs e) {
            AddBookDialog window = new AddBookDialog();
            window.ShowDialog();
        BingDict_Load();
        }
        
        private void HistoryManger_Click(object sender, System.EventArgs e) {
            BookPickerDialog bookPickerDialog = new BookPickerDialog();
            bookPickerDialog.ShowDialog();
        BingDict_Load();
        }
        
        [System.Serializable]
        private sealed partial class CallbackHolder {
            public static FenvaVio.Plug.CallBackJson JsonCallback;
            public static FenvaVio.Plug.CallBackStr StringCallback;
            public static readonly CallbackHolder Instance = new CallbackHolder();
            
            public CallbackHolder() {
            }
            
            /// <summary>The server removed the book too; the page already removed it.</summary>
            public void efw(Newtonsoft.Json.Linq.JObject reply) {
            }
            
            /// <summary>A failed removal request: the server's message is shown.</summary>
            public void efw(string message) {
                Notifier.Show(message);
            }
        }
    }
}
