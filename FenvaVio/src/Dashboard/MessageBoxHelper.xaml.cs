/*
 * Modal message box that can only be built through its static helpers, since the constructor is
 * private. ShowMessage shows text with a single Ok button, and ConfirmMessage shows Yes and No and
 * returns the answer. Button handlers are attached on Loaded: Yes and Ok set DialogResult to true
 * and No sets it to false, and setting it closes the window.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    /// <summary>
    /// MessageBoxHelper.xaml 的交互逻辑
    /// </summary>
    public sealed partial class MessageBoxHelper : BaseWindow
    {
        public static void ShowMessage(string sel)
        {
            var dlg = new MessageBoxHelper();
            dlg.SetMessage(sel);
            dlg.ApplyMode(0);
            dlg.ShowDialog();
        }

        private MessageBoxHelper()
        {
            InitializeComponent();
        }



        public static bool ConfirmMessage(string url)
        {
            var dlg = new MessageBoxHelper();
            dlg.SetMessage(url);
            dlg.ApplyMode(1);
            // Value does not throw here, because a modal WPF window closed without a button
            // returns false, so closing the window counts as No.
            var r= dlg.ShowDialog().Value;
            return r;
        }
        public static bool Confirm(string text) { return ConfirmMessage(text); }
        public static void Show1(string text) { ShowMessage(text); }
        public void SetMessage(string sel)
        {
            MessageText.Text = sel;
        }
        private void Label_Loaded(object sender, RoutedEventArgs e)
        {
            NoButton.Clicked += Btn_DialogCancel;
            OkButton.Clicked += Btn_DialogCommit;
            YesButton.Clicked += Btn_DialogBrowse;
            WindowTools.yl(0);
        }
        private void Btn_DialogBrowse(object src, EventArgs e)
        {
            DialogResult = true;
        }
        private void Btn_DialogCommit(object src, EventArgs e)
        {
            DialogResult = true;
        }
        /// <summary>
        /// 退出了
        /// </summary>
        private void Btn_DialogCancel(object src, EventArgs e)
        {
            DialogResult = false;
        }
        /// <summary>
        /// Only 0 selects message mode; any other value hides Ok and keeps Yes and No, as 1 does.
        /// </summary>
        public void ApplyMode(int kind)
        {
            if(kind==0)
            {
                YesButton.Visibility = Visibility.Collapsed;
                NoButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                OkButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
