/*
 * Card that shows one word library. SetLibrary stores the object and makes it the DataContext,
 * SetBackground picks a tint from a fixed palette, and SetMode switches between two text blocks. A
 * press on the clickable text goes to every handler registered through SubscribeClick, which share
 * one multicast delegate. The press is then marked handled so the parent does not react.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Res;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dashboard
{
    /// <summary>
    /// WordLibraryCard2.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WordLibraryCard2 : UserControl
    {
        #region --代码实现WordLibraryCard2--
        /// <summary>
        /// 从服务器请求的词典对象
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WordLibraryInfo _info;
        public WordLibraryInfo Library
        {
            get => _info;
            set
            {
                _info = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OnButtonClick _login = null;
        private void AddClickHandler(OnButtonClick handler)
        {
            _login = (OnButtonClick)Delegate.Combine(_login, handler);
        }
        private void RemoveClickHandler(OnButtonClick handler)
        {
            _login = (OnButtonClick)Delegate.Remove(_login, handler);
        }
        #endregion
        #region --构造函数--
        /// <summary>
        /// WordLibraryCard2 - 构造函数
        /// </summary>
        public WordLibraryCard2()
        {
            this.InitializeComponent();
        }
        #endregion
        #region --方法--
        /// <summary>
        /// 注册一个事件处理方式
        /// </summary>
        /// <param name="sel"></param>
        public void SubscribeClick(OnButtonClick sel)
        {
            AddClickHandler(sel);
        }
        public void UnsubscribeClick(OnButtonClick sel)
        {
            RemoveClickHandler(sel);
        }
        /// <summary>
        /// 显示编辑框内容
        /// </summary>
        /// <param name="sel">=0，显示登录按钮，=1显示已经登录按钮</param>
        public void SetMode(int sel)
        {
            // 0 shows ClickableText and hides ContentText; every other value does the reverse.
            if (sel == 0)
            {
                ContentText.Visibility = Visibility.Collapsed;
                ClickableText.Visibility = Visibility.Visible;
            }
            else
            {
                ClickableText.Visibility = Visibility.Collapsed;
                ContentText.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Always returns 0, whatever mode was set.
        /// </summary>
        public int GetState()
        {
            return 0;
        }
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="sel"></param>
        public void SetLibrary(WordLibraryInfo sel)
        {
            this.Library = sel;
            // Setting DataContext lets bindings in the card's content resolve against the library.
            this.DataContext = sel;

        }
        public void SetBackground(int sel)
        {
            // sel picks a colour modulo the six entries, so 7 gives index 1, #89C185. A negative
            // sel leaves a negative remainder, which is out of range.
            string[] s = new string[] { @"#ED9D91", @"#89C185", @"#AFA5D2", @"#93B9D3", @"#999999", @"#EAC179" };
            RootBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(s[sel % s.Length]));
        }

        #endregion

        #region --动作--
        /// <summary>
        /// Handlers receive this card and the fixed string "contine". The event is marked handled
        /// even when no handler is registered.
        /// </summary>
        private void btnDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_login != null)
            {
                _login(this, @"contine");
            }
            e.Handled = true;//这样父级的action方法就不会再执行了
        }
        #endregion
    }
}
