/*
 * Shows a text line with a toggle area beside it. Pressing the toggle opens a PopupWindow2 just
 * below the control, and clicking the text reports the displayed text to every TextSubmitted
 * subscriber. All subscribers live in one multicast delegate, shared by the event accessors, the
 * Add/Remove methods and RaiseTextSubmitted.
 */
using FenvaVio.Plug;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Dashboard
{
    /// <summary>
    /// TextInput.xaml 的交互逻辑
    /// </summary>
    public sealed partial class TextInput : UserControl
    {
        /// <summary>
        /// SearchText is only stored; nothing in this class reads it or ties it to DisplayText.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;
        public string SearchText
        {
            get => _Name;
            set
            {
                _Name = value;
            }
        }
        /// <summary>
        /// Combine with an empty list returns the handler alone, and removing the last handler
        /// returns null, so both raise paths test for null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CallBackStr _Onclick;
        public void AddSubmitHandler(CallBackStr handler)
        {
            _Onclick = (CallBackStr)Delegate.Combine(_Onclick, handler);
        }
        public void RemoveSubmitHandler(CallBackStr handler)
        {
            _Onclick = (CallBackStr)Delegate.Remove(_Onclick, handler);
        }
        public event CallBackStr TextSubmitted
        {
            add
            {
                AddSubmitHandler(value);
            }
            remove
            {
                RemoveSubmitHandler(value);
            }
        }
        /// <summary>The texts that its option list (PopupWindow2) offers.</summary>
        public List<string> Options { get; } = new List<string>();
        public TextInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs the control to be inside a Window. The popup's left is the window's left plus this
        /// control's offset, and its top also adds the control's height. A window at (100, 50), an
        /// offset of (20, 30) and a 24-high control put the popup at (120, 104), as wide as the
        /// control.
        /// </summary>
        private void cir_Click(object sender, MouseButtonEventArgs e)
        {
            var win = Window.GetWindow(this);
            var pos = this.TranslatePoint(new Point(0,0), win);
            var com = new PopupWindow2(this);
            com.Left = win.Left + pos.X;
            com.Top = win.Top + pos.Y + this.ActualHeight;
            com.Width = this.ActualWidth;
            com.Show();
        }
        /// <summary>
        /// 选择，并改变编辑框中的内容
        /// </summary>
        public string DisplayedText
        {
            get => DisplayText.Text;
            set => DisplayText.Text=value; 
        }
        public void RaiseTextSubmitted(string sel)
        {
            if (_Onclick != null)
                _Onclick(sel);
        }

        /// <summary>
        /// Reports the current DisplayText, while RaiseTextSubmitted reports whatever string it is
        /// given.
        /// </summary>
        private void collapse_Click(object sender, MouseButtonEventArgs e)
        {
            if (_Onclick != null)
                _Onclick(DisplayText.Text);
        }
    }
}
