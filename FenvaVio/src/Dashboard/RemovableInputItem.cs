/*
 * A text input row that removes itself from the panel holding it when its remove banner is
 * clicked.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;


namespace Dashboard
{
    /// <summary>
    /// 自定义控件 - 输入、可点击
    /// </summary>
    public sealed partial class RemovableInputItem: UserControl
    {
        #region UI事件
        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveBanner_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only works when the direct parent is a Panel; any other parent leaves tem_c_1 null,
            // and the next line then throws.
            Panel tem_c_1 = this.Parent as Panel;
            tem_c_1.Children.Remove(this);
        }
        #endregion

        /// <summary>
        /// 给我当前内容
        /// </summary>
        /// <param name="tem"></param>

        public void SetText(string tem)
        {
            this.inputBox.Text = tem;
        }
        /// <summary>
        /// Returns the box text exactly as typed, with no trimming, so callers must handle blank or
        /// padded input themselves.
        /// </summary>
        public string GetText()
        {
            string tem = this.inputBox.Text;
            return tem;
        }

        public RemovableInputItem()
        {
            this.InitializeComponent();
        }
    }
}
