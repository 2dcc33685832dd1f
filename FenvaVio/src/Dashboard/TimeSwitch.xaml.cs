/*
 * A toggle row made of an indicator, a caption and an icon. Clicking the indicator flips IsActive
 * and recolours it, while clicking the icon raises the button event for handlers registered
 * through AddClick. Hour, Minute and Second are only stored for callers; nothing here shows or
 * checks them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dashboard
{
    /// <summary>
    /// TimeSwitch.xaml 的交互逻辑
    /// </summary>
    public sealed partial class TimeSwitch : UserControl
    {
        /// <summary>
        /// 按钮事件
        /// </summary>
        event FenvaVio.Plug.OnButtonClick onButtonHandle;

        public void AddClick(FenvaVio.Plug.OnButtonClick handler)
        {
            // Handlers accumulate: registering the same one twice makes it run twice per click,
            // and each RemoveClick removes one registration.
            onButtonHandle += handler;
        }
        public void RemoveClick(FenvaVio.Plug.OnButtonClick handler)
        {
            onButtonHandle -= handler;
        }

        #region 设置或获取屬性

        private bool _isSelect = false;

        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool IsActive
        {
            set
            {
                _isSelect = value;
                // Both brushes are looked up by resource key, and FindResource throws when a key
                // isn't found, so both keys must be defined.
                if (_isSelect)
                {
                    Indicator.Fill = this.FindResource("OrangeRedBrush") as SolidColorBrush;
                }
                else
                {
                    Indicator.Fill = this.FindResource("BackGoundBlackBrush") as SolidColorBrush;
                }
            }
            get
            {
                return _isSelect;
            }
        }

        /// <summary>
        /// 设置按钮文本
        /// </summary>
        public string Caption
        {
            set { Label.Text = value; }
            get { return Label.Text; }
        }


        private int _Minuter = 0;
        /// <summary>
        /// These values are kept exactly as assigned, with no range check, e.g. setting 75 stores
        /// 75.
        /// </summary>
        public int Second
        {
            get { return _Minuter; }
            set { _Minuter = value; }
        }

        private int _Hour = 0;

        public int Hour
        {
            get { return _Hour; }
            set { _Hour = value; }
        }

        private int _Second = 0;

        public int Minute
        {
            get { return _Second; }
            set { _Second = value; }
        }
        #endregion
        public TimeSwitch()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 左侧按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The event passes this control as sender and the fixed command "左侧点击". With no
            // handler registered, the click is simply consumed. Setting Handled stops the
            // mouse-down from bubbling to parent elements.
            if (onButtonHandle != null)
            {
                onButtonHandle(this, "左侧点击");
            }
            e.Handled = true;
        }

        private void OnIndicatorMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Toggling goes through the IsActive setter, so the colour changes too. This click
            // raises no event, so listeners only learn of it by reading IsActive.
            IsActive = !IsActive;
            e.Handled = true;
        }
    }
}
