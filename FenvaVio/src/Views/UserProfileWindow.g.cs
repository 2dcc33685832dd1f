namespace Views {
    
    
    public sealed partial class UserProfileWindow : DialogWindowBase {
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string avatarData = string.Empty;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Net.UserToken userToken = null;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserProfileWindow() {
            this.InitializeComponent();
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            userToken = AppHost.hhv().hid();
            AccountBlock.Text = userToken.account;
            NicknameTextBox.Text = userToken.nickName;
            VipExpireBlock.Text = AppHost.hhv().hid().vipExpireDate.ToString("yyyy-MM-dd");
            bool vip = AppHost.hhv().hid().vipExpireDate >= System.DateTime.Now.Date ? true : false;
            if (vip) {
                RenewBlock.Text = "续费";
            }
        AvatarLoader.ant(this, userToken.userPic, AvatarBorder, "{0}");
        }
        
        private void Upload_Click(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = "请选择图像";
            openFileDialog.Filter = "图像文件|*.jpg;*.png|所有文件|*.*";
            bool flag = openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            if (flag) {
                avatarData = FileEncoder.avl(openFileDialog.FileName);
        AvatarLoader.ant(this, openFileDialog.FileName, AvatarBorder, "{0}");
            }
        }
        
        private void Label_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.Close();
        }
        
        private void Btn_CXKS_Click(object sender, System.EventArgs e) {
            bool flag_youxiaomian = !Notifier.hkl(StringDecoder.ut(-712823335));
            if (flag_youxiaomian) {
                return;
            }
        Notifier2.aoj("正在重置...", string.Empty);
            DbSession currencyDb = AppHost.hhv().hio();
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.LearnPlan>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.LearnPlanResult>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.MyNoteBook>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.ReviewPlan>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.UserWord>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.WordLibrary>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.WordLibraryItem>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.UserScore>((x => x.SynchVersion > 0));
            ((Chloe.DbContext)currencyDb).Delete<FenvaVio.Plug.Model.Spirit4.WordExtend>((x => x.SynchVersion > 0));
            System.Windows.Application.Current.Shutdown();
        }
        
        private void Btn_OK_Click(object sender, System.EventArgs e) {
        this.SyncIndicator.gdf(false);
            Triple2<string, string, string> data1 = new Triple2<string, string, string>(AppHost.hhv().hid().userId, avatarData, NicknameTextBox.Text.Trim());
            this.cvd("DB.Token.Update", data1, new FenvaVio.Plug.CallBackJson(Btn_OK_Click), new FenvaVio.Plug.CallBackStr(Btn_OK_Click));
        }
        
        private void wangjimimadakai_Click(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            VipPayDialog membershipDialog = new VipPayDialog();
            membershipDialog.ShowDialog();
        }
        
        private void Btn_OK_Click(Newtonsoft.Json.Linq.JObject result) {
            this.SyncIndicator.gdf(true);
            FenvaVio.Plug.Model.Net.UserToken user = AppHost.hhv().hid();
            user.nickName = result["NickName"].ToString();
            bool flag = result["UserPic"].ToString() != string.Empty;
            if (flag) {
                user.userPic = result["UserPic"].ToString();
            }
            AppHost.hhv().him().RefreshUser();
            Notifier.bqw("更新用户信息成功");
            Close();
        }
        
        private void Btn_OK_Click(string result) {
            this.SyncIndicator.gdf(true);
            Notifier.bqw(result);
        }
    }
}
