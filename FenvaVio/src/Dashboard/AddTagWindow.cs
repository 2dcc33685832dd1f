/*
 * A tag-entry window whose only active handler opens an image picker as a modal dialog, placed
 * beside the point where the icon anchor was clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Chloe.SQLite;

namespace Dashboard
{
    /// <summary>
    /// 添加灵感标签
    /// </summary>
    public sealed partial class AddTagWindow : BaseWindow
	{
        #region BtnClick
        /// <summary>
        /// 加入标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            
        }
        #endregion
        #region KeyDown
        private void TagTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion
        #region All原生事件
        private void IconAnchor_Clicked(object sender, EventArgs e)
        {
            MouseButtonEventArgs s_e = e as MouseButtonEventArgs;
            Point tem_po = s_e.GetPosition(this);
            ImagePickerDialog picker = new ImagePickerDialog();
            // GetPosition is relative to this window, so adding Left and Top gives screen
            // coordinates. The picker's left edge goes 10 px left of the click and its bottom edge
            // sits at the click; with Top 400, click Y 30 and picker Height 300, its Top is 130.
            picker.Left = this.Left + tem_po.X - 10;
            picker.Top = this.Top + tem_po.Y - picker.Height;
            picker.ShowDialog();

        }
        #endregion

        public AddTagWindow()
        {
            this.InitializeComponent();
        }

    }
}
