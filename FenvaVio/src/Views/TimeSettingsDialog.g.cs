namespace Views {
    
    
    public sealed partial class TimeSettingsDialog : DialogWindowBase {
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int dayValue;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int hour;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int minute;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public TimeSettingsDialog() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public TimeSettingsDialog(int intLeft, int intHour, int intMinute) {
            this.SetDayValue(intLeft);
            this.Hour = intHour;
            this.Minute = intMinute;
            this.InitializeComponent();
        }
        
        public void SetDayValue(int intLeft) {
            dayValue = intLeft;
        }
        
        public int GetDayValue() {
            return dayValue;
        }
        
        public int Hour {
            get {
                return hour;
            }
            set {
                hour = value;
            }
        }
        
        public int Minute {
            get {
                return minute;
            }
            set {
                minute = value;
            }
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.DayTextBox.Text = this.GetDayValue().ToString();
        this.HourTextBox.Text = this.Hour.ToString();
        this.MinuteTextBox.Text = this.Minute.ToString();
        }
        
        private void Btn_OK_Click(object sender, System.EventArgs e) {
            try {
                SetDayValue(int.Parse(DayTextBox.Text.Trim()));
                this.Hour = int.Parse(HourTextBox.Text.Trim());
                this.Minute = int.Parse(MinuteTextBox.Text.Trim());
            }
            catch {
                Notifier.bqw("输入有误");
                return;
            }
        bool flag_youxiaomian = this.GetDayValue() + this.Hour + this.Minute <= 0;
            if (flag_youxiaomian) {
                Notifier.bqw("请设置有效的时间！");
                return;
            }
        DialogResult = true;
        }
        
        private void Btn_Cancel_Click(object sender, System.EventArgs e) {
            DialogResult = false;
        }
        
        private void com_pop_gouxuanquan(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Controls.TextBox p = sender as System.Windows.Controls.TextBox;
            p.SelectAll();
        }
    }
}
