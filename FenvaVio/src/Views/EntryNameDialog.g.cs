namespace Views {
    
    
    public sealed partial class EntryNameDialog : DialogWindowBase {
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string initialName;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string selectedItemName;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public EntryNameDialog() {
            this.InitializeComponent();
        }
        
        public void SetInitialName(string name) {
            initialName = name;
        }
        
        public string GetInitialName() {
            return initialName;
        }
        
        public void SetSelectedItemName(string itemName) {
            selectedItemName = itemName;
        }
        
        public string GetSelectedItemName() {
            return selectedItemName;
        }
        
        private void Label_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            DialogResult = false;
        }
        
        private void Btn_OK_Click(object sender, System.EventArgs e) {
            bool check = (this.NameTextBox.Text.Trim() == string.Empty ? true : false);
            if (check) {
                return;
            }
        SetInitialName(this.NameTextBox.Text.Trim());
            DialogResult = true;
        }
        
        private void Btn_Cancel_Click(object sender, System.EventArgs e) {
            DialogResult = false;
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.NameTextBox.Text = this.GetInitialName();
        NameTextBox.Focus();
            bool check = this.NameTextBox.Text != string.Empty;
            if (check) {
                NameTextBox.SelectAll();
            }
        ItemComboBox.SelectedIndex = 0;
        }
        
        private void com_rename_notebook_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            bool check = (this.ItemComboBox.SelectedItem == null ? true : false);
            if (check) {
                return;
            }
        System.Windows.Controls.ComboBoxItem selectedItem = this.ItemComboBox.SelectedItem as System.Windows.Controls.ComboBoxItem;
            SetSelectedItemName(selectedItem.Name);
        }
        
        public void HideOptions() {
            ItemComboBox.Visibility = System.Windows.Visibility.Collapsed;
        OptionsHint.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
