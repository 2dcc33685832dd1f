/*
 * A small modal dialog that opens a documentation page in the default browser when its text is
 * clicked. It closes with a false result from either close control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;


namespace Dashboard
{
    /// <summary>
    /// 常规模式页面
    /// </summary>
    public sealed partial class LinkInfoDialog : BaseWindow
	{
        #region lick_一班
        /// <summary>
        /// 关闭提示框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // Setting DialogResult is only allowed when the window was opened with ShowDialog; it
            // closes the window and makes ShowDialog return false.
            base.DialogResult = false;

        }
        #endregion
        #region 当前窗口事件
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            base.DialogResult = false;
        }
        #endregion
        #region 当前FindRes
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            linkText.Text = string.Format("我心匪一石不可转她   ——{0}", AppHost.GetInstance().GetUser().nickName);
        }
        #endregion

        #region mousedown

        /// <summary>
        /// 点击打开链接.
        /// </summary>
        ///  
        private void LinkText_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Process.Start with a web address hands it to the system's default handler for that
            // link, usually the browser.
            System.Diagnostics.Process.Start("http://docs.example/docs/API.html");
            string g = string.Format("我心匪一石不可转她   ——{0}", AppHost.GetInstance().GetUser().nickName);
        }
        #endregion

        public LinkInfoDialog()
        {
            this.InitializeComponent();
        }
    }
}
